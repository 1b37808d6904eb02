using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using log4net;

namespace QuickJump
{
    /// <summary>
    /// The indexer as AppSession drives it: start, stop and whether a scan is running.
    /// </summary>
    internal abstract class Scheduler
    {
        internal abstract void Start();

        internal abstract void Stop();

        internal abstract bool IsScanning();
    }

    /// <summary>
    /// Polls the watched folders and scans each one that is marked for a scan or whose last scan
    /// is older than the rescan period: its subfolders enter the entry store, and entries below it
    /// whose folder is gone leave it.
    /// </summary>
    internal sealed class PollingScheduler : Scheduler
    {
        private readonly WatchConfig _config;
        private readonly EntryStore _store;
        private readonly int _pollMs;
        private readonly long _rescanTicks;
        private readonly bool _includeHidden;
        private readonly ILog _log = LogManager.GetLogger("Indexer");
        private Timer _timer;
        private int _busy;

        internal PollingScheduler(WatchConfig config, EntryStore store, int pollMs, int rescanMs, bool includeHidden)
        {
            _config = config;
            _store = store;
            _pollMs = pollMs;
            _rescanTicks = TimeSpan.FromMilliseconds(rescanMs).Ticks;
            _includeHidden = includeHidden;
        }

        internal override void Start()
        {
            _timer = new Timer(state => Poll(), null, _pollMs, _pollMs);
        }

        internal override void Stop()
        {
            if (_timer != null)
                _timer.Dispose();
        }

        internal override bool IsScanning()
        {
            return _busy != 0;
        }

        internal void Poll()
        {
            // A poll that comes while a scan still runs is skipped.
            if (Interlocked.Exchange(ref _busy, 1) == 1)
                return;
            try
            {
                foreach (WatchEntry entry in _config.GetEntries())
                {
                    if (entry.isEnabled && !entry.IsIgnored() && (entry.isPending || DateTime.Now.Ticks - entry.lastChangeTicks > _rescanTicks))
                        BackgroundRunner.RunLogged(() => Scan(entry), "Indexer", "FailedToScan");
                }
            }
            finally
            {
                _busy = 0;
            }
        }

        private void Scan(WatchEntry entry)
        {
            long started = DateTime.Now.Ticks;
            entry.isPending = false;
            entry.lastChangeTicks = started;
            var folders = new Stack<string>();
            folders.Push(entry.path);
            int count = 0;
            while (folders.Count > 0)
            {
                string folder = folders.Pop();
                string[] children = BackgroundRunner.GetLogged(() => Directory.GetDirectories(folder), new string[0], "Indexer", "FailedToList");
                foreach (string child in children)
                {
                    if (!_includeHidden && (new DirectoryInfo(child).Attributes & FileAttributes.Hidden) != 0)
                        continue;
                    _store.FileOpened(child);
                    folders.Push(child);
                    count++;
                }
            }
            // Every folder seen above was stamped after the scan started, so older entries below
            // the watched folder were not found this time.
            foreach (string path in _store.GetRecentFiles(started))
            {
                if (PathHelper.IsParentPath(PathHelper.TrimTrailingSeparator(entry.path), path) && !Directory.Exists(path))
                    _store.RemoveEntry(path);
            }
            _log.DebugFormat("Scanned {0}: {1} folders", entry.path, count);
        }
    }
}
