using System;
using log4net;
using System.Xml.Serialization;

namespace QuickJump
{
    /// <summary>
    /// A watch directory description.
    /// </summary>
    sealed class WatchEntry
    {
        internal string path;
        internal bool isEnabled;
        internal long lastChangeTicks;
        internal bool isPending;

        internal bool IsIgnored()
        {
            return IsUniversalPath(path);
        }

        /// <summary>
        /// Both a double backslash anywhere and a scheme separator mark the path as non-local, so
        /// it is ignored.
        /// </summary>
        static bool IsUniversalPath(string path)
        {
            // \\ share
            if (path.Contains(@"\\"))
                return true;

            return path.Contains("://");
        }

        static string GetSafeFolder(string path)
        {
            return PathHelper.GetLongFileName(path);
        }

        static string TrimFolder(string path)
        {
            return path.Trim();
        }
    }
}
