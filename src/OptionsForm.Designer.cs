using System;
using System.Windows.Forms;
using QuickJump.Properties;

partial class OptionsForm
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.btn_OK = new System.Windows.Forms.Button();
        this.btn_Cancel = new System.Windows.Forms.Button();
        this.m_group_FolderOpener = new System.Windows.Forms.GroupBox();
        this.buttonCommandMore = new System.Windows.Forms.Button();
        this.textBoxCommandLine = new System.Windows.Forms.TextBox();
        this.m_combo_FolderOpenerType = new System.Windows.Forms.ComboBox();
        this.m_group_General = new System.Windows.Forms.GroupBox();
        this.m_check_Option = new System.Windows.Forms.CheckBox();
        this.btn_OpenLogFolder = new System.Windows.Forms.Button();
        this.m_check_TroubleshootingLog = new System.Windows.Forms.CheckBox();
        this.m_check_RunOnStartup = new System.Windows.Forms.CheckBox();
        this.m_group_HotKey = new System.Windows.Forms.GroupBox();
        this.m_text_StartOnUserKey = new System.Windows.Forms.TextBox();
        this.m_label_Plus = new System.Windows.Forms.Label();
        this.m_check_StartOnUserRegistOnlyAlt = new System.Windows.Forms.CheckBox();
        this.m_check_StartOnUserRegistOnlyWin = new System.Windows.Forms.CheckBox();
        this.m_check_StartOnUserRegistOnlyCtrl = new System.Windows.Forms.CheckBox();
        this.m_check_StartOnUserRegistOnlyShift = new System.Windows.Forms.CheckBox();
        this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
        this.m_group_FolderOpener.SuspendLayout();
        this.m_group_General.SuspendLayout();
        this.m_group_HotKey.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
        this.SuspendLayout();
        // 
        // btn_OK
        // 
        this.btn_OK.Location = new System.Drawing.Point(148, 330);
        this.btn_OK.Name = "btn_OK";
        this.btn_OK.Size = new System.Drawing.Size(87, 27);
        this.btn_OK.TabIndex = 6;
        this.btn_OK.Text = "OK";
        this.btn_OK.UseVisualStyleBackColor = true;
        this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
        // 
        // btn_Cancel
        // 
        this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btn_Cancel.Location = new System.Drawing.Point(242, 330);
        this.btn_Cancel.Name = "btn_Cancel";
        this.btn_Cancel.Size = new System.Drawing.Size(87, 27);
        this.btn_Cancel.TabIndex = 7;
        this.btn_Cancel.Text = "Cancel";
        this.btn_Cancel.UseVisualStyleBackColor = true;
        // 
        // m_group_FolderOpener
        // 
        this.m_group_FolderOpener.Controls.Add(this.buttonCommandMore);
        this.m_group_FolderOpener.Controls.Add(this.textBoxCommandLine);
        this.m_group_FolderOpener.Controls.Add(this.m_combo_FolderOpenerType);
        this.m_group_FolderOpener.Location = new System.Drawing.Point(14, 219);
        this.m_group_FolderOpener.Name = "m_group_FolderOpener";
        this.m_group_FolderOpener.Size = new System.Drawing.Size(313, 95);
        this.m_group_FolderOpener.TabIndex = 9;
        this.m_group_FolderOpener.TabStop = false;
        this.m_group_FolderOpener.Text = "Folder opener";
        // 
        // buttonCommandMore
        // 
        this.buttonCommandMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonCommandMore.Location = new System.Drawing.Point(286, 55);
        this.buttonCommandMore.Name = "buttonCommandMore";
        this.buttonCommandMore.Size = new System.Drawing.Size(21, 23);
        this.buttonCommandMore.TabIndex = 13;
        this.buttonCommandMore.Text = "...";
        this.buttonCommandMore.UseVisualStyleBackColor = true;
        this.buttonCommandMore.Click += new System.EventHandler(this.buttonCommandMore_Clicl);
        // 
        // textBoxCommandLine
        // 
        this.textBoxCommandLine.CausesValidation = false;
        this.textBoxCommandLine.DataBindings.Add(new System.Windows.Forms.Binding("Text", Settings.Default, "FolderOpenerCustomValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.textBoxCommandLine.Location = new System.Drawing.Point(9, 55);
        this.textBoxCommandLine.Name = "textBoxCommandLine";
        this.textBoxCommandLine.Size = new System.Drawing.Size(271, 23);
        this.textBoxCommandLine.TabIndex = 1;
        this.textBoxCommandLine.Text = Settings.Default.FolderOpenerCustomValue;
        this.textBoxCommandLine.TextChanged += new System.EventHandler(this.textBoxCommandLine_TextChanged);
        // 
        // m_combo_FolderOpenerType
        // 
        this.m_combo_FolderOpenerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.m_combo_FolderOpenerType.FormattingEnabled = true;
        this.m_combo_FolderOpenerType.Location = new System.Drawing.Point(9, 23);
        this.m_combo_FolderOpenerType.Name = "m_combo_FolderOpenerType";
        this.m_combo_FolderOpenerType.Size = new System.Drawing.Size(271, 23);
        this.m_combo_FolderOpenerType.TabIndex = 0;
        this.m_combo_FolderOpenerType.SelectedIndexChanged += (sender, e) => UpdateCustomOpenerUI();
        // 
        // m_group_General
        // 
        this.m_group_General.Controls.Add(this.m_check_Option);
        this.m_group_General.Controls.Add(this.btn_OpenLogFolder);
        this.m_group_General.Controls.Add(this.m_check_TroubleshootingLog);
        this.m_group_General.Controls.Add(this.m_check_RunOnStartup);
        this.m_group_General.Location = new System.Drawing.Point(14, 85);
        this.m_group_General.Name = "m_group_General";
        this.m_group_General.Size = new System.Drawing.Size(313, 115);
        this.m_group_General.TabIndex = 5;
        this.m_group_General.TabStop = false;
        this.m_group_General.Text = "General";
        // 
        // m_check_Option
        // 
        this.m_check_Option.AutoSize = true;
        this.m_check_Option.DataBindings.Add(new System.Windows.Forms.Binding("Checked", Settings.Default, "GeneralOption", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.m_check_Option.Location = new System.Drawing.Point(9, 48);
        this.m_check_Option.Name = "m_check_Option";
        this.m_check_Option.Size = new System.Drawing.Size(218, 19);
        this.m_check_Option.TabIndex = 3;
        this.m_check_Option.Text = "Option";
        this.m_check_Option.UseVisualStyleBackColor = true;
        // 
        // btn_OpenLogFolder
        // 
        this.btn_OpenLogFolder.Location = new System.Drawing.Point(193, 69);
        this.btn_OpenLogFolder.Name = "btn_OpenLogFolder";
        this.btn_OpenLogFolder.Size = new System.Drawing.Size(87, 27);
        this.btn_OpenLogFolder.TabIndex = 2;
        this.btn_OpenLogFolder.Text = "Open log folder";
        this.btn_OpenLogFolder.UseVisualStyleBackColor = true;
        this.btn_OpenLogFolder.Click += (sender, e) => PathHelper.OpenPath(System.IO.Path.GetDirectoryName(LogConfig.GetLogFile()), true, this);
        // 
        // m_check_TroubleshootingLog
        // 
        this.m_check_TroubleshootingLog.AutoSize = true;
        this.m_check_TroubleshootingLog.Checked = Settings.Default.TroubleshootingLog;
        this.m_check_TroubleshootingLog.DataBindings.Add(new System.Windows.Forms.Binding("Checked", Settings.Default, "TroubleshootingLog", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.m_check_TroubleshootingLog.Location = new System.Drawing.Point(9, 74);
        this.m_check_TroubleshootingLog.Name = "m_check_TroubleshootingLog";
        this.m_check_TroubleshootingLog.Size = new System.Drawing.Size(169, 19);
        this.m_check_TroubleshootingLog.TabIndex = 1;
        this.m_check_TroubleshootingLog.Text = "Troubleshooting log";
        this.m_check_TroubleshootingLog.UseVisualStyleBackColor = true;
        // 
        // m_check_RunOnStartup
        // 
        this.m_check_RunOnStartup.AutoSize = true;
        this.m_check_RunOnStartup.Checked = Settings.Default.RunOnStartup;
        this.m_check_RunOnStartup.CheckState = System.Windows.Forms.CheckState.Checked;
        this.m_check_RunOnStartup.DataBindings.Add(new System.Windows.Forms.Binding("Checked", Settings.Default, "RunOnStartup", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.m_check_RunOnStartup.Location = new System.Drawing.Point(9, 22);
        this.m_check_RunOnStartup.Name = "m_check_RunOnStartup";
        this.m_check_RunOnStartup.Size = new System.Drawing.Size(243, 19);
        this.m_check_RunOnStartup.TabIndex = 0;
        this.m_check_RunOnStartup.Text = "Run on startup";
        this.m_check_RunOnStartup.UseVisualStyleBackColor = true;
        // 
        // m_group_HotKey
        // 
        this.m_group_HotKey.Controls.Add(this.m_text_StartOnUserKey);
        this.m_group_HotKey.Controls.Add(this.m_label_Plus);
        this.m_group_HotKey.Controls.Add(this.m_check_StartOnUserRegistOnlyAlt);
        this.m_group_HotKey.Controls.Add(this.m_check_StartOnUserRegistOnlyWin);
        this.m_group_HotKey.Controls.Add(this.m_check_StartOnUserRegistOnlyCtrl);
        this.m_group_HotKey.Controls.Add(this.m_check_StartOnUserRegistOnlyShift);
        this.m_group_HotKey.Location = new System.Drawing.Point(14, 14);
        this.m_group_HotKey.Name = "m_group_HotKey";
        this.m_group_HotKey.Size = new System.Drawing.Size(313, 54);
        this.m_group_HotKey.TabIndex = 4;
        this.m_group_HotKey.TabStop = false;
        this.m_group_HotKey.Text = "Hotkey";
        // 
        // m_text_StartOnUserKey
        // 
        this.m_text_StartOnUserKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        this.m_text_StartOnUserKey.DataBindings.Add(new System.Windows.Forms.Binding("Text", Settings.Default, "HotKeyQJKey", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.m_text_StartOnUserKey.Location = new System.Drawing.Point(220, 20);
        this.m_text_StartOnUserKey.MaxLength = 1;
        this.m_text_StartOnUserKey.Name = "m_text_StartOnUserKey";
        this.m_text_StartOnUserKey.Size = new System.Drawing.Size(17, 23);
        this.m_text_StartOnUserKey.TabIndex = 5;
        this.m_text_StartOnUserKey.Text = Settings.Default.HotKeyQJKey;
        this.m_text_StartOnUserKey.Validating += new System.ComponentModel.CancelEventHandler(this.UI_Closing);
        // 
        // m_label_Plus
        // 
        this.m_label_Plus.AutoSize = true;
        this.m_label_Plus.Location = new System.Drawing.Point(201, 23);
        this.m_label_Plus.Name = "m_label_Plus";
        this.m_label_Plus.Size = new System.Drawing.Size(15, 15);
        this.m_label_Plus.TabIndex = 4;
        this.m_label_Plus.Text = "+";
        // 
        // m_check_StartOnUserRegistOnlyAlt
        // 
        this.m_check_StartOnUserRegistOnlyAlt.AutoSize = true;
        this.m_check_StartOnUserRegistOnlyAlt.Checked = Settings.Default.HotKeyQJModAlt;
        this.m_check_StartOnUserRegistOnlyAlt.DataBindings.Add(new System.Windows.Forms.Binding("Checked", Settings.Default, "HotKeyQJModAlt", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.m_check_StartOnUserRegistOnlyAlt.Location = new System.Drawing.Point(9, 22);
        this.m_check_StartOnUserRegistOnlyAlt.Name = "m_check_StartOnUserRegistOnlyAlt";
        this.m_check_StartOnUserRegistOnlyAlt.Size = new System.Drawing.Size(41, 19);
        this.m_check_StartOnUserRegistOnlyAlt.TabIndex = 0;
        this.m_check_StartOnUserRegistOnlyAlt.Text = "Alt";
        this.m_check_StartOnUserRegistOnlyAlt.UseVisualStyleBackColor = true;
        // 
        // m_check_StartOnUserRegistOnlyWin
        // 
        this.m_check_StartOnUserRegistOnlyWin.AutoSize = true;
        this.m_check_StartOnUserRegistOnlyWin.Checked = Settings.Default.HotKeyQJModWin;
        this.m_check_StartOnUserRegistOnlyWin.DataBindings.Add(new System.Windows.Forms.Binding("Checked", Settings.Default, "HotKeyQJModWin", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.m_check_StartOnUserRegistOnlyWin.Location = new System.Drawing.Point(154, 22);
        this.m_check_StartOnUserRegistOnlyWin.Name = "m_check_StartOnUserRegistOnlyWin";
        this.m_check_StartOnUserRegistOnlyWin.Size = new System.Drawing.Size(47, 19);
        this.m_check_StartOnUserRegistOnlyWin.TabIndex = 3;
        this.m_check_StartOnUserRegistOnlyWin.Text = "Win";
        this.m_check_StartOnUserRegistOnlyWin.UseVisualStyleBackColor = true;
        // 
        // m_check_StartOnUserRegistOnlyCtrl
        // 
        this.m_check_StartOnUserRegistOnlyCtrl.AutoSize = true;
        this.m_check_StartOnUserRegistOnlyCtrl.Checked = Settings.Default.HotKeyQJModCtrl;
        this.m_check_StartOnUserRegistOnlyCtrl.CheckState = System.Windows.Forms.CheckState.Checked;
        this.m_check_StartOnUserRegistOnlyCtrl.DataBindings.Add(new System.Windows.Forms.Binding("Checked", Settings.Default, "HotKeyQJModCtrl", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.m_check_StartOnUserRegistOnlyCtrl.Location = new System.Drawing.Point(53, 22);
        this.m_check_StartOnUserRegistOnlyCtrl.Name = "m_check_StartOnUserRegistOnlyCtrl";
        this.m_check_StartOnUserRegistOnlyCtrl.Size = new System.Drawing.Size(45, 19);
        this.m_check_StartOnUserRegistOnlyCtrl.TabIndex = 1;
        this.m_check_StartOnUserRegistOnlyCtrl.Text = "Ctrl";
        this.m_check_StartOnUserRegistOnlyCtrl.UseVisualStyleBackColor = true;
        // 
        // m_check_StartOnUserRegistOnlyShift
        // 
        this.m_check_StartOnUserRegistOnlyShift.AutoSize = true;
        this.m_check_StartOnUserRegistOnlyShift.Checked = Settings.Default.HotKeyQJModShift;
        this.m_check_StartOnUserRegistOnlyShift.CheckState = System.Windows.Forms.CheckState.Checked;
        this.m_check_StartOnUserRegistOnlyShift.DataBindings.Add(new System.Windows.Forms.Binding("Checked", Settings.Default, "HotKeyQJModShift", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.m_check_StartOnUserRegistOnlyShift.Location = new System.Drawing.Point(101, 22);
        this.m_check_StartOnUserRegistOnlyShift.Name = "m_check_StartOnUserRegistOnlyShift";
        this.m_check_StartOnUserRegistOnlyShift.Size = new System.Drawing.Size(50, 19);
        this.m_check_StartOnUserRegistOnlyShift.TabIndex = 2;
        this.m_check_StartOnUserRegistOnlyShift.Text = "Shift";
        this.m_check_StartOnUserRegistOnlyShift.UseVisualStyleBackColor = true;
        // 
        // errorProvider1
        // 
        this.errorProvider1.ContainerControl = this;
        // 
        // OptionsForm
        // 
        this.AcceptButton = this.btn_OK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btn_Cancel;
        this.ClientSize = new System.Drawing.Size(341, 369);
        this.ControlBox = false;
        this.Controls.Add(this.m_group_FolderOpener);
        this.Controls.Add(this.btn_Cancel);
        this.Controls.Add(this.btn_OK);
        this.Controls.Add(this.m_group_General);
        this.Controls.Add(this.m_group_HotKey);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OptionsForm";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.Text = "Options";
        this.TopMost = true;
        this.Load += new System.EventHandler(this.UI_Load);
        this.m_group_FolderOpener.ResumeLayout(false);
        this.m_group_FolderOpener.PerformLayout();
        this.m_group_General.ResumeLayout(false);
        this.m_group_General.PerformLayout();
        this.m_group_HotKey.ResumeLayout(false);
        this.m_group_HotKey.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.CheckBox m_check_StartOnUserRegistOnlyAlt;
    private System.Windows.Forms.CheckBox m_check_StartOnUserRegistOnlyCtrl;
    private System.Windows.Forms.CheckBox m_check_StartOnUserRegistOnlyShift;
    private System.Windows.Forms.CheckBox m_check_StartOnUserRegistOnlyWin;
    private System.Windows.Forms.GroupBox m_group_HotKey;
    private System.Windows.Forms.Label m_label_Plus;
    private System.Windows.Forms.TextBox m_text_StartOnUserKey;
    private System.Windows.Forms.GroupBox m_group_General;
    private System.Windows.Forms.CheckBox m_check_RunOnStartup;
    private System.Windows.Forms.Button btn_OK;
    private System.Windows.Forms.Button btn_Cancel;
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private System.Windows.Forms.GroupBox m_group_FolderOpener;
    private System.Windows.Forms.ComboBox m_combo_FolderOpenerType;
    private System.Windows.Forms.TextBox textBoxCommandLine;
    private System.Windows.Forms.Button buttonCommandMore;
    private System.Windows.Forms.Button btn_OpenLogFolder;
    private System.Windows.Forms.CheckBox m_check_TroubleshootingLog;
    private System.Windows.Forms.CheckBox m_check_Option;
}
