using System;
using System.Windows.Forms;

namespace QuickJump
{
    /// <summary>
    /// Export and import of the settings as an XML file chosen by the user.
    /// </summary>
    internal static class SettingsDialogs
    {
        private const string Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";

        internal static void Export(IWin32Window owner, Func<Preferences> load)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = Filter, DefaultExt = "xml" })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return;
                Run(owner, () => SettingsXml.Save(dialog.FileName, load()));
            }
        }

        internal static void Import(IWin32Window owner, Action<Preferences> apply)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = Filter })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return;
                Run(owner, () => apply(SettingsXml.Load(dialog.FileName)));
            }
        }

        private static void Run(IWin32Window owner, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                LogConfig.LogError("SettingsDialogs", "FailedToTransferSettings", ex);
                MessageBox.Show(owner, ex.Message, AppHost.GetInstance().GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
