namespace QuickJump
{
    /// <summary>
    /// The options dialog's texts, from the resource QuickJump.Strings that ImageResources reads.
    /// </summary>
    internal static class Strings
    {
        internal static string optDlgTitle
        {
            get { return ImageResources.ResourceManager().GetString("optDlgTitle", ImageResources.Culture()); }
        }

        internal static string moreCommandMessage
        {
            get { return ImageResources.ResourceManager().GetString("moreCommandMessage", ImageResources.Culture()); }
        }

        internal static string moreCommandMessageDesc
        {
            get { return ImageResources.ResourceManager().GetString("moreCommandMessageDesc", ImageResources.Culture()); }
        }

        internal static string optMsgErrTitle
        {
            get { return ImageResources.ResourceManager().GetString("optMsgErrTitle", ImageResources.Culture()); }
        }
    }
}
