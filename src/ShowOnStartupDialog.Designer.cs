using System;
using System.Drawing;
using System.Windows.Forms;

sealed class ShowOnStartupDialog : BaseForm {
	private AppSession Application;
	private System.ComponentModel.IContainer components = null;
	private PictureBox pictureBox1;
	private Label lblProgramInfo;
	private Button bntOK;
	private Label label1;
	private Button btnOpenAppData;
	private CheckBox chkDismissUpdate;
	private StatusStrip statusStrip1;
	private ToolStripStatusLabel lbl_NotifyUpLink;
	private Panel pnlUseince;
	private Label lblUsince;
	private TableLayoutPanel tlpTitleVersion;
	private Label lblAppTitle;
	private Label lblAppVersion;
	private TableLayoutPanel tlpCopyright;
	private Label lblCopyright1;
	private Label lblCopyright2;

	internal ShowOnStartupDialog(AppSession application) {
		Application = application;
		InitializeComponent();
		Icon = ImageResources.LoadIcon();
		CenterToScreen();
		ActiveControl = btnOpenAppData;
	}

	internal Boolean ShouldShowAgain()
	{
		return !chkDismissUpdate.Checked;
	}

	void aboutBox_Load(Object sender, EventArgs e)
	{
		Icon ico = new Icon(ImageResources.LoadIcon(), GetHelper().ScaleX(64), GetHelper().ScaleY(64));
		try
		{
			pictureBox1.Image = ico.ToBitmap();
		}
		finally
		{
			ico.Dispose();
		}
	}

	void btnOpenAppData_Click(Object sender, EventArgs e)
	{
		Application.ShowFolderLocations(this);
	}

	void lbl_UpLink_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
	{
		SystemHelper.OpenTarget(ResourceStrings.GetString(-1386157709)+SystemHelper.GetAppVersion());
	}

	void lbl_NotifyUpLink_Click(Object sender, EventArgs e)
	{
		SystemHelper.OpenTarget(ResourceStrings.GetString(-1386157709)+SystemHelper.GetAppVersion());
	}

