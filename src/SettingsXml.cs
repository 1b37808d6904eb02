/*
 * Converts the preferences model to and from an XML file. Load reads the root element's children
 * into a Preferences object, and Save writes the same element names back, so a saved file loads
 * again. Each section has a fallback when its element is missing, and favorites always come out as
 * five items through FixedSizeItems.
 */
using System;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// Setting Model Utilities.
/// </summary>
internal static class SettingsXml {
    /// <summary>Load setting data model from a plain XML file.</summary>
    internal static Preferences Load(string path) {
        XDocument doc = XDocument.Load(path);
        // The file must contain this root element; otherwise root is null and the reads below
        // throw NullReferenceException.
        XElement root = doc.Element(ResourceStrings.GetString(-1386157574));

        // Only the first profile element is used; if there is none, Launcher.Default is used.
        Launcher hotKey = root.Elements(ResourceStrings.GetString(-1386157799))
            .Select(ProfileFromXml)
            .DefaultIfEmpty(Launcher.Default)
            .First();

        XElement foldersElement = root.Element(ResourceStrings.GetString(-1386157812));
        WatchEntry[] folders = (foldersElement != null)
            ? foldersElement.Elements().Select(BookmarkXml.FromElement).ToArray()
            : null;
        // A missing folders element yields an empty array, so Folders is never null after loading.
        if (folders == null) folders = Array.Empty<WatchEntry>();

        TextPair opener = root.Elements(ResourceStrings.GetString(-1386157764))
            .Select(PairFromXml)
            .DefaultIfEmpty(new TextPair())
            .First();

        XElement favoritesElement = root.Element(ResourceStrings.GetString(-1386157783));
        Item[] favorites = (favoritesElement != null)
            ? favoritesElement.Elements().Select(FileIo.FromElement).ToArray()
            : null;
        if (favorites == null) favorites = Array.Empty<Item>();
        // FixedSizeItems pads or truncates to five, so a file holding three favorites loads as
        // those three followed by two Item.Empty slots.
        FixedSizeItems favoriteItems = new FixedSizeItems(favorites);

        // The nullable bool cast gives null for a missing element, so run-on-startup defaults to
        // true. An element present with non-boolean text throws FormatException.
        bool runOnStartup = (bool?)root.Element(ResourceStrings.GetString(-1386165339)) ?? true;

        return new Preferences() { HotKey = hotKey, Folders = folders, Opener = opener, Favorites = favoriteItems, RunOnStartup = runOnStartup };
    }

    /// <remarks>
    /// <para>Note that <paramref name="path"/> must be a valid file path, and this can even overwrite existing file.</para>
    /// </remarks>
    internal static void Save(string path, Preferences preferences) {
        XElement root = new XElement(ResourceStrings.GetString(-1386157574));

        root.Add(ProfileToXml(preferences.HotKey));
        // Folders is enumerated directly, so it must not be null when saving.
        root.Add(new XElement(ResourceStrings.GetString(-1386157812), preferences.Folders.Select(BookmarkXml.ToElement)));
        root.Add(PairToXml(preferences.Opener));
        // After FixedSizeItems there are always five slots, so five children are written,
        // Item.Empty slots included.
        root.Add(new XElement(ResourceStrings.GetString(-1386157783), preferences.Favorites.GetItems().Select(FileIo.ToElement)));
        root.Add(new XElement(ResourceStrings.GetString(-1386165339), preferences.RunOnStartup));

        root.Save(path);
    }

    internal static System.Xml.Linq.XElement ProfileToXml(Launcher launcher) {
        return new XElement(ResourceStrings.GetString(-1386157799), new XElement(ResourceStrings.GetString(-1386161358), launcher.HasAlt()),
            new XElement(ResourceStrings.GetString(-1386161372), launcher.HasCtrl()), new XElement(ResourceStrings.GetString(-1386161367), launcher.HasShift()),
            new XElement(ResourceStrings.GetString(-1386161315), launcher.HasWin()), new XElement(ResourceStrings.GetString(-1386157756), launcher.GetKey()));
    }

    /// <summary>
    /// Each of the four modifier elements must be present, because the non-nullable bool cast
    /// throws on a missing element. A missing key element only passes a null key to
    /// Launcher.Create.
    /// </summary>
    internal static Launcher ProfileFromXml(XElement element) {
        string key = (string)element.Element(ResourceStrings.GetString(-1386157756));
        bool alt = (bool)element.Element(ResourceStrings.GetString(-1386161358));
        bool ctrl = (bool)element.Element(ResourceStrings.GetString(-1386161372));
        bool shift = (bool)element.Element(ResourceStrings.GetString(-1386161367));
        bool win = (bool)element.Element(ResourceStrings.GetString(-1386161315));
        return Launcher.Create(key, alt, ctrl, shift, win, Launcher.Default);
    }

    internal static System.Xml.Linq.XElement PairToXml(TextPair pair) {
        return new XElement(ResourceStrings.GetString(-1386157764), new XElement(ResourceStrings.GetString(-1386157746), pair.Primary),
            new XElement(ResourceStrings.GetString(-1386162231), pair.Secondary));
    }

    /// <summary>
    /// Missing children leave Primary or Secondary null instead of throwing.
    /// </summary>
    internal static TextPair PairFromXml(XElement element) {
        TextPair pair = new TextPair();
        pair.Primary = (string)element.Element(ResourceStrings.GetString(-1386157746));
        pair.Secondary = (string)element.Element(ResourceStrings.GetString(-1386162231));
        return pair;
    }
}
