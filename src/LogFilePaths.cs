/*
 * Builds "<user name>.sqlite" inside the app folder, creates its parent folder, and returns the
 * full path.
 */
using System.Globalization;
using System.IO;

internal static class LogFilePaths
{
    internal static string LogFilePath(AppHost paramObj)
    {
        var dbFileName = string.Format(CultureInfo.InvariantCulture, "{0}.sqlite", paramObj.GetUserName());
        var dbPath = Path.Combine(paramObj.GetAppFolder(), dbFileName);

        // フォルダは作っておく
        PathHelper.EnsureParentDirectory(dbPath);

        return dbPath;
    }
}
