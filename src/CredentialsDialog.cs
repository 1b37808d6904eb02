/*
 * Shows a licence dialog where the user keeps the trial, opens the purchase page, or registers a
 * name and key through AuthService. The Load handler wired in InitializeComponent fills in the
 * version, trial status and owner name, and preselects an option from the mode. OkButton_Click
 * runs registration on the UI thread. On failure it may offer a matching server's address, or it
 * shows the error and the advanced button. On success it asks whether to open the welcome page.
 * IsConfirmed reports whether the OK path completed a registration or opened a purchase or server
 * page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Forms;

internal sealed class CredentialsDialog : BaseForm
{
    /// <summary>
    /// Set only through SetConfirmed, on successful registration, on opening a server address, or
    /// on opening the purchase page; trial, cancel and error paths leave it false.
    /// </summary>
    private bool confirmed;
    private readonly AuthService authService;
    private readonly AuthMode mode;
    /// <summary>
    /// Becomes true once Register succeeds, so a later OK click skips Register and goes straight to
    /// the welcome prompt.
    /// </summary>
    private bool authenticated;
    private IContainer components;
    private Label titleLabel;
    private Label licenseLabel;
    private RadioButton trialRadioButton;
    private RadioButton buyRadioButton;
    private RadioButton registerRadioButton;
    private Label statusLabel;
    private Label warningLabel;
    private TextBox nameTextBox;
    private TextBox keyTextBox;
    private Label nameLabel;
    private Label keyLabel;
    private Button okButton;
    private Button cancelButton;
    private Label messageLabel;
    private PictureBox iconPictureBox;
    private Label infoLabel;
    private Panel messagePanel;
    private Label detailLabel;
    private Button advancedButton;

    /// <summary>
    /// mode is read only by the Load handler, which uses it to preselect a radio button.
    /// </summary>
    internal CredentialsDialog(AuthService service, AuthMode authMode)
    {
        authService = service;
        mode = authMode;

        InitializeComponent();

        this.Icon = ImageResources.LoadIcon();
        CenterToScreen();
    }

    internal bool IsConfirmed()
    {
        return confirmed;
    }

    private void SetConfirmed(
        bool value)
    {
        confirmed = value;
    }

    /// <summary>
    /// The key and name boxes are editable only while register is checked. Cancel is visible for
    /// buy or register. Focus falls to the key box when Load has hidden the name box.
    /// </summary>
    private void RadioButton_CheckedChanged(
        object sender,
        EventArgs e)
    {
        this.nameTextBox.Enabled = this.registerRadioButton.Checked;
        keyTextBox.Enabled = this.registerRadioButton.Checked;
        this.cancelButton.Visible = buyRadioButton.Checked || this.registerRadioButton.Checked;
        if (registerRadioButton.Checked)
        {
            this.ActiveControl = nameTextBox.Visible
                ? nameTextBox
                : (Control)keyTextBox;
        }
    }

    private void OkButton_Click(
        object sender,
        EventArgs e)
    {
        if (this.registerRadioButton.Checked)
        {
            if (false == authenticated)
            {
                this.messageLabel.ForeColor = Color.Black;
                this.messageLabel.Text = ResourceStrings.GetString(-1386167903);
                this.UseWaitCursor = true;
                okButton.Enabled = false;
                cancelButton.Enabled = false;
                // Lets the message text and disabled buttons paint before Register blocks the UI
                // thread.
                Application.DoEvents();

                bool succeeded;
                string error;
                succeeded = authService.Register(this.nameTextBox.Text.Trim(), keyTextBox.Text.Trim(), out error);
                if (false == succeeded)
                {
                    // A failed attempt holds the UI thread 750 ms longer before the controls are
                    // re-enabled.
                    Thread.Sleep(750);
                }

                this.messageLabel.Text = string.Empty;
                this.UseWaitCursor = false;
                okButton.Enabled = true;
                cancelButton.Enabled = true;

                authenticated = succeeded;

                // Only after a failed registration: if a server is found for the key and the user
                // answers Yes, its address is opened and the dialog closes as confirmed.
                if (false == authenticated)
                {
                    var server = AuthService.FindServer(keyTextBox.Text.Trim());
                    if (null != server)
                    {
                        var question = ResourceStrings.GetString(-1386167843) + server.Name;
                        if (DialogResult.Yes == MessageBox.Show(this, question, ResourceStrings.GetString(-1386163250), MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Hand))
                        {
                            SystemHelper.OpenTarget(server.Address);
                            Close();
                            SetConfirmed(true);
                            return;
                        }
                    }
                }

                // Non-empty error text is shown even when Register succeeded. The dialog stays
                // open, and cancel remains visible only on failure.
                if (false == string.IsNullOrEmpty(error))
                {
                    advancedButton.Show();
                    this.messageLabel.ForeColor = Color.Red;
                    this.messageLabel.Text = error;
                    cancelButton.Visible = !succeeded;
                    return;
                }

                // A failure without error text leaves the dialog open with no message.
                if (false == succeeded)
                {
                    return;
                }

                ConfirmAndOpen();
                SetConfirmed(true);
            }
            else
            {
                ConfirmAndOpen();
                SetConfirmed(true);
            }
        }
        else
        {
            // With trial checked, neither branch runs and the dialog just closes unconfirmed.
            if (buyRadioButton.Checked)
            {
                SystemHelper.OpenTarget(AuthService.GetPurchaseUrl(authService.IsExpired()));
                SetConfirmed(true);
            }
        }

        Close();
    }

    /// <summary>
    /// The welcome page opens only on OK, but callers mark the dialog confirmed either way.
    /// </summary>
    private void ConfirmAndOpen()
    {
        if (MessageBox.Show(this, ResourceStrings.GetString(-1386168046), ResourceStrings.GetString(-1386167788),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
        {
            SystemHelper.OpenTarget(AuthService.GetWelcomeUrl());
        }
    }

    /// <summary>
    /// The advanced button is hidden on Load and shown only after an error message.
    /// </summary>
    private void AdvancedButton_Click(
        object sender,
        EventArgs e)
    {
        SystemHelper.OpenTarget(ResourceStrings.GetString(-1386167801));
    }

    protected override void Dispose(
        bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The name and key boxes start disabled and cancel starts hidden. In Load, an expired
    /// unregistered licence disables the trial option and shows the warning. Otherwise the designer
    /// status text is used as a format string with the days left. Setting Checked there fires
    /// RadioButton_CheckedChanged. Without RequiresName, the key row moves up into the name row.
    /// </summary>
    private void InitializeComponent()
    {
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.iconPictureBox = new PictureBox();
        this.messageLabel = new Label();
        this.keyLabel = new Label();
        this.nameLabel = new Label();
        this.keyTextBox = new TextBox();
        this.nameTextBox = new TextBox();
        this.warningLabel = new Label();
        this.statusLabel = new Label();
        this.registerRadioButton = new RadioButton();
        this.buyRadioButton = new RadioButton();
        this.trialRadioButton = new RadioButton();
        this.licenseLabel = new Label();
        this.titleLabel = new Label();
        this.infoLabel = new Label();
        this.messagePanel = new Panel();
        this.detailLabel = new Label();
        this.advancedButton = new Button();
        ((ISupportInitialize)(this.iconPictureBox)).BeginInit();
        this.messagePanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // okButton
        // 
        this.okButton.Location = new Point(408, 351);
        this.okButton.Name = ResourceStrings.GetString(-1386163459);
        this.okButton.Size = new Size(87, 27);
        this.okButton.TabIndex = 12;
        this.okButton.Text = ResourceStrings.GetString(-1386167767);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(this.OkButton_Click);
        // 
        // cancelButton
        // 
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(315, 351);
        this.cancelButton.Name = ResourceStrings.GetString(-1386162609);
        this.cancelButton.Size = new Size(87, 27);
        this.cancelButton.TabIndex = 13;
        this.cancelButton.Text = ResourceStrings.GetString(-1386162568);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Visible = false;
        // 
        // iconPictureBox
        // 
        this.iconPictureBox.Location = new Point(14, 14);
        this.iconPictureBox.Name = ResourceStrings.GetString(-1386167715);
        this.iconPictureBox.Size = new Size(75, 74);
        this.iconPictureBox.TabIndex = 15;
        this.iconPictureBox.TabStop = false;
        // 
        // messageLabel
        // 
        this.messageLabel.Dock = DockStyle.Fill;
        this.messageLabel.ForeColor = Color.Red;
        this.messageLabel.Location = new Point(0, 0);
        this.messageLabel.Name = ResourceStrings.GetString(-1386167729);
        this.messageLabel.Size = new Size(481, 94);
        this.messageLabel.TabIndex = 14;
        // 
        // keyLabel
        // 
        this.keyLabel.AutoSize = true;
        this.keyLabel.Location = new Point(153, 234);
        this.keyLabel.Name = ResourceStrings.GetString(-1386163885);
        this.keyLabel.Size = new Size(29, 15);
        this.keyLabel.TabIndex = 11;
        this.keyLabel.Text = ResourceStrings.GetString(-1386167705);
        // 
        // nameLabel
        // 
        this.nameLabel.AutoSize = true;
        this.nameLabel.Location = new Point(153, 206);
        this.nameLabel.Name = ResourceStrings.GetString(-1386163723);
        this.nameLabel.Size = new Size(42, 15);
        this.nameLabel.TabIndex = 10;
        this.nameLabel.Text = ResourceStrings.GetString(-1386167704);
        // 
        // keyTextBox
        // 
        this.keyTextBox.Enabled = false;
        this.keyTextBox.Location = new Point(198, 229);
        this.keyTextBox.Name = ResourceStrings.GetString(-1386167396);
        this.keyTextBox.Size = new Size(297, 23);
        this.keyTextBox.TabIndex = 9;
        // 
        // nameTextBox
        // 
        this.nameTextBox.Enabled = false;
        this.nameTextBox.Location = new Point(198, 202);
        this.nameTextBox.Name = ResourceStrings.GetString(-1386167416);
        this.nameTextBox.Size = new Size(297, 23);
        this.nameTextBox.TabIndex = 8;
        // 
        // warningLabel
        // 
        this.warningLabel.AutoSize = true;
        this.warningLabel.Font = new Font(ResourceStrings.GetString(-1386167385), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.warningLabel.Location = new Point(127, 120);
        this.warningLabel.Name = ResourceStrings.GetString(-1386167329);
        this.warningLabel.Size = new Size(334, 15);
        this.warningLabel.TabIndex = 7;
        this.warningLabel.Text = ResourceStrings.GetString(-1386167352);
        this.warningLabel.Visible = false;
        // 
        // statusLabel
        // 
        this.statusLabel.AutoSize = true;
        this.statusLabel.Font = new Font(ResourceStrings.GetString(-1386167385), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.statusLabel.Location = new Point(127, 104);
        this.statusLabel.Name = ResourceStrings.GetString(-1386167542);
        this.statusLabel.Size = new Size(258, 15);
        this.statusLabel.TabIndex = 6;
        this.statusLabel.Text = ResourceStrings.GetString(-1386167518);
        // 
        // registerRadioButton
        // 
        this.registerRadioButton.AutoSize = true;
        this.registerRadioButton.Location = new Point(131, 180);
        this.registerRadioButton.Name = ResourceStrings.GetString(-1386167430);
        this.registerRadioButton.Size = new Size(203, 19);
        this.registerRadioButton.TabIndex = 5;
        this.registerRadioButton.TabStop = true;
        this.registerRadioButton.Text = ResourceStrings.GetString(-1386165096);
        this.registerRadioButton.UseVisualStyleBackColor = true;
        this.registerRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
        // 
        // buyRadioButton
        // 
        this.buyRadioButton.AutoSize = true;
        this.buyRadioButton.Location = new Point(131, 159);
        this.buyRadioButton.Name = ResourceStrings.GetString(-1386165086);
        this.buyRadioButton.Size = new Size(343, 19);
        this.buyRadioButton.TabIndex = 4;
        this.buyRadioButton.TabStop = true;
        this.buyRadioButton.Text = ResourceStrings.GetString(-1386165052);
        this.buyRadioButton.UseVisualStyleBackColor = true;
        this.buyRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
        // 
        // trialRadioButton
        // 
        this.trialRadioButton.AutoSize = true;
        this.trialRadioButton.Location = new Point(131, 138);
        this.trialRadioButton.Name = ResourceStrings.GetString(-1386165242);
        this.trialRadioButton.Size = new Size(132, 19);
        this.trialRadioButton.TabIndex = 3;
        this.trialRadioButton.TabStop = true;
        this.trialRadioButton.Text = ResourceStrings.GetString(-1386165192);
        this.trialRadioButton.UseVisualStyleBackColor = true;
        this.trialRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
        // 
        // licenseLabel
        // 
        this.licenseLabel.AutoSize = true;
        this.licenseLabel.Location = new Point(127, 88);
        this.licenseLabel.Name = ResourceStrings.GetString(-1386165155);
        this.licenseLabel.Size = new Size(183, 15);
        this.licenseLabel.TabIndex = 2;
        this.licenseLabel.Text = ResourceStrings.GetString(-1386165175);
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(ResourceStrings.GetString(-1386164841), 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.titleLabel.Location = new Point(127, 14);
        this.titleLabel.Name = ResourceStrings.GetString(-1386162536);
        this.titleLabel.Size = new Size(309, 25);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = ResourceStrings.GetString(-1386164860);
        // 
        // infoLabel
        // 
        this.infoLabel.AutoSize = true;
        this.infoLabel.Location = new Point(127, 49);
        this.infoLabel.Name = ResourceStrings.GetString(-1386162515);
        this.infoLabel.Size = new Size(251, 15);
        this.infoLabel.TabIndex = 16;
        this.infoLabel.Text = ResourceStrings.GetString(-1386164830);
        // 
        // messagePanel
        // 
        this.messagePanel.Controls.Add(this.messageLabel);
        this.messagePanel.Location = new Point(14, 251);
        this.messagePanel.Name = ResourceStrings.GetString(-1386163988);
        this.messagePanel.Size = new Size(481, 94);
        this.messagePanel.TabIndex = 18;
        // 
        // detailLabel
        // 
        this.detailLabel.AutoSize = true;
        this.detailLabel.Location = new Point(127, 63);
        this.detailLabel.Name = ResourceStrings.GetString(-1386163527);
        this.detailLabel.Size = new Size(185, 15);
        this.detailLabel.TabIndex = 17;
        this.detailLabel.Text = ResourceStrings.GetString(-1386164739);
        // 
        // advancedButton
        // 
        this.advancedButton.Location = new Point(130, 351);
        this.advancedButton.Name = ResourceStrings.GetString(-1386164985);
        this.advancedButton.Size = new Size(87, 27);
        this.advancedButton.TabIndex = 19;
        this.advancedButton.Text = ResourceStrings.GetString(-1386164941);
        this.advancedButton.UseVisualStyleBackColor = true;
        this.advancedButton.Click += new EventHandler(this.AdvancedButton_Click);
        // 
        // CredentialsDialog
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(7F, 15F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(507, 390);
        this.Controls.Add(this.advancedButton);
        this.Controls.Add(this.messagePanel);
        this.Controls.Add(this.detailLabel);
        this.Controls.Add(this.infoLabel);
        this.Controls.Add(this.iconPictureBox);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.keyLabel);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.keyTextBox);
        this.Controls.Add(this.nameTextBox);
        this.Controls.Add(this.warningLabel);
        this.Controls.Add(this.statusLabel);
        this.Controls.Add(this.registerRadioButton);
        this.Controls.Add(this.buyRadioButton);
        this.Controls.Add(this.trialRadioButton);
        this.Controls.Add(this.licenseLabel);
        this.Controls.Add(this.titleLabel);
        this.Name = ResourceStrings.GetString(-1386164947);
        this.Text = ResourceStrings.GetString(-1386164904);
        this.TopMost = true;
        this.Load += (sender, e) =>
        {
            // 设置版本号
            this.Text = string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(-1386160688),
                this.Text, SystemHelper.GetAppVersion());

            string licenseFormat;
            string statusFormat;

            if (false == authService.IsRegistered())
            {
                if (authService.IsExpired())
                {
                    statusLabel.Text = ResourceStrings.GetString(-1386167905);
                    warningLabel.Show();
                    trialRadioButton.Enabled = false;
                }
                else
                {
                    statusFormat = this.statusLabel.Text;
                    this.statusLabel.Text = string.Format(CultureInfo.InvariantCulture, statusFormat,
                        authService.GetDaysLeft());
                }
            }

            licenseFormat = this.licenseLabel.Text;
            this.licenseLabel.Text = string.Format(CultureInfo.InvariantCulture, licenseFormat, authService.GetOwnerName());

            using (var icon = new Icon(ImageResources.LoadIcon(),
                GetHelper().ScaleX(64), GetHelper().ScaleY(64)))
            {
                this.iconPictureBox.Image = icon.ToBitmap();
            }

            switch (mode)
            {
                case AuthMode.Purchase:
                    this.buyRadioButton.Checked = true;
                    break;
                case AuthMode.Register:
                    this.registerRadioButton.Checked = true;
                    break;
                case AuthMode.Default:
                    break;
            }

            if (false == authService.RequiresName())
            {
                this.nameTextBox.Hide();
                this.nameLabel.Hide();
                this.keyTextBox.Location = this.nameTextBox.Location;
                this.keyLabel.Location = this.nameLabel.Location;
            }

            advancedButton.Hide();
        };
        ((ISupportInitialize)(this.iconPictureBox)).EndInit();
        this.messagePanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
