using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using QuickJump;
using QuickJump.Properties;
using Xunit;

public class SettingsTests
{
    private static string[] Watched(AppSession session)
    {
        return Ui.Field<WatchConfig>(session, "watchConfig").GetEntries().Select(entry => entry.path).ToArray();
    }

    [Fact]
    public void FolderLocationsCancelKeepsAndOkReplacesSavesAndTheIndexFollows()
    {
        string first = Ui.NewFolder("old"), second = Ui.NewFolder("fresh");
        AppSession session = Ui.Start(first);
        try
        {
            Ui.Index(session);
            Ui.When<FolderLocationsForm>(form =>
            {
                Ui.Field<ListView>(form, "folderList").Items[0].Selected = true;
                Ui.Field<Button>(form, "removeButton").PerformClick();
                Ui.Field<Button>(form, "cancelButton").PerformClick();
            });
            session.ShowFolderLocations(null);
            Assert.Equal(new[] { first }, Watched(session));

            Ui.When<FolderLocationsForm>(form =>
            {
                Ui.When<InputDialog>(input =>
                {
                    Ui.Field<TextBox>(input, "inputTextBox").Text = second;
                    Ui.Field<Button>(input, "okButton").PerformClick();
                });
                Ui.Field<Button>(form, "addButton").PerformClick();
                Ui.Field<ListView>(form, "folderList").Items[0].Selected = true;
                Ui.Field<Button>(form, "removeButton").PerformClick();
                Ui.Field<ColumnHeader>(form, "folderColumn").Width = 321;
                Ui.Field<Button>(form, "okButton").PerformClick();
            });
            session.ShowFolderLocations(null);
            Assert.Equal(new[] { second }, Watched(session));
            Assert.Contains(second, File.ReadAllText(Path.Combine(Ui.Data, "QuickJump", "Folders.xml")));
            Assert.Equal(321, Settings.Default.FolderLocationsFormFolderNameWidthP);

            var store = Ui.Field<EntryStore>(session, "entryStore");
            Assert.Empty(store.FindEntries("old").GetEntries());
            Ui.Index(session);
            Directory.CreateDirectory(Path.Combine(second, "watched"));
            Ui.WaitFor(() => store.FindEntries("watched").GetEntries().Count == 1);
            Assert.Single(store.FindEntries("fresh").GetEntries());
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void OptionsCheckTheHotKeyAndTheCustomCommandThenSave()
    {
        AppSession session = Ui.Start();
        try
        {
            string keyError = null, keyAfterError = null, examples = null;
            bool commandShown = false, openAfterEmptyCommand = false;
            Ui.When<OptionsForm>(form =>
            {
                var key = Ui.Field<TextBox>(form, "m_text_StartOnUserKey");
                var errors = Ui.Field<ErrorProvider>(form, "errorProvider1");
                key.Text = "1";
                form.ValidateChildren();
                keyError = errors.GetError(key);
                keyAfterError = key.Text;
                key.Text = "k";
                form.ValidateChildren();

                Ui.Field<ComboBox>(form, "m_combo_FolderOpenerType").SelectedIndex = 1;
                var command = Ui.Field<TextBox>(form, "textBoxCommandLine");
                commandShown = command.Visible;
                Func<string> message = Ui.MessageBox();
                Ui.Field<Button>(form, "buttonCommandMore").PerformClick();
                examples = message();
                command.Text = "";
                Ui.Field<Button>(form, "btn_OK").PerformClick();
                openAfterEmptyCommand = form.Visible;
                command.Text = "pwd";
                Ui.Field<Button>(form, "btn_OK").PerformClick();
            });
            session.ShowOptions(null);
            Assert.NotEmpty(keyError);
            Assert.Equal("", keyAfterError);
            Assert.True(commandShown);
            Assert.Equal(Strings.moreCommandMessageDesc, examples);
            Assert.True(openAfterEmptyCommand);

            Settings.Default.Reload();
            Assert.Equal("K", Settings.Default.HotKeyQJKey);
            Assert.Equal(OpenerCatalog.Instance.GetCustomOpener().Title(), Settings.Default.FolderOpenerName);
            Assert.Equal("pwd", Settings.Default.FolderOpenerCustomValue);
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void ExportThenImportRestoresTheSettingsAndABrokenFileGivesAnError()
    {
        string first = Ui.NewFolder(), second = Ui.NewFolder();
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        AppSession session = Ui.Start(first);
        try
        {
            var resolver = Ui.Field<PathResolver>(session, "pathResolver");
            resolver.SetItems(new FixedSizeItems(new[] { Item.Create("echo exported", false) }));
            Settings.Default.HotKeyQJKey = "K";
            Settings.Default.FolderOpenerCustomValue = "pwd";
            Settings.Default.RunOnStartup = false;
            Settings.Default.Save();
            Ui.FileDialog(file);
            session.ShowExportSettings(null);
            Assert.True(File.Exists(file));

            resolver.SetItems(new FixedSizeItems(new[] { Item.Create("echo changed", false) }));
            Settings.Default.HotKeyQJKey = "M";
            Settings.Default.FolderOpenerCustomValue = "";
            Settings.Default.RunOnStartup = true;
            Settings.Default.Save();
            session.SaveFolders(new[] { new WatchEntry { path = second, isEnabled = true } }, true);

            Ui.FileDialog(file);
            session.ShowImportSettings(null);
            Assert.Equal("K", Settings.Default.HotKeyQJKey);
            Assert.Equal("pwd", Settings.Default.FolderOpenerCustomValue);
            Assert.False(Settings.Default.RunOnStartup);
            Assert.Equal("echo exported", resolver.GetItems().GetItems()[0].GetDataFolder());
            Assert.Equal(new[] { second, first }, Watched(session));

            File.WriteAllText(file, "<broken");
            Func<string> error = Ui.MessageBox();
            Ui.FileDialog(file);
            session.ShowImportSettings(null);
            Assert.NotEmpty(error());
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void AnImportFileWithoutItsElementsKeepsTheDefaults()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        File.WriteAllText(file, "<" + ResourceStrings.GetString(-1386157574) + " />");
        Preferences preferences = SettingsXml.Load(file);
        Assert.Same(Launcher.Default, preferences.HotKey);
        Assert.Empty(preferences.Folders);
        Assert.All(preferences.Favorites.GetItems(), item => Assert.Same(Item.Empty, item));
        Assert.True(preferences.RunOnStartup);
    }

    [Fact]
    public void TheWelcomeDialogOpensFolderLocationsAndCanBeKeptAway()
    {
        AppSession session = Ui.Start();
        try
        {
            Settings.Default.ShowWelcomeWizard = true;
            bool locationsOpened = false;
            Ui.When<ShowOnStartupDialog>(dialog =>
            {
                Ui.When<FolderLocationsForm>(form => { locationsOpened = true; form.Close(); });
                Ui.Field<Button>(dialog, "bntOK").PerformClick();
                Ui.Field<CheckBox>(dialog, "chkDismissUpdate").Checked = true;
                dialog.Close();
            });
            session.ShowWelcomeWizard();
            Assert.True(locationsOpened);
            Settings.Default.Reload();
            Assert.False(Settings.Default.ShowWelcomeWizard);

            bool shownAgain = false;
            var watch = Ui.When<ShowOnStartupDialog>(dialog => { shownAgain = true; dialog.Close(); });
            session.ShowWelcomeWizard();
            watch.Dispose();
            Assert.False(shownAgain);
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void APolicyLockKeepsTheWelcomeDialogAwayAtStart()
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Ui.PolicyKey))
            key.SetValue(ResourceStrings.GetString(-1386152854), 1);
        Ui.Start().Stop();
        Settings.Default.ShowWelcomeWizard = true;
        Settings.Default.Save();
        bool shown = false;
        var watch = Ui.When<ShowOnStartupDialog>(dialog => { shown = true; dialog.Close(); });
        var session = new AppSession();
        session.Start(new OptionFlags(new string[0]));
        session.Stop();
        watch.Dispose();
        Registry.CurrentUser.DeleteSubKeyTree(Ui.PolicyKey);
        Assert.False(shown);
    }
}
