// Stand-in for the about-box library that AppSession.cs imports (not available here): a plain
// form with the module's file name and version and the licence text.
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace TechHit.Forms.About
{
    public sealed class AboutProductInfo
    {
        public string ProductName { get; private set; }
        public string Version { get; private set; }

        public static AboutProductInfo FromModule(string fileName)
        {
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(fileName);
            return new AboutProductInfo { ProductName = info.ProductName, Version = info.FileVersion };
        }
    }

    public sealed class AboutProductForm : Form
    {
        public AboutProductForm(AboutProductInfo info, string licenseText, string fileName, bool showLicense)
        {
            Text = "About " + info.ProductName;
            ClientSize = new Size(420, 140);
            var label = new Label
            {
                Name = "aboutText",
                Dock = DockStyle.Fill,
                Padding = new Padding(12),
                Text = fileName + "\r\n" + "Version " + info.Version + (showLicense ? "\r\n\r\n" + licenseText : string.Empty)
            };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(label);
            Controls.Add(okButton);
            AcceptButton = okButton;
        }
    }
}
