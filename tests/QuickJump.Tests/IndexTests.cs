using System;
using System.IO;
using System.Linq;
using System.Threading;
using QuickJump;
using Xunit;

public class IndexTests
{
    private static string[] Names(EntryStore store)
    {
        return store.FindEntries("").GetEntries().Select(c => c.GetName()).OrderBy(n => n).ToArray();
    }

    private static WatchConfig Watch(string root)
    {
        var config = new WatchConfig();
        config.SetEntries(new[] { new WatchEntry { path = root, isEnabled = true } }, true);
        return config;
    }

    [Fact]
    public void ScanFindsSubfoldersAndSkipsHiddenOnesUnlessTheyAreIncluded()
    {
        string root = Ui.NewFolder("a/b", ".hidden/c");
        WatchConfig config = Watch(root);
        var store = new EntryStore(config);
        new PollingScheduler(config, store, 5000, 60000, false).Poll();
        Assert.Equal(new[] { "a", "b" }, Names(store));

        config.MarkAllPending();
        new PollingScheduler(config, store, 5000, 60000, true).Poll();
        Assert.Equal(new[] { ".hidden", "a", "b", "c" }, Names(store));
    }

    [Fact]
    public void RescanComesAfterThePeriodOrAClearCacheAndPrunesGoneFolders()
    {
        string root = Ui.NewFolder("keep", "gone");
        WatchConfig config = Watch(root);
        var store = new EntryStore(config);
        var scheduler = new PollingScheduler(config, store, 5000, 60000, false);
        scheduler.Poll();
        Directory.Delete(Path.Combine(root, "gone"));
        Directory.CreateDirectory(Path.Combine(root, "new"));

        scheduler.Poll();
        Assert.Equal(new[] { "gone", "keep" }, Names(store));

        config.MarkAllPending();
        scheduler.Poll();
        Assert.Equal(new[] { "keep", "new" }, Names(store));

        var quick = new PollingScheduler(config, store, 5000, 1, false);
        Directory.CreateDirectory(Path.Combine(root, "later"));
        Thread.Sleep(20);
        quick.Poll();
        Assert.Equal(new[] { "keep", "later", "new" }, Names(store));
    }

    [Fact]
    public void TheWatcherAddsCreatedFoldersAndRemovesDeletedAndRenamedOnes()
    {
        string root = Ui.NewFolder("old");
        WatchConfig config = Watch(root);
        var store = new EntryStore(config);
        store.FileOpened(Path.Combine(root, "old"));
        new FolderWatcher(config).SetChangeSink(store);

        Directory.CreateDirectory(Path.Combine(root, "made"));
        Directory.Move(Path.Combine(root, "old"), Path.Combine(root, "renamed"));
        Ui.WaitFor(() => Names(store).SequenceEqual(new[] { "made", "renamed" }));

        Directory.Delete(Path.Combine(root, "made"));
        Ui.WaitFor(() => Names(store).SequenceEqual(new[] { "renamed" }));
    }

    [Fact]
    public void TheStoreLoadsOnlyFoldersThatAreStillWatched()
    {
        string first = Ui.NewFolder("one"), second = Ui.NewFolder("two");
        var config = new WatchConfig();
        config.SetEntries(new[] { new WatchEntry { path = first, isEnabled = true }, new WatchEntry { path = second, isEnabled = true } }, true);
        var store = new EntryStore(config);
        store.FileOpened(Path.Combine(first, "one"));
        store.FileOpened(Path.Combine(second, "two"));
        store.Flush();
        Ui.WaitFor(() => File.ReadAllText(AppHost.GetInstance().GetFilePath(ResourceStrings.GetString(-1386162117), false)).Contains("two"));

        Assert.Equal(new[] { "one" }, Names(new EntryStore(Watch(first))));
    }

    [Fact]
    public void SearchPrefixesLimitToNamesOrExcludeMatches()
    {
        string root = Ui.NewFolder("alp/inner", "other/alps");
        WatchConfig config = Watch(root);
        var store = new EntryStore(config);
        new PollingScheduler(config, store, 5000, 60000, false).Poll();
        Func<string, string[]> find = query => store.FindEntries(query).GetEntries().Select(c => c.GetName()).ToArray();

        Assert.Equal(new[] { "alp", "alps", "inner" }, find("alp"));
        Assert.Equal(new[] { "alp", "alps" }, find(ResourceStrings.GetString(-1386159686) + ":alp"));
        Assert.Equal(new[] { "other" }, find("o " + ResourceStrings.GetString(-1386159697) + ":alp"));
    }
}
