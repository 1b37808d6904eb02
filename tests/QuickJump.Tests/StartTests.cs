using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using QuickJump;
using QuickJump.Properties;
using Xunit;

public class StartTests
{
    private static readonly string RunValues = Path.Combine(Environment.GetEnvironmentVariable("HOME"),
        ".mono/registry/CurrentUser/software/microsoft/windows/currentversion/run/values.xml");

    private static void CreateRunKey()
    {
        // Windows always has the Run key; Mono's registry starts without it.
        Registry.CurrentUser.CreateSubKey(ResourceStrings.RvStartup).Close();
    }

    [Fact]
    public void StartAndStopSaveTheIndexAndTheNextStartLoadsIt()
    {
        string root = Ui.NewFolder("alpha/beta");
        AppSession session = Ui.Start(root);
        Ui.Index(session);
        session.Stop();
        Ui.WaitFor(() => Directory.GetFiles(Path.Combine(Ui.Data, Ui.Product)).Any(f => File.ReadAllText(f).Contains("beta")));

        var next = new AppSession();
        Assert.True(next.Start(new OptionFlags(new string[0])));
        try
        {
            Assert.Equal(2, Ui.Field<EntryStore>(next, "entryStore").FindEntries("").GetEntries().Count);
        }
        finally
        {
            next.Stop();
        }
    }

    [Fact]
    public void SwitchesMatchWholeAndIgnoringCase()
    {
        var flags = new OptionFlags(new[] { ResourceStrings.GetString(-1386152460).ToLowerInvariant(), ResourceStrings.GetString(-1386152701) + "x" });
        Assert.True(flags.IsSetRunAtStartup());
        Assert.False(flags.IsShortDelay());
    }

    [Fact]
    public void OptionOneRegistersRunAtStartupAndExits()
    {
        CreateRunKey();
        using (var process = Ui.RunProgram(ResourceStrings.GetString(-1386152460)))
        {
            Assert.True(process.WaitForExit(30000));
        }
        Assert.Contains(Ui.Product, File.ReadAllText(RunValues));
    }

    [Fact]
    public void AStartAtLogonEndsWhenRunOnStartupIsOff()
    {
        Ui.Start().Stop();
        Settings.Default.RunOnStartup = false;
        Settings.Default.Save();
        Assert.False(new AppSession().Start(new OptionFlags(new[] { ResourceStrings.GetString(-1386152467) })));
    }

    [Fact]
    public void OptionThreeShowsTheRegistrationDialogAlone()
    {
        bool registerMode = false;
        Ui.When<CredentialsDialog>(dialog =>
        {
            registerMode = Ui.Field<RadioButton>(dialog, "registerRadioButton").Checked;
            dialog.Close();
        });
        MethodInfo main = typeof(AppSession).Assembly.GetType("Program").GetMethod("Main", Ui.Any);
        main.Invoke(null, new object[] { new[] { ResourceStrings.GetString(-1386152679) } });
        Assert.True(registerMode);
        Assert.Empty(Application.OpenForms.OfType<TrayIconForm>());
    }

    [Fact]
    public void OptionFourStartsTheTrayProgramAndWritesTheLog()
    {
        string log = Path.Combine(Ui.Data, Ui.Product, Environment.UserName + ".sqlite");
        if (File.Exists(log))
            File.Delete(log);
        using (var process = Ui.RunProgram(ResourceStrings.GetString(-1386152701)))
        {
            Ui.WaitFor(() => File.Exists(log) && new FileInfo(log).Length > 0);
            Assert.False(process.WaitForExit(3000));
            process.Kill();
        }
        Assert.DoesNotContain("Exception", File.ReadAllText(log));
    }

    [Fact]
    public void SavingTheSettingsResyncsRunAtStartup()
    {
        CreateRunKey();
        AppSession session = Ui.Start();
        try
        {
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(ResourceStrings.RvStartup))
                Assert.NotNull(run.GetValue(Ui.Product));
            Settings.Default.RunOnStartup = false;
            Settings.Default.Save();
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(ResourceStrings.RvStartup))
                Assert.Null(run.GetValue(Ui.Product));
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void TheTrayMenuOpensTheFavouritesTheExportAndTheLookupAndExitWithDialogsOpenEndsTheLoop()
    {
        AppSession session = Ui.Start();
        var tray = new TrayIconForm(session);
        var seen = new System.Collections.Generic.List<string>();
        var timer = new Timer { Interval = 50 };
        // While Exit leaves the tray loop running, the guard ends the test with a failure.
        var guard = new Timer { Interval = 15000 };
        guard.Tick += (sender, e) => throw new TimeoutException("Exit left the tray loop running");
        timer.Tick += (sender, e) =>
        {
            timer.Dispose();
            Ui.When<Form>(form => { seen.Add(form.GetType().Name); form.Close(); }, form => form != tray);
            Ui.Field<ToolStripMenuItem>(tray, "openMenuItem").PerformClick();
            Ui.When<Form>(form => { seen.Add(form.GetType().Name); form.Close(); }, form => form != tray);
            Ui.Field<ToolStripMenuItem>(tray, "settingsMenuItem").PerformClick();
            // Exit is chosen while the options dialog from the lookup's menu is open over the lookup.
            Ui.When<FavoritesForm>(lookup =>
            {
                seen.Add(lookup.GetType().Name);
                Ui.When<OptionsForm>(options => { seen.Add(options.GetType().Name); Ui.Field<ToolStripMenuItem>(tray, "exitMenuItem").PerformClick(); });
                Ui.Field<ContextMenuStrip>(lookup, "lookupMenu").Items[1].PerformClick();
            });
            Ui.Field<ToolStripMenuItem>(tray, "showMenuItem").PerformClick();
        };
        timer.Start();
        guard.Start();
        try
        {
            Application.Run(tray);
        }
        finally
        {
            guard.Dispose();
        }
        session.Stop();
        Assert.Equal(new[] { "PathListDialog", "DialogForm", "FavoritesForm", "OptionsForm" }, seen);
    }
}
