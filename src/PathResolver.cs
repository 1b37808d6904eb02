/*
 * Keeps a set of items loaded from a config store and turns a 1-based slot number into a launched
 * process. An item's data folder has two placeholders replaced by values from a PathFormat, and
 * the result runs as a command line through CreateProcess. Launch helpers return null on success
 * or a message string on failure. SetItems keeps portable entries from the current set, takes the
 * rest from the incoming set, then stores the merged set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using static QuickJump.Win32Wrapper;

internal sealed partial class PathResolver {
    private ConfigStore configStore;
    private FixedSizeItems items;

    /// <summary>
    /// Reads the store once here; later changes reach the store only through SetItems.
    /// </summary>
    internal PathResolver(ConfigStore configStore) {
        this.configStore = configStore;
        this.items = this.configStore.Fetch();
    }

    internal FixedSizeItems GetItems() {
        return this.items;
    }

    /// <summary>
    /// Slots are 1-based: with five items, index 1 reads element 0, and 0 or 6 returns a formatted
    /// message.
    /// </summary>
    internal string GetPathByIndex(uint index, PathFormat format) {
        if (index == 0u || index > this.items.GetItems().Length)
            return string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(-1386162205), index);
        Item item = this.items.GetItems()[index - 1];
        // Entries without a data folder yield a message naming the slot rather than a path.
        return !item.HasDataFolder() ? string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(-1386162418), index) : PathResolver.FormatPath(item, format);
    }

    internal static string FormatPath(Item item, PathFormat format) {
        if (item == null || !item.HasDataFolder())
            return ResourceStrings.GetString(-1386162351);
        // The second PathFormat value is used both as a placeholder replacement and as the extra
        // argument to StartProcess.
        return PathResolver.StartProcess(PathResolver.ExpandPlaceholders(item, format), format.GetFolder());
    }

    /// <summary>
    /// The name is substituted before the folder, so any text inserted by the name that matches the
    /// second placeholder is replaced too.
    /// </summary>
    private static string ExpandPlaceholders(Item item, PathFormat format) {
        string oldValue = ResourceStrings.GetString(-1386162308);
        string newValue = format.GetName();
        string oldValue2 = ResourceStrings.GetString(-1386162321);
        string newValue2 = format.GetFolder();
        return item.GetDataFolder().Replace(oldValue, newValue).Replace(oldValue2, newValue2);
    }

    internal void SetItems(FixedSizeItems items) {
        // The merged set replaces the in-memory items before it is stored, so both stay the same.
        this.items = PathResolver.MergeSets(this.items, items);
        this.configStore.Store(this.items);
    }

    internal static FixedSizeItems MergeSets(FixedSizeItems currentItems, FixedSizeItems incomingItems) {
        Item[] current = currentItems.GetItems();
        Item[] incoming = incomingItems.GetItems();
        // Pairs by position and truncates to the shorter set. For example, current [A portable, B]
        // and incoming [X, Y] give [A, Y].
        return new FixedSizeItems(current.Zip(incoming, (currentItem, incomingItem) => currentItem.IsPortable() ? currentItem : incomingItem).ToArray());
    }

    internal static string StartProcess(string commandLine, string folder) {
        return new ProcessLauncher { CommandLine = commandLine, WorkingDirectory = folder }.Launch();
    }

    private sealed class ProcessLauncher {
        public string CommandLine;
        public string WorkingDirectory;

        internal string Launch() {
            StartupInfo startupInfo = default(StartupInfo);
            ProcessInformation processInfo;
            // The first argument is null, so the program is located from the command line given in
            // CommandLine alone; WorkingDirectory is the folder it starts in.
            if (!CreateProcess(null, this.CommandLine, IntPtr.Zero, IntPtr.Zero, false, 0u, IntPtr.Zero, this.WorkingDirectory, ref startupInfo, out processInfo)) {
                // The error code has to be read right after the failed call, before anything else
                // can overwrite it.
                return new Win32Exception(Marshal.GetLastWin32Error()).Message;
            }
            else {
                // The process is not waited on, so both returned handles are closed at once to
                // avoid holding them.
                CloseHandle(processInfo.hThread);
                CloseHandle(processInfo.hProcess);
                return null;
            }
        }
    }
}
