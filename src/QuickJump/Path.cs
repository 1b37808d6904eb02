/*
 * Provides a two-case tagged union and static path helpers. Either records which constructor built
 * it and dispatches to one of two delegates on that tag. PathHelper adds or trims a trailing
 * separator, checks directory and root existence while logging errors instead of throwing, and
 * tests whether one path lies inside another. It also starts processes to open or reveal a path,
 * showing a message box on failure only when asked.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace QuickJump
{
    public sealed class Either<T0, T1>
    {
        private readonly T0 first;
        private readonly T1 second;
        /// <summary>
        /// Set to 1 by the T0 constructor and to 2 by the T1 constructor; the field for the other
        /// case keeps its default.
        /// </summary>
        private readonly int kind;

        public Either(T0 value)
        {
            first = value;
            kind = 1;
        }

        public Either(T1 value)
        {
            second = value;
            kind = 2;
        }

        /// <summary>
        /// Only the delegate matching kind is invoked, and its result is returned; the other
        /// delegate is never called.
        /// </summary>
        public T Match<T>(Func<T0, T> onFirst, Func<T1, T> onSecond)
        {
            switch (kind)
            {
                case 1:
                    return onFirst(first);
                case 2:
                    return onSecond(second);
            }

            string message = ResourceStrings.GetString(-1386178677);
            throw new InvalidOperationException(message + kind.ToString());
        }

        public void Handle(Action<T0> onFirst, Action<T1> onSecond)
        {
            switch (kind)
            {
                case 1:
                    onFirst(first);
                    return;
                case 2:
                    onSecond(second);
                    return;
            }

            string message = ResourceStrings.GetString(-1386178677);
            throw new InvalidOperationException(message + kind.ToString());
        }
    }

    internal static class PathHelper
    {
        internal static void EnsureParentDirectory(string filePath)
        {
            FileInfo file = new FileInfo(filePath);
            DirectoryInfo directory = file.Directory;

            // DirectoryInfo.Create also creates any missing ancestor directories.
            if (!directory.Exists)
                directory.Create();
        }

        internal static string ToUpperCase(string value)
        {
            return value.ToUpperInvariant();
        }

        internal static string GetLongFileName(string path)
        {
            return Path.GetFullPath(path);
        }

        /// <summary>
        /// Removes at most one trailing separator, so C:\dir\ becomes C:\dir; null or empty input
        /// comes back unchanged.
        /// </summary>
        internal static string TrimTrailingSeparator(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            if (path[path.Length - 1] == Path.DirectorySeparatorChar)
                path = path.Remove(path.Length - 1);
            return path;
        }

        /// <summary>
        /// Has no empty check, unlike TrimTrailingSeparator, so reading the last character throws
        /// on an empty or null path.
        /// </summary>
        internal static string AppendTrailingSeparator(string path)
        {
            if (path[path.Length - 1] != Path.DirectorySeparatorChar)
            {
                char separator = Path.DirectorySeparatorChar;
                path = path + separator.ToString();
            }

            return path;
        }

        /// <summary>
        /// The flags are written only as the calls succeed; on an exception the error is logged and
        /// any flag not yet assigned keeps the caller's value, so callers should initialize both.
        /// </summary>
        internal static void GetDirectoryState(string path, ref bool exists, ref bool rootExists)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(path);
                exists = directory.Exists;
                rootExists = directory.Root.Exists;
            }
            catch (Exception ex)
            {
                LogConfig.LogError(ResourceStrings.GetString(-1386163302), ResourceStrings.GetString(-1386163316), ex);
            }
        }

        /// <summary>
        /// On an exception rootExists keeps the value the caller passed in, and the error is
        /// logged.
        /// </summary>
        internal static void DirectoryRootExists(string path, ref bool rootExists)
        {
            try
            {
                string root = Directory.GetDirectoryRoot(path);
                rootExists = Directory.Exists(root);
            }
            catch (Exception ex)
            {
                LogConfig.LogError(ResourceStrings.GetString(-1386163302), ResourceStrings.GetString(-1386163279), ex);
            }
        }

        /// <summary>
        /// Equal lengths mean a case-insensitive equality test, so a path counts as its own parent,
        /// and a parent longer than the child gives false. A parent longer than three characters
        /// must be followed by a separator in the child: C:\dir matches C:\dir\sub but not C:\dirx.
        /// A parent given with a trailing separator, such as C:\dir\, therefore fails against
        /// C:\dir\sub. Three characters or fewer, such as C:\, need only a prefix match.
        /// </summary>
        internal static bool IsParentPath(string parent, string child)
        {
            bool result = false;
            if (parent.Length == child.Length)
                result = parent.Equals(child, StringComparison.OrdinalIgnoreCase);
            else if (parent.Length < child.Length)
            {
                if (parent.Length > 3)
                    result = child.StartsWith(parent, StringComparison.OrdinalIgnoreCase) &&
                             child[parent.Length] == Path.DirectorySeparatorChar;
                else
                    result = child.StartsWith(parent, StringComparison.OrdinalIgnoreCase);
            }

            return result;
        }

        internal static void OpenPath(string path, bool showErrors, IWin32Window owner)
        {
            path = AppendTrailingSeparator(path);
            try
            {
                // The returned Process, which may be null, is disposed at once; only the launch
                // itself is wanted.
                Process.Start(path)?.Dispose();
            }
            catch (Exception ex)
            {
                if (showErrors)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(-1386163269), path, ex.Message);
                    MessageBox.Show(owner, message, ResourceStrings.GetString(-1386163250), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// The executable depends on Win32Wrapper.IsWow64(). Failures are reported only when showErrors
        /// is set.
        /// </summary>
        internal static void RevealInExplorer(string path, bool showErrors, IWin32Window owner)
        {
            path = AppendTrailingSeparator(path);
            try
            {
                // The separator-terminated path is formatted into the argument string, and the
                // returned Process is disposed immediately.
                Process.Start(Win32Wrapper.IsWow64() ? ResourceStrings.GetString(-1386163220) : ResourceStrings.GetString(-1386163202),
                    string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(-1386163447), path))?.Dispose();
            }
            catch (Exception ex)
            {
                if (showErrors)
                {
                    // Unlike OpenPath's message, this one formats only the exception text, not the
                    // path.
                    string message = string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(-1386163364), ex.Message);
                    MessageBox.Show(owner, message, ResourceStrings.GetString(-1386163250), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
    }
}
