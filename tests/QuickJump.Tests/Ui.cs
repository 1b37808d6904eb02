using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuickJump;
using QuickJump.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's modal dialogs from a timer on the test's thread, and sets up a session the
/// way Program.Main does.
/// </summary>
internal static class Ui
{
    internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    internal static readonly string Product = ResourceStrings.GetString(-1386163250);
    internal static readonly string Company = ResourceStrings.GetString(-1386154917);
    internal static string PolicyKey => AppHost.GetInstance().GetRegistryPath();
    internal static readonly string Data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Company);

    static Ui()
    {
        AppHost.Initialize(Company, Product);
        // A failure inside a dialog's callback ends the test instead of showing an exception box.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
    }

    /// <summary>
    /// Runs act once a visible form of type T (matching the condition) is open.
    /// </summary>
    internal static System.Windows.Forms.Timer When<T>(Action<T> act, Func<T, bool> condition = null) where T : Form
    {
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (condition == null || condition(f)));
            if (form == null)
                return;
            timer.Dispose();
            act(form);
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// Closes the next message box and hands back its text through the returned holder.
    /// </summary>
    internal static Func<string> MessageBox()
    {
        string text = null;
        Type type = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
        When<Form>(form => { text = (string)type.GetField("msgbox_text", Any).GetValue(form); form.Close(); }, form => form.GetType() == type);
        return () => text;
    }

    /// <summary>
    /// Answers the next open or save file dialog with the given path.
    /// </summary>
    internal static void FileDialog(string path)
    {
        When<Form>(form =>
        {
            form.Controls.OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }, form => form.GetType().Name == "DialogForm");
    }

    internal static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, Any).GetValue(owner);
    }

    internal static object Call(object owner, string name, params object[] args)
    {
        return owner.GetType().GetMethod(name, Any).Invoke(owner, args);
    }

    internal static void Key(Control control, Keys keys)
    {
        typeof(Control).GetMethod("OnKeyDown", Any).Invoke(control, new object[] { new KeyEventArgs(keys) });
    }

    /// <summary>
    /// A clean data folder, default settings without the welcome dialog, and the given folders
    /// watched; then AppSession.Start as the program calls it.
    /// </summary>
    internal static AppSession Start(params string[] watched)
    {
        if (Directory.Exists(Data))
            Directory.Delete(Data, true);
        Settings.Default.Reset();
        Settings.Default.ShowWelcomeWizard = false;
        Settings.Default.Save();
        var config = new WatchConfig();
        config.SetEntries(watched.Select(path => new WatchEntry { path = path, isEnabled = true }).ToArray(), true);
        config.Save(Path.Combine(Data, "QuickJump"));
        var session = new AppSession();
        Assert.True(session.Start(new OptionFlags(new string[0])));
        return session;
    }

    internal static string NewFolder(params string[] children)
    {
        string root = Path.Combine(Path.GetTempPath(), "qj" + Guid.NewGuid().ToString("N"));
        foreach (string child in children.DefaultIfEmpty(""))
            Directory.CreateDirectory(Path.Combine(root, child));
        return root;
    }

    internal static void Index(AppSession session)
    {
        Call(Field<Scheduler>(session, "scheduler"), "Poll");
    }

    internal static Process RunProgram(params string[] args)
    {
        return Process.Start(new ProcessStartInfo("mono", "\"" + typeof(AppSession).Assembly.Location + "\" " + string.Join(" ", args)) { UseShellExecute = false });
    }

    internal static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(50);
        }
        Assert.True(condition());
    }
}