	protected override void Dispose(Boolean disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	void InitializeComponent() {
		this.btnOpenAppData = new System.Windows.Forms.Button();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.statusStrip1 = new System.Windows.Forms.StatusStrip();
		this.lbl_NotifyUpLink = new System.Windows.Forms.ToolStripStatusLabel();
		this.chkDismissUpdate = new System.Windows.Forms.CheckBox();
		this.label1 = new System.Windows.Forms.Label();
		this.bntOK = new System.Windows.Forms.Button();
		this.lblProgramInfo = new System.Windows.Forms.Label();
		this.pnlUseince = new System.Windows.Forms.Panel();
		this.lblUsince = new System.Windows.Forms.Label();
		this.tlpTitleVersion = new System.Windows.Forms.TableLayoutPanel();
		this.lblAppTitle = new System.Windows.Forms.Label();
		this.lblAppVersion = new System.Windows.Forms.Label();
		this.tlpCopyright = new System.Windows.Forms.TableLayoutPanel();
		this.lblCopyright1 = new System.Windows.Forms.Label();
		this.lblCopyright2 = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		this.statusStrip1.SuspendLayout();
		this.pnlUseince.SuspendLayout();
		this.tlpTitleVersion.SuspendLayout();
		this.tlpCopyright.SuspendLayout();
		this.SuspendLayout();
		// 
		// btnOpenAppData
		// 
		this.btnOpenAppData.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnOpenAppData.Location = new System.Drawing.Point(447, 271);
		this.btnOpenAppData.Name = ResourceStrings.GetString(-1386157388);
		this.btnOpenAppData.Size = new System.Drawing.Size(97, 27);
		this.btnOpenAppData.TabIndex = 25;
		this.btnOpenAppData.Text = ResourceStrings.GetString(-1386157402);
		this.btnOpenAppData.UseVisualStyleBackColor = true;
		// 
		// pictureBox1
		// 
		this.pictureBox1.Location = new System.Drawing.Point(12, 12);
		this.pictureBox1.Name = ResourceStrings.GetString(-1386167715);
		this.pictureBox1.Size = new System.Drawing.Size(75, 74);
		this.pictureBox1.TabIndex = 17;
		this.pictureBox1.TabStop = false;
		// 
		// statusStrip1
		// 
		this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
															this.lbl_NotifyUpLink});
		this.statusStrip1.Location = new System.Drawing.Point(0, 301);
		this.statusStrip1.Name = ResourceStrings.GetString(-1386153098);
		this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
		this.statusStrip1.Size = new System.Drawing.Size(556, 22);
		this.statusStrip1.TabIndex = 29;
		this.statusStrip1.Text = ResourceStrings.GetString(-1386153098);
		// 
		// lbl_NotifyUpLink
		// 
		this.lbl_NotifyUpLink.Font = new System.Drawing.Font(ResourceStrings.GetString(-1386164841), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl_NotifyUpLink.IsLink = true;
		this.lbl_NotifyUpLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
		this.lbl_NotifyUpLink.Name = ResourceStrings.GetString(-1386157355);
		this.lbl_NotifyUpLink.Size = new System.Drawing.Size(539, 17);
		this.lbl_NotifyUpLink.Spring = true;
		this.lbl_NotifyUpLink.Text = ResourceStrings.GetString(-1386157367);
		this.lbl_NotifyUpLink.Click += new System.EventHandler(this.lbl_NotifyUpLink_Click);
		// 
		// chkDismissUpdate
		// 
		this.chkDismissUpdate.AutoSize = true;
		this.chkDismissUpdate.Location = new System.Drawing.Point(12, 279);
		this.chkDismissUpdate.Name = ResourceStrings.GetString(-1386157566);
		this.chkDismissUpdate.Size = new System.Drawing.Size(184, 19);
		this.chkDismissUpdate.TabIndex = 26;
		this.chkDismissUpdate.Text = ResourceStrings.GetString(-1386157506);
		this.chkDismissUpdate.UseVisualStyleBackColor = true;
		// 
		// label1
		// 
		this.label1.Font = new System.Drawing.Font(ResourceStrings.GetString(-1386164841), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label1.Location = new System.Drawing.Point(12, 213);
		this.label1.Name = ResourceStrings.GetString(-1386157499);
		this.label1.Size = new System.Drawing.Size(531, 20);
		this.label1.TabIndex = 23;
		this.label1.Text = ResourceStrings.GetString(-1386157496);
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// bntOK
		// 
		this.bntOK.Font = new System.Drawing.Font(ResourceStrings.GetString(-1386164841), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.bntOK.Location = new System.Drawing.Point(63, 124);
		this.bntOK.Name = ResourceStrings.GetString(-1386157134);
		this.bntOK.Size = new System.Drawing.Size(440, 27);
		this.bntOK.TabIndex = 22;
		this.bntOK.Text = ResourceStrings.GetString(-1386157098);
		this.bntOK.UseVisualStyleBackColor = true;
		this.bntOK.Click += new System.EventHandler(this.btnOpenAppData_Click);
		// 
		// lblProgramInfo
		// 
		this.lblProgramInfo.Font = new System.Drawing.Font(ResourceStrings.GetString(-1386164841), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblProgramInfo.Location = new System.Drawing.Point(12, 14);
		this.lblProgramInfo.Name = ResourceStrings.GetString(-1386162536);
		this.lblProgramInfo.Size = new System.Drawing.Size(528, 28);
		this.lblProgramInfo.TabIndex = 16;
		this.lblProgramInfo.Text = ResourceStrings.GetString(-1386157281);
		this.lblProgramInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// pnlUseince
		// 
		this.pnlUseince.Controls.Add(this.lblUsince);
		this.pnlUseince.Location = new System.Drawing.Point(12, 96);
		this.pnlUseince.Name = ResourceStrings.GetString(-1386163988);
		this.pnlUseince.Size = new System.Drawing.Size(532, 20);
		this.pnlUseince.TabIndex = 30;
		// 
		// lblUsince
		// 
		this.lblUsince.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lblUsince.Location = new System.Drawing.Point(0, 0);
		this.lblUsince.Name = ResourceStrings.GetString(-1386163723);
		this.lblUsince.Size = new System.Drawing.Size(532, 20);
		this.lblUsince.TabIndex = 0;
		this.lblUsince.Text = ResourceStrings.GetString(-1386157261);
		this.lblUsince.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// tlpTitleVersion
		// 
		this.tlpTitleVersion.ColumnCount = 1;
		this.tlpTitleVersion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tlpTitleVersion.Controls.Add(this.lblAppTitle, 0, 0);
		this.tlpTitleVersion.Controls.Add(this.lblAppVersion, 0, 1);
		this.tlpTitleVersion.Location = new System.Drawing.Point(12, 50);
		this.tlpTitleVersion.Name = ResourceStrings.GetString(-1386160297);
		this.tlpTitleVersion.RowCount = 2;
		this.tlpTitleVersion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.tlpTitleVersion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.tlpTitleVersion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tlpTitleVersion.Size = new System.Drawing.Size(532, 30);
		this.tlpTitleVersion.TabIndex = 31;
		// 
		// lblAppTitle
		// 
		this.lblAppTitle.AutoSize = true;
		this.lblAppTitle.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lblAppTitle.Location = new System.Drawing.Point(3, 0);
		this.lblAppTitle.Name = ResourceStrings.GetString(-1386162515);
		this.lblAppTitle.Size = new System.Drawing.Size(526, 15);
		this.lblAppTitle.TabIndex = 0;
		this.lblAppTitle.Text = ResourceStrings.GetString(-1386157185);
		this.lblAppTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// lblAppVersion
		// 
		this.lblAppVersion.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lblAppVersion.Location = new System.Drawing.Point(3, 15);
		this.lblAppVersion.Name = ResourceStrings.GetString(-1386163885);
		this.lblAppVersion.Size = new System.Drawing.Size(526, 15);
		this.lblAppVersion.TabIndex = 1;
		this.lblAppVersion.Text = ResourceStrings.GetString(-1386179408);
		this.lblAppVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// tlpCopyright
		// 
		this.tlpCopyright.ColumnCount = 1;
		this.tlpCopyright.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tlpCopyright.Controls.Add(this.lblCopyright1, 0, 0);
		this.tlpCopyright.Controls.Add(this.lblCopyright2, 0, 1);
		this.tlpCopyright.Location = new System.Drawing.Point(18, 160);
		this.tlpCopyright.Name = ResourceStrings.GetString(-1386179384);
		this.tlpCopyright.RowCount = 2;
		this.tlpCopyright.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.tlpCopyright.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.tlpCopyright.Size = new System.Drawing.Size(526, 30);
		this.tlpCopyright.TabIndex = 32;
		// 
		// lblCopyright1
		// 
		this.lblCopyright1.AutoSize = true;
		this.lblCopyright1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lblCopyright1.Location = new System.Drawing.Point(3, 0);
		this.lblCopyright1.Name = ResourceStrings.GetString(-1386163527);
		this.lblCopyright1.Size = new System.Drawing.Size(520, 15);
		this.lblCopyright1.TabIndex = 0;
		this.lblCopyright1.Text = ResourceStrings.GetString(-1386179360);
		this.lblCopyright1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// lblCopyright2
		// 
		this.lblCopyright2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lblCopyright2.Location = new System.Drawing.Point(3, 15);
		this.lblCopyright2.Name = ResourceStrings.GetString(-1386179509);
		this.lblCopyright2.Size = new System.Drawing.Size(520, 15);
		this.lblCopyright2.TabIndex = 1;
		this.lblCopyright2.Text = ResourceStrings.GetString(-1386179458);
		this.lblCopyright2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// ShowOnStartupDialog
		// 
		this.AcceptButton = this.btnOpenAppData;
		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.btnOpenAppData;
		this.ClientSize = new System.Drawing.Size(556, 323);
		this.Controls.Add(this.tlpCopyright);
		this.Controls.Add(this.pictureBox1);
		this.Controls.Add(this.tlpTitleVersion);
		this.Controls.Add(this.pnlUseince);
		this.Controls.Add(this.statusStrip1);
		this.Controls.Add(this.chkDismissUpdate);
		this.Controls.Add(this.btnOpenAppData);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.bntOK);
		this.Controls.Add(this.lblProgramInfo);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(-1386179109);
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = ResourceStrings.GetString(-1386179083);
		this.Load += new System.EventHandler(this.aboutBox_Load);
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		this.statusStrip1.ResumeLayout(false);
		this.statusStrip1.PerformLayout();
		this.pnlUseince.ResumeLayout(false);
		this.tlpTitleVersion.ResumeLayout(false);
		this.tlpTitleVersion.PerformLayout();
		this.tlpCopyright.ResumeLayout(false);
		this.tlpCopyright.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
