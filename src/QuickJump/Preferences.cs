using System;

namespace QuickJump
{
    /// <summary>
    /// Folders starts empty rather than null, and RunOnStartup defaults to true.
    /// </summary>
    internal sealed class Preferences
    {
        internal Launcher HotKey;

        internal TextPair Opener;

        internal WatchEntry[] Folders = Array.Empty<WatchEntry>();

        internal FixedSizeItems Favorites;

        internal bool RunOnStartup = true;
    }
}
