using System.Globalization;

namespace QuickJump
{
    /// <summary>
    /// The id lookups return a token made from the id alone; the named members are plain values.
    /// </summary>
    internal static class ResourceStrings
    {
        internal const string LicenseOpDiag = "{0}: {1}";
        internal const string LicenseOpTimeDiag = "{0} took {1} ms: {2}";
        internal const string RvStartup = @"Software\Microsoft\Windows\CurrentVersion\Run";
        internal const string FailedToUpdateRun = "FailedToUpdateRun";
        internal const string RegistryAcc = "RegistryAccess";

        internal static string GetString(int id)
        {
            return "S" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
