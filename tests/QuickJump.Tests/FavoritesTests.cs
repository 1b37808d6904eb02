using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using QuickJump;
using Xunit;

public class FavoritesTests
{
    private static TextBox[] Boxes(PathListDialog dialog)
    {
        return Ui.Field<TextBox[]>(dialog, "pathTextBoxes");
    }

    [Fact]
    public void FavouritesAreSavedOnOkAndLoadedAtTheNextStart()
    {
        AppSession session = Ui.Start();
        Ui.When<PathListDialog>(dialog =>
        {
            Boxes(dialog)[0].Text = "echo one";
            Boxes(dialog)[2].Text = "echo three";
            Ui.Field<Button>(dialog, "okButton").PerformClick();
        });
        session.ShowFavorites(null);
        session.Stop();
        Ui.WaitFor(() => File.Exists(Path.Combine(Ui.Data, "QuickJump.Logging")) && File.ReadAllText(Path.Combine(Ui.Data, "QuickJump.Logging")).Contains("three"));

        var next = new AppSession();
        next.Start(new OptionFlags(new string[0]));
        string[] shown = null;
        Ui.When<PathListDialog>(dialog => { shown = Boxes(dialog).Select(box => box.Text).ToArray(); dialog.Close(); });
        next.ShowFavorites(null);
        next.Stop();
        Assert.Equal(new[] { "echo one", "", "echo three", "", "" }, shown);
    }

    [Fact]
    public void APolicyLabelLocksTheFavouritesAgainstEdits()
    {
        string policy = Ui.PolicyKey;
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(policy))
            key.SetValue(ResourceStrings.GetString(-1386152481), "echo locked");
        AppSession session = Ui.Start();
        try
        {
            bool[] enabled = null;
            Ui.When<PathListDialog>(dialog =>
            {
                enabled = Boxes(dialog).Select(box => box.Enabled).ToArray();
                Boxes(dialog)[0].Text = "echo mine";
                Ui.Field<Button>(dialog, "okButton").PerformClick();
            });
            session.ShowFavorites(null);
            Assert.All(enabled, Assert.False);
            Assert.All(Ui.Field<PathResolver>(session, "pathResolver").GetItems().GetItems(), item => Assert.Equal("echo locked", item.GetDataFolder()));
        }
        finally
        {
            session.Stop();
            Registry.CurrentUser.DeleteSubKeyTree(policy);
        }
    }

    [Fact]
    public void CtrlOneRunsTheFirstFavouriteOnTheChosenFolderWithItsPlaceholders()
    {
        string root = Ui.NewFolder("target");
        AppSession session = Ui.Start(root);
        try
        {
            Ui.Index(session);
            string command = "echo " + ResourceStrings.GetString(-1386162308) + " " + ResourceStrings.GetString(-1386162321) + " > out";
            Ui.Field<PathResolver>(session, "pathResolver").SetItems(new FixedSizeItems(new[] { Item.Create(command, false) }));
            Ui.When<FavoritesForm>(form =>
            {
                Ui.Field<TextBox>(form, "searchBox").Text = "target";
                Ui.Key(form, Keys.Control | Keys.D1);
                form.Close();
            });
            session.ShowMainForm();
            string target = Path.Combine(root, "target");
            string output = Path.Combine(target, "out");
            Ui.WaitFor(() => File.Exists(output) && File.ReadAllText(output).Length > 0);
            Assert.Equal("target " + target, File.ReadAllText(output).Trim());
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void AMissingOrEmptyFavouriteGivesItsMessage()
    {
        AppSession session = Ui.Start();
        try
        {
            var format = new PathFormat("name", Path.GetTempPath());
            foreach (var (index, token) in new[] { (0u, -1386162205), (6u, -1386162205), (2u, -1386162418) })
            {
                Func<string> message = Ui.MessageBox();
                Assert.False(session.TryRunFavorite(index, format, null));
                Assert.Equal("The folder could not be opened: " + ResourceStrings.GetString(token), message());
            }

            Func<string> open = null;
            Ui.When<PathListDialog>(dialog =>
            {
                open = Ui.MessageBox();
                Ui.Field<Button>(dialog, "firstOpenButton").PerformClick();
                dialog.Close();
            });
            session.ShowFavorites(null);
            Assert.Equal("The folder could not be opened: " + ResourceStrings.GetString(-1386162351), open());
        }
        finally
        {
            session.Stop();
        }
    }
}
