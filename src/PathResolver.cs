using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using static QuickJump.Win32Wrapper;

internal sealed partial class PathResolver {
    private ConfigStore configStore;
    private FixedSizeItems items;

    internal PathResolver(ConfigStore e) {
        this.configStore = e;
        this.items = this.configStore.Fetch();
    }

    internal FixedSizeItems GetItems() {
        return this.items;
    }

    internal string GetPathByIndex(uint e, PathFormat @as) {
        // Slots are numbered from 1; zero or past the end yields a formatted message instead of a
        // path.
        if (e == 0u || (long) e > (long) this.items.GetItems().Length)
            return string.Format((IFormatProvider) CultureInfo.InvariantCulture, ResourceStrings.ars(-1386162205), (object) e);
        Item item = this.items.GetItems()[(int) e - 1];
        // Entries rejected by amd yield a message naming the slot rather than a path.
        return !item.HasDataFolder() ? string.Format((IFormatProvider) CultureInfo.InvariantCulture, ResourceStrings.ars(-1386162418), (object) e) : PathResolver.FormatPath(item, @as);
    }

    internal static string FormatPath(Item e, PathFormat @as) {
        if (e == null || !e.HasDataFolder())
            return ResourceStrings.ars(-1386162351);
        // The second PathFormat value is used both as a placeholder replacement and as the extra
        // argument to aui.
        return PathResolver.aui(PathResolver.ExpandPlaceholders(e, @as), @as.aux());
    }

    private static string ExpandPlaceholders(Item e, PathFormat @as) {
        string oldValue = ResourceStrings.ars(-1386162308);
        string newValue = @as.auv();
        string oldValue2 = ResourceStrings.ars(-1386162321);
        string newValue2 = @as.aux();
        // The two placeholders are replaced in order, so text produced by the first replacement
        // can itself be matched by the second.
        return e.GetDataFolder().Replace(oldValue, newValue).Replace(oldValue2, newValue2);
    }

    internal void SetItems(FixedSizeItems e) {
        this.items = PathResolver.MergeSets(this.items, e);
        this.configStore.Store(this.items);
    }

    internal static FixedSizeItems MergeSets(FixedSizeItems e, FixedSizeItems @as) {
        Item[] current = e.GetItems();
        Item[] incoming = @as.GetItems();
        // Slots are paired by position; a locked current entry wins, otherwise the incoming one is
        // taken. Zip truncates to the shorter set.
        FixedSizeItems merged = new FixedSizeItems(System.Linq.Enumerable.ToArray<Item>(System.Linq.Enumerable.Zip<Item, Item, Item>((IEnumerable<Item>) current, (IEnumerable<Item>) incoming, (Func<Item, Item, Item>) ((@in, @is) => @in.IsPortable() ? @in : @is))));
        return merged;
    }

    internal static string aui(string commandLine, string folder) {
        return new ProcessLauncher { FilePath = commandLine, Arguments = folder }.Launch();
    }

    private sealed class ProcessLauncher {
        public string FilePath;
        public string Arguments;

        internal string Launch() {
            im startupInfo = default(im);
            io processInfo;
            // The first argument is null, so the program is located from the command line given in
            // FilePath alone; Arguments is the folder it starts in.
            if (!bks((string) null, this.FilePath, IntPtr.Zero, IntPtr.Zero, false, 0u, IntPtr.Zero, this.Arguments, ref startupInfo, out processInfo)) {
                return new Win32Exception(Marshal.GetLastWin32Error()).Message;
            }
            else {
                // Both returned handles are closed straight away; the started process is not
                // waited on.
                bkt(processInfo.blr);
                bkt(processInfo.blq);
                return (string) null;
            }
        }
    }
}
