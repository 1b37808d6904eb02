using System.Collections.Generic;
using System.IO;
using log4net;

namespace QuickJump
{
    /// <summary>
    /// Caches information about whether a drive is ready.
    /// </summary>
    sealed class DirectoryChecker
    {
        private readonly ILog _log = log4net.LogManager.GetLogger("DriveReadyCache");
        private readonly Dictionary<string, bool> _driveReadyCache = new Dictionary<string, bool>();

        internal bool IsDriveReady(string path)
        {
            return new DirectoryProbe { path = path, checker = this }.CheckDirectoryExists();
        }

        private sealed class DirectoryProbe
        {
            public string path;
            public DirectoryChecker checker;

            internal bool CheckDirectoryExists()
            {
                var root = Directory.GetDirectoryRoot(path);
                // Results are cached per drive root and never expire, so a drive that becomes
                // ready later still reads as not ready.
                if (checker._driveReadyCache.TryGetValue(root, out bool ready))
                    return ready;

                // Only the root is tested, so an existing drive with a missing folder still
                // returns true.
                ready = Directory.Exists(root);
                checker._driveReadyCache[root] = ready;
                if (!ready)
                    checker._log.DebugFormat("Drive not ready: {0}", root);
                return ready;
            }
        }
    }
}
