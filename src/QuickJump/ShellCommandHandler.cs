/*
 * Decides whether the focused window's class is one it handles and remembers that window's handle.
 * It then writes a value by calling Win32Wrapper.bjs with the handle and passing the text to a
 * ClipboardWriter. Configure must run first, through the context-taking interface member, since
 * the write uses the handle stored there. Values containing spaces are wrapped using a resource
 * format string unless they are already quoted.
 */
using System;
using System.Linq;

using QuickJump.Properties;

namespace QuickJump
{
  internal sealed class ShellCommandHandler : IFocusWriter
  {
    private IntPtr windowHandle    = IntPtr.Zero;
    private bool   isSupported     = false;
    public ShellCommandHandler() {}
    internal void Configure(IntPtr handle, string windowClass)
    {
      isSupported = IsSupportedWindow(windowClass);
      windowHandle = handle;
    }
    private bool IsSupported()
    {
      return isSupported;
    }
    bool IFocusWriter.__nfc47783f67923d01be891ff8(GuiThreadContext context)
    {
      // Stores the handle and the class support flag together, so the write that follows targets
      // this window.
      Configure(context.bgf, context.bgj());
      return IsSupported();
    }
    bool IFocusWriter.__n00f716c3a3d7da69a0359edf()
    {
      return true;
    }
    bool IFocusWriter.__nec28c6630d83a4d30c24bf1f(string value)
    {
      ClipboardWriter writer = new ClipboardWriter();
      Win32Wrapper.bjs(windowHandle);
      string text = QuoteIfNeeded(value);
      writer.__n8aa4f51019e96cb2603069ab(text);
      return true;
    }
    private static bool IsSupportedWindow(string windowClass)
    {
      // Checks for an exact match against four class names and, failing that, an ordinal prefix
      // match against three.
      if (windowClass == Resources.SupportedWindowClass1
        || windowClass == Resources.SupportedWindowClass2
        || windowClass == Resources.SupportedWindowClass3
        || windowClass == Resources.SupportedWindowClass4)
      {
        return true;
      }

      return windowClass.StartsWith(Resources.SupportedWindowClassPrefix1, StringComparison.Ordinal)
        || windowClass.StartsWith(Resources.SupportedWindowClassPrefix2, StringComparison.Ordinal)
        || windowClass.StartsWith(Resources.SupportedWindowClassPrefix3, StringComparison.Ordinal);
    }
    private static string QuoteIfNeeded(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return value;
      }
      // Only values with a space are wrapped. "C:\My Docs" gets the quoted format, while "C:\My
      // Docs" already in quotes and "C:\Docs" are returned as they are. A value quoted at only one
      // end is still wrapped.
      if (value.Contains(' '))
      {
        if (value[0] != '"' || value[value.Length - 1] != '"')
        {
          return string.Format(Resources.QuotedArgumentFormat, value);
        }
      }
      return value;
    }
  }
}
