namespace QuickJump.Properties
{
    internal static class Resources
    {
        internal const string BindErrorMessageFormat = "The hotkey {0} could not be registered; another program may be using it. Choose another hotkey in the options of {1}.";
        internal const string OpenReferencedFolderErrorMessageFormat = "The folder could not be opened: {0}";
        internal const string HomePageUrl = "https://example.com/";
        internal const string SupportPageUrl = "https://example.com/support";
    }
}
