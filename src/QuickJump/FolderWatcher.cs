using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;

namespace QuickJump
{
    /// <summary>
    /// Watches the configured folders for folders being created, renamed or deleted.
    /// </summary>
    sealed partial class FolderWatcher
    {
        private WatchConfig _config;
        private WatchEventSink _sink;
        private readonly object _lock = new object();
        /// <summary>
        /// Starts empty so the first rebuild has nothing to dispose.
        /// </summary>
        private FileSystemWatcher[] _watchers = Array.Empty<FileSystemWatcher>();
        private readonly ILog _log = LogManager.GetLogger("FolderWatcher");

        public FolderWatcher(WatchConfig config)
        {
            _config = config;
            // Any configuration change rebuilds every watcher from scratch.
            _config.AddChangeHandler(new EventHandler(OnConfigChanged));
        }

        public void SetChangeSink(WatchEventSink sink)
        {
            _sink = sink;
            // Watchers are created only once a sink exists, because the handlers call into the
            // sink.
            RebuildWatchers();
        }

        private void RebuildWatchers()
        {
            // Serialises rebuilds from the sink setter and from configuration change events.
            lock (_lock)
            {
                // Old watchers are disposed before new ones are created, so events in between are
                // missed.
                DisposeAll(_watchers);
                WatchEntry[] entries = _config.GetEntries();
                // Entries whose folder is missing give a null watcher, which DisposeAll skips.
                _watchers = entries.Select(entry => new WatcherFactory { path = entry.path, owner = this }.Create()).ToArray();
            }
        }

        private static void DisposeAll(IEnumerable<IDisposable> items)
        {
            // Every item gets its dispose attempt, because one failing item does not stop the
            // rest.
            foreach (IDisposable item in items)
            {
                try
                {
                    if (item != null)
                        item.Dispose();
                }
                catch
                {
                }
            }
        }

        private void OnChanged(object sender, FileSystemEventArgs args)
        {
            BackgroundRunner.RunLogged(() =>
            {
                _log.DebugFormat("Folder changed: {0} ({1})", args.FullPath, args.ChangeType);
            }, "FolderWatcher", "FailedToHandleChange");
        }

        private void OnCreated(object sender, FileSystemEventArgs args)
        {
            BackgroundRunner.RunLogged(() =>
            {
                _log.DebugFormat("Folder created: {0} ({1})", args.FullPath, args.ChangeType);
                HandleFolderAdded(args.FullPath);
            }, "FolderWatcher", "FailedToHandleCreate");
        }

        private void OnDeleted(object sender, FileSystemEventArgs args)
        {
            BackgroundRunner.RunLogged(() =>
            {
                _log.DebugFormat("Folder deleted: {0} ({1})", args.FullPath, args.ChangeType);
                HandleFolderRemoved(args.FullPath);
            }, "FolderWatcher", "FailedToHandleDelete");
        }

        private void OnRenamed(object sender, RenamedEventArgs args)
        {
            BackgroundRunner.RunLogged(() =>
            {
                _log.DebugFormat("Folder renamed: {0} -> {1}", args.OldFullPath, args.FullPath);
                // A rename is handled as removing the old path then adding the new one, so the new
                // path passes the IsWatched check.
                HandleFolderRemoved(args.OldFullPath);
                HandleFolderAdded(args.FullPath);
            }, "FolderWatcher", "FailedToHandleRename");
        }

        private void OnError(object sender, ErrorEventArgs args)
        {
            BackgroundRunner.RunLogged(() =>
            {
                _log.ErrorFormat("Watcher error: {0} {1}", args.ToString(), args.GetException().ToString());
            }, "FolderWatcher", "FailedToHandleError");
        }

        private void HandleFolderAdded(string path)
        {
            // Additions are forwarded only for watched paths, while removals are always forwarded.
            bool watched = _config.IsWatched(path);
            if (watched)
            {
                _sink.FileOpened(path);
            }
            _log.DebugFormat("Folder {0} watched: {1}", path, watched);
        }

        private void HandleFolderRemoved(string path)
        {
            _sink.RemoveEntry(path);
        }

        private void OnConfigChanged(object sender, EventArgs args)
        {
            RebuildWatchers();
        }

        private sealed class WatcherFactory
        {
            public string path;
            public FolderWatcher owner;

            internal FileSystemWatcher Create()
            {
                if (!Directory.Exists(path))
                    return null;

                // Only directory names are reported, including those in subfolders; the 64 KB
                // buffer lowers the chance of overflow errors during bursts of changes.
                var watcher = new FileSystemWatcher(path, "*")
                {
                    NotifyFilter = NotifyFilters.DirectoryName,
                    IncludeSubdirectories = true,
                    InternalBufferSize = 65536
                };
                watcher.Changed += new FileSystemEventHandler(owner.OnChanged);
                watcher.Created += new FileSystemEventHandler(owner.OnCreated);
                watcher.Deleted += new FileSystemEventHandler(owner.OnDeleted);
                watcher.Renamed += new RenamedEventHandler(owner.OnRenamed);
                watcher.Error += new ErrorEventHandler(owner.OnError);
                // Events are enabled last, after every handler is attached.
                watcher.EnableRaisingEvents = true;
                return watcher;
            }
        }
    }
}
