using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using QuickJump;
using QuickJump.Properties;
using TechHit.Forms.About;
using Xunit;

public class LicenceTests
{
    private static void FirstRunDaysAgo(int days)
    {
        File.WriteAllText(AppHost.GetInstance().GetFilePath("License.dat", true), DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
    }

    [Fact]
    public void RegistrationIsRefusedInRedWithTheAdvancedButton()
    {
        string message = null;
        Color color = Color.Empty;
        bool advanced = false, open = false;
        Ui.When<CredentialsDialog>(dialog =>
        {
            Ui.Field<TextBox>(dialog, "nameTextBox").Text = "A User";
            Ui.Field<TextBox>(dialog, "keyTextBox").Text = "AAAA-BBBB-CCCC";
            Ui.Field<Button>(dialog, "okButton").PerformClick();
            var label = Ui.Field<Label>(dialog, "messageLabel");
            message = label.Text;
            color = label.ForeColor;
            advanced = Ui.Field<Button>(dialog, "advancedButton").Visible;
            open = dialog.Visible;
            dialog.Close();
        });
        new AuthService(null, true).apz();
        Assert.Equal("The licence key was not accepted.", message);
        Assert.Equal(Color.Red, color);
        Assert.True(advanced);
        Assert.True(open);
    }

    [Fact]
    public void TheAboutBoxShowsTheEvaluationDaysLeft()
    {
        AppSession session = Ui.Start();
        try
        {
            FirstRunDaysAgo(10);
            string text = null;
            Ui.When<AboutProductForm>(form => { text = form.Controls["aboutText"].Text; form.Close(); });
            session.ShowAboutBox(null);
            Assert.EndsWith("Unregistered: 20 evaluation days left.", text);
        }
        finally
        {
            session.Stop();
        }
    }

    [Fact]
    public void AfterTheTrialAChosenFolderAsksForAPurchaseWithoutTheTrialChoice()
    {
        string root = Ui.NewFolder("paid");
        AppSession session = Ui.Start(root);
        try
        {
            Ui.Index(session);
            FirstRunDaysAgo(40);
            Settings.Default.FolderOpenerName = OpenerCatalog.Instance.GetCustomOpener().Title();
            Settings.Default.FolderOpenerCustomValue = "true";
            bool buy = false, trial = true;
            Ui.When<FavoritesForm>(form =>
            {
                Ui.When<CredentialsDialog>(dialog =>
                {
                    buy = Ui.Field<RadioButton>(dialog, "buyRadioButton").Checked;
                    trial = Ui.Field<RadioButton>(dialog, "trialRadioButton").Enabled;
                    dialog.Close();
                });
                Ui.Field<TextBox>(form, "searchBox").Text = "paid";
                Ui.Key(form, Keys.Enter);
            });
            session.ShowMainForm();
            Assert.True(buy);
            Assert.False(trial);
        }
        finally
        {
            session.Stop();
        }
    }
}
