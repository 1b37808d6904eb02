using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using QuickJump;
using Xunit;

public class HotKeyTests
{
    [Fact]
    public void WmHotKeyOnTheRegistryWindowOpensTheLookupWindow()
    {
        AppSession session = Ui.Start();
        try
        {
            bool opened = false;
            Ui.When<FavoritesForm>(form => { opened = true; form.Close(); });
            var registry = Ui.Field<HotKeyRegistry>(session, "hotKeyRegistry");
            Type xplat = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
            xplat.GetMethod("SendMessage", Ui.Any, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { registry.Handle, Enum.ToObject(msg, 0x0312), (IntPtr)1, IntPtr.Zero });
            Assert.True(opened);
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void AHotKeyNeedsOneLetterAndNamesItsModifiers()
    {
        Assert.Null(Launcher.Create("1", false, true, false, false, null));
        Assert.Same(Launcher.Default, Launcher.Create("", false, true, false, false, Launcher.Default));
        Assert.Equal("Ctrl+Alt+K", HotKeyRegistry.Describe(Launcher.Create("k", true, true, false, false, null)));
    }

    [Fact]
    public void APolicyHotKeyMakesTheOptionsHotKeyReadOnly()
    {
        string policy = Ui.PolicyKey;
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(policy))
            key.SetValue(ResourceStrings.GetString(-1386165502), "J");
        AppSession session = Ui.Start();
        try
        {
            bool enabled = true;
            Ui.When<OptionsForm>(form => { enabled = Ui.Field<TextBox>(form, "m_text_StartOnUserKey").Enabled; form.Close(); });
            session.ShowOptions(null);
            Assert.False(enabled);
        }
        finally
        {
            session.Stop();
            Registry.CurrentUser.DeleteSubKeyTree(policy);
        }
    }
}
