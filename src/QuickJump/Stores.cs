using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using QuickJump.Properties;

namespace QuickJump
{
    /// <summary>
    /// The favourites that the registry policy locks, read once when the store is made.
    /// </summary>
    internal sealed class SqlSource : ConfigStore
    {
        private readonly FixedSizeItems items;

        internal SqlSource(ISettingsSource source)
        {
            items = new FixedSizeItems(Enumerable.Range(1, 5).Select(id => Item.Create(source.ReadLabelById((uint)id), true)).ToArray());
        }

        public FixedSizeItems Fetch()
        {
            return items;
        }

        /// <summary>
        /// The policy is read-only; CombinedStore writes to its other store.
        /// </summary>
        public void Store(FixedSizeItems items)
        {
        }
    }

    /// <summary>
    /// The defaults used where no policy value is stored.
    /// </summary>
    internal sealed class NullSession : ISettingsSource
    {
        internal static readonly NullSession Instance = new NullSession();

        public bool IsCompactMode() { return false; }
        public string[] ExcludedNames() { return new string[0]; }
        public string[] IncludedNames() { return new string[0]; }
        public string DefaultLabel() { return null; }
        public bool IsHidden() { return false; }
        public bool IsLocked() { return false; }
        public bool IsPinned() { return false; }
        public int ReadCount(int defaultValue) { return defaultValue; }
        public Launcher BuildOptions() { return null; }
        public string ReadLabelById(uint id) { return string.Empty; }

        /// <summary>
        /// The shared instance outlives every using block it is returned to.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Favourites as a text file with one entry a line, and as XML elements.
    /// </summary>
    internal static class FileIo
    {
        internal static void WriteFile(string path, Item[] items)
        {
            PathHelper.EnsureParentDirectory(path);
            File.WriteAllLines(path, items.Select(item => item.GetDataFolder()));
        }

        internal static IEnumerable<Item> ReadFile(string path)
        {
            return File.ReadAllLines(path).Select(line => Item.Create(line, false));
        }

        internal static XElement ToElement(Item item)
        {
            return new XElement("Favorite", item.GetDataFolder());
        }

        internal static Item FromElement(XElement element)
        {
            return Item.Create((string)element, false);
        }
    }

    /// <summary>
    /// A watched folder as an XML element, with the names of FolderConfigEntry.
    /// </summary>
    internal static class BookmarkXml
    {
        internal static XElement ToElement(WatchEntry entry)
        {
            return new XElement("Folder", new XElement("FullPath", entry.path), new XElement("Included", entry.isEnabled));
        }

        internal static WatchEntry FromElement(XElement element)
        {
            return new WatchEntry { path = (string)element.Element("FullPath"), isEnabled = (bool)element.Element("Included"), isPending = true };
        }
    }

    /// <summary>
    /// The ways a chosen folder can be opened; the first is the default.
    /// </summary>
    internal sealed class OpenerCatalog
    {
        internal static readonly OpenerCatalog Instance = new OpenerCatalog();
        private readonly NamedItem defaultOpener = new ProcessLauncher();
        private readonly NamedItem customOpener = new TextProvider(() => Settings.Default.FolderOpenerCustomValue);

        internal IEnumerable<NamedItem> GetOpeners()
        {
            return new[] { defaultOpener, customOpener }.Where(opener => opener.CanOpen());
        }

        internal NamedItem GetDefaultOpener()
        {
            return defaultOpener;
        }

        internal NamedItem GetCustomOpener()
        {
            return customOpener;
        }
    }

    internal sealed class LookupSettings
    {
        internal string Placement;
        internal float FontSize;
        internal int Transparency;
    }

    /// <summary>
    /// Remembers, for the program's lifetime, the folder chosen for each search text.
    /// </summary>
    internal sealed class FavoritesModel
    {
        private static readonly Dictionary<string, string> chosen = new Dictionary<string, string>();

        internal void SetChosenPath(string text, string path)
        {
            lock (chosen)
                chosen[text] = path;
        }

        internal string GetChosenPath(string text)
        {
            lock (chosen)
                return chosen.TryGetValue(text, out string path) ? path : null;
        }
    }
}
