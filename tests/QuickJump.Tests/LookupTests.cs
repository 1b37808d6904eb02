using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuickJump;
using QuickJump.Properties;
using Xunit;

public class LookupTests
{
    private static string[] Listed(FavoritesForm form)
    {
        return Ui.Field<ListView>(form, "resultList").Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
    }

    private static string Selected(FavoritesForm form)
    {
        return Ui.Field<ListView>(form, "resultList").SelectedItems.Cast<ListViewItem>().Single().Text;
    }

    private static void Type(FavoritesForm form, string text)
    {
        Ui.Field<TextBox>(form, "searchBox").Text = text;
    }

    [Fact]
    public void TypingRanksExactThenPrefixThenContainedThenPathMatches()
    {
        string root = Ui.NewFolder("alp/child", "alpine", "xalpx", "other");
        AppSession session = Ui.Start(root);
        try
        {
            Ui.Index(session);
            string[] listed = null;
            Ui.When<FavoritesForm>(form => { Type(form, "alp"); listed = Listed(form); form.Close(); });
            session.ShowMainForm();
            Assert.Equal(new[] { "alp", "alpine", "xalpx", "child" }, listed);
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void ARankerUsedForASecondSearchReturnsOnlyItsMatches()
    {
        var ranker = new SearchRanker();
        var alpine = new Candidate("/data/alpine");
        var beta = new Candidate("/data/beta");
        ranker.SortByRank(new List<Candidate> { alpine, beta }, "alp");
        Assert.Equal(new[] { beta }, ranker.SortByRank(new List<Candidate> { alpine, beta }, "bet"));
    }

    [Fact]
    public void EnterOpensWithTheCustomOpenerThenRecentListPreselectionAndLayoutFollow()
    {
        string root = Ui.NewFolder("alp", "alpine");
        AppSession session = Ui.Start(root);
        try
        {
            Ui.Index(session);
            Settings.Default.FolderOpenerName = OpenerCatalog.Instance.GetCustomOpener().Title();
            Settings.Default.FolderOpenerCustomValue = "pwd > opened";
            Settings.Default.Save();
            DialogResult result = DialogResult.None;
            Ui.When<FavoritesForm>(form =>
            {
                Type(form, "alp");
                Ui.Field<ListView>(form, "resultList").Items[1].Selected = true;
                form.Location = new System.Drawing.Point(40, 50);
                Ui.Key(form, Keys.Enter);
                result = form.DialogResult;
            });
            session.ShowMainForm();
            Assert.Equal(DialogResult.OK, result);
            // The custom command ran in the chosen folder (the program appends a backslash to a
            // command without a colon, which the shell keeps in the file name).
            string written = Path.Combine(root, "alpine", "opened\\");
            Ui.WaitFor(() => File.Exists(written) && File.ReadAllText(written).Length > 0);
            Assert.Equal(Path.Combine(root, "alpine"), File.ReadAllText(written).Trim());

            string[] recent = null;
            string preselected = null;
            System.Drawing.Point location = default;
            Ui.When<FavoritesForm>(form =>
            {
                recent = Listed(form);
                location = form.Location;
                Type(form, "alp");
                preselected = Selected(form);
                Ui.Key(form, Keys.Escape);
            });
            session.ShowMainForm();
            Assert.Equal(new[] { "alpine" }, recent);
            Assert.Equal("alpine", preselected);
            Assert.Equal(new System.Drawing.Point(40, 50), location);
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void AnOpenerThatFailsShowsTheErrorAndAGoneFolderLeavesTheIndex()
    {
        string root = Ui.NewFolder("gone", "here");
        AppSession session = Ui.Start(root);
        try
        {
            Ui.Index(session);
            Func<string> error = null;
            string[] afterGone = null;
            string status = null;
            DialogResult result = DialogResult.None;
            Ui.When<FavoritesForm>(form =>
            {
                Type(form, "gone");
                Directory.Delete(Path.Combine(root, "gone"));
                Ui.Key(form, Keys.Enter);
                status = Ui.Field<ToolStripStatusLabel>(form, "statusLabel").Text;
                Type(form, "");
                Type(form, "gone");
                afterGone = Listed(form);
                // Under Mono the shell cannot open a folder, so the default opener fails here.
                error = Ui.MessageBox();
                Type(form, "here");
                Ui.Key(form, Keys.Enter);
                result = form.DialogResult;
                form.Close();
            });
            session.ShowMainForm();
            Assert.Contains("no longer exists", status);
            Assert.Empty(afterGone);
            Assert.StartsWith("The folder could not be opened", error());
            Assert.NotEqual(DialogResult.OK, result);
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void TheStatusLineShowsIndexingAndTheEvaluationDays()
    {
        AppSession session = Ui.Start();
        try
        {
            Ui.Field<Scheduler>(session, "scheduler").GetType().GetField("_busy", Ui.Any).SetValue(Ui.Field<Scheduler>(session, "scheduler"), 1);
            string status = null;
            Ui.When<FavoritesForm>(form => { status = Ui.Field<ToolStripStatusLabel>(form, "statusLabel").Text; form.Close(); });
            session.ShowMainForm();
            Assert.Equal("Indexing...   Evaluation: 30 days left", status);
        }
        finally
        {
            Ui.Field<Scheduler>(session, "scheduler").GetType().GetField("_busy", Ui.Any).SetValue(Ui.Field<Scheduler>(session, "scheduler"), 0);
            session.Stop();
        }
    }

    [Fact]
    public void TheContextMenuReachesTheSessionsDialogsAndClearCache()
    {
        string root = Ui.NewFolder();
        AppSession session = Ui.Start(root);
        try
        {
            Ui.Index(session);
            var seen = new System.Collections.Generic.List<string>();
            Ui.When<FavoritesForm>(form =>
            {
                ToolStripItemCollection items = Ui.Field<ContextMenuStrip>(form, "lookupMenu").Items;
                Ui.When<Form>(f => { seen.Add(f.Name); f.Close(); }, f => f != form);
                items[0].PerformClick();
                Ui.When<Form>(f => { seen.Add(f.Name); f.Close(); }, f => f != form);
                items[1].PerformClick();
                Ui.When<Form>(f => { seen.Add(f.GetType().Name); f.Close(); }, f => f != form);
                items[2].PerformClick();
                items[3].PerformClick();
                Ui.When<Form>(f => { seen.Add(f.GetType().Name); f.Close(); }, f => f != form);
                items[4].PerformClick();
                form.Close();
            });
            session.ShowMainForm();
            Assert.Equal(new[] { "LookupLocationForm", "OptionsForm", "DialogForm", "AboutProductForm" }, seen);
            Assert.True(Ui.Field<WatchConfig>(session, "watchConfig").GetEntries().Single().isPending);
        }
        finally
        {
            session.Stop();
        }
    }
}
