using System;

namespace QuickJump
{
    /// <summary>
    /// Records starts empty rather than null, and IsEnabled defaults to true.
    /// </summary>
    internal sealed class Preferences
    {
        internal Launcher Project;

        internal TextPair Workspace;

        internal WatchEntry[] Records = Array.Empty<WatchEntry>();

        internal FixedSizeItems Options;

        internal bool IsEnabled = true;
    }
}
