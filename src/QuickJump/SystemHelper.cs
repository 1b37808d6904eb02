using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using log4net;
using Microsoft.Win32;

namespace QuickJump
{
    /// <summary>
    /// General utility functions related to the Shell.
    /// </summary>
    static class SystemHelper
    {
        internal static void SetRunAtStartup(string appName, bool enable)
        {
            RegistryKey rk = null;
            try
            {
                // Opens the key writable; a null key leaves the setting unchanged without logging.
                RegistryKey rkTemp = Registry.CurrentUser.OpenSubKey(ResourceStrings.RvStartup, true);
                rk = rkTemp;
                if (rk != null)
                {
                    if (enable)
                    {
                        Process ps = Process.GetCurrentProcess();
                        using (Process process = ps)
                        {
                            var location = process.MainModule.FileName;
                            // The path is quoted so a location containing spaces is read as one
                            // command.
                            var filename =
                                $"\"{location}\"";
                            rk.SetValue(appName, filename);
                        }
                    }
                    else
                        rk.DeleteValue(appName, false);
                    // Close is skipped when an exception is thrown before it.
                    rk.Close();
                }
            }
            catch (Exception e)
            {
                LogConfig.LogError(ResourceStrings.FailedToUpdateRun, ResourceStrings.RegistryAcc, e);
            }
        }

        internal static bool IsVisibleOnScreen(Point position, Size size)
        {
            var rect = new Rectangle(position, size);
            // A zero width or height counts as not visible even when the point is on a screen.
            if (rect.IsEmpty)
                return false;

            var visible = false;
            // iterate over all the screens
            foreach (Screen screen in Screen.AllScreens)
            {
                // if screen's bounds overlaps the rectangle, set result 
                // to true and break out of the loop
                if (screen.Bounds.IntersectsWith(rect))
                {
                    visible = true;
                    break;
                }
            }
            return visible;
        }

        internal static void OpenTarget(string path)
        {
            BackgroundRunner.RunLogged(() =>
            {
                // Process.Start hands the path to the shell, so folders and documents open in
                // their associated program.
                Process.Start(path)?.Dispose();
            }, ResourceStrings.FailedToUpdateRun, ResourceStrings.RegistryAcc);
        }

        /// <summary>
        /// Truncates the control text if it does not fit into a control width.
        /// </summary>
        internal static void CompactControlPath(Control control, string text)
        {
            using (Graphics graphics = control.CreateGraphics())
            {
                // The capacity of 260 gives PathCompactPath room to write the shortened path back
                // into the buffer.
                var buffer = new StringBuilder(text, 260);
                int maxWidth = control.Width;
                IntPtr hdc = graphics.GetHdc();
                Win32Wrapper.PathCompactPath(hdc, buffer, maxWidth);
                // The device context is released before the text is set, so the control can
                // repaint with its own Graphics.
                graphics.ReleaseHdc(hdc);
                control.Text = buffer.ToString();
            }
        }

        internal static void SelectAllOnCtrlA(object sender, KeyEventArgs e)
        {
            // Select everything in a text box
            if (e.Control && e.KeyCode == Keys.A)
            {
                (sender as TextBox).SelectAll();
                e.Handled = true;
                // Suppressing the key press stops the control from also handling Ctrl+A.
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Gets the executing assembly's file version.
        /// </summary>
        internal static string GetAppVersion()
        {
            string version = null;
            using (Process me = Process.GetCurrentProcess())
            {
                var mod = me.MainModule.FileVersionInfo.FileVersion;
                version = mod;
            }

            return version;
        }

        /// <summary>
        /// Gets whether the OS is at least Windows XP.
        /// </summary>
        internal static bool IsWindowsXPOrLater()
        {
            // Version 5.1 or any major above 5 passes; 5.0 and below fail.
            return Environment.OSVersion.Version.Major > 5 ||
                (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor >= 1);
        }

        /// <summary>
        /// Gets whether the OS is Windows 7.
        /// </summary>
        internal static bool IsWindows7()
        {
            return Environment.OSVersion.Version.Major == 6 &&
                Environment.OSVersion.Version.Minor == 1;
        }

        internal static void TrimWorkingSet()
        {
            // Collecting, waiting for finalizers and collecting again also frees objects that
            // finalizers released, before the working set is emptied.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            NativeMethods.EmptyWorkingSet(Process.GetCurrentProcess().Handle);
        }

        internal static UIntPtr ToUIntPtr(IntPtr value)
        {
            // Goes through long so the full 64-bit value is kept and negative values wrap instead
            // of throwing.
            return (UIntPtr)(ulong)(long)value;
        }

        internal static class NativeMethods
        {
            [DllImport("psapi.dll", EntryPoint = "EmptyWorkingSet")]
            internal static extern int EmptyWorkingSet(IntPtr hProcess);
        }
    }
}
