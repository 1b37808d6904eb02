using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace QuickJump
{
    /// <summary>
    /// The watched folder list, stored as FolderConfigSerialized XML in the data folder. Folders
    /// that the policy includes are added, those it excludes are dropped.
    /// </summary>
    internal sealed class WatchConfig
    {
        private const string FileName = "Folders.xml";
        private readonly object _lock = new object();
        private WatchEntry[] _entries = Array.Empty<WatchEntry>();
        private event EventHandler Changed;
        private event EventHandler ActiveChanged;

        internal void Load(ISettingsSource source, string dataFolder)
        {
            var entries = new List<WatchEntry>();
            string file = Path.Combine(dataFolder, FileName);
            if (File.Exists(file))
            {
                using (Stream stream = File.OpenRead(file))
                {
                    var config = (FolderConfigSerialized)new XmlSerializer(typeof(FolderConfigSerialized)).Deserialize(stream);
                    entries.AddRange((config.FolderList ?? new FolderConfigEntry[0]).Select(folder => new WatchEntry { path = folder.FullName, isEnabled = folder.Included, isPending = true }));
                }
            }
            // The policy lists are null when no policy key exists.
            string[] excluded = source.ExcludedNames() ?? Array.Empty<string>();
            entries.AddRange((source.IncludedNames() ?? Array.Empty<string>()).Where(name => !entries.Any(entry => IsSamePath(entry.path, name))).Select(name => new WatchEntry { path = name, isEnabled = true, isPending = true }));
            entries.RemoveAll(entry => excluded.Any(name => IsSamePath(entry.path, name)));
            SetEntries(entries.ToArray(), true);
        }

        internal void Save(string dataFolder)
        {
            string file = Path.Combine(dataFolder, FileName);
            PathHelper.EnsureParentDirectory(file);
            var config = new FolderConfigSerialized
            {
                FolderList = GetEntries().Select(entry => new FolderConfigEntry { FullName = entry.path, Included = entry.isEnabled }).ToArray()
            };
            using (Stream stream = File.Create(file))
            {
                new XmlSerializer(typeof(FolderConfigSerialized)).Serialize(stream, config);
            }
        }

        internal WatchEntry[] GetEntries()
        {
            lock (_lock)
            {
                return _entries;
            }
        }

        /// <summary>
        /// Replace takes the given list; otherwise only folders not listed yet are added.
        /// </summary>
        internal void SetEntries(WatchEntry[] entries, bool replace)
        {
            lock (_lock)
            {
                IEnumerable<WatchEntry> kept = replace ? Enumerable.Empty<WatchEntry>() : _entries;
                _entries = kept.Concat(entries.Where(entry => !kept.Any(old => IsSamePath(old.path, entry.path)))).ToArray();
            }
            Changed?.Invoke(this, EventArgs.Empty);
            ActiveChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void MarkAllPending()
        {
            foreach (WatchEntry entry in GetEntries())
                entry.isPending = true;
        }

        /// <summary>
        /// True for a folder below an enabled watched folder.
        /// </summary>
        internal bool IsWatched(string path)
        {
            return GetEntries().Any(entry => entry.isEnabled && !entry.IsIgnored() && PathHelper.IsParentPath(PathHelper.TrimTrailingSeparator(entry.path), path));
        }

        internal void AddChangeHandler(EventHandler handler)
        {
            Changed += handler;
        }

        internal void AddActiveChangedHandler(EventHandler handler)
        {
            ActiveChanged += handler;
        }

        private static bool IsSamePath(string first, string second)
        {
            return string.Equals(PathHelper.TrimTrailingSeparator(first), PathHelper.TrimTrailingSeparator(second), StringComparison.OrdinalIgnoreCase);
        }
    }
}
