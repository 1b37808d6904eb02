/*
 * Keeps a hidden form that owns the tray icon and its menu. A left click starts a timer set to the
 * system double-click time. If no double-click arrives first, the tick shows the menu to the left
 * of the cursor. A double-click stops the timer and shows the main form. Menu items delegate to
 * AppSession. Exit first closes any modal dialogs, then hides the icon and ends the message loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;

internal sealed class TrayIconForm : Form
{
    private AppSession session;
    /// <summary>
    /// Screen cursor position captured at click time, because the menu is shown later on the timer
    /// tick.
    /// </summary>
    private Point clickPosition;
    /// <summary>
    /// Set at construction, so the click handler's 2000 ms guard also ignores clicks right after
    /// startup.
    /// </summary>
    private DateTime lastDoubleClick;
    private readonly ILog log = LogManager.GetLogger(ResourceStrings.GetString(-1386164891));
    private IContainer components;
    private Button exitButton;
    private NotifyIcon notifyIcon;
    private Label hintLabel;
    private Button settingsButton;
    private Button openButton;
    private ContextMenuStrip trayMenu;
    private ToolStripMenuItem settingsMenuItem;
    private ToolStripMenuItem showMenuItem;
    private ToolStripMenuItem exitMenuItem;
    private ToolStripMenuItem toolsMenuItem;
    private ToolStripMenuItem openMenuItem;
    private Timer clickTimer;

    internal TrayIconForm(AppSession appSession)
    {
        session = appSession;
        InitializeComponent();
        notifyIcon.Icon = ImageResources.LoadIcon();

        // A single click opens the menu only if no double-click follows within this interval.
        clickTimer.Interval = SystemInformation.DoubleClickTime;
        lastDoubleClick = DateTime.Now;
    }

    /// <summary>
    /// Every call ends hidden; a true request shows the form once before hiding it again.
    /// </summary>
    protected override void SetVisibleCore(bool value)
    {
        if (value)
        {
            base.SetVisibleCore(true);
        }

        base.SetVisibleCore(false);
    }

    /// <summary>
    /// Places the form one pixel below the first screen's bottom, e.g. y 1081 on a 1080-pixel
    /// screen.
    /// </summary>
    private void TrayIconForm_Load(
        object sender,
        EventArgs e)
    {
        var bounds = Screen.AllScreens[0].Bounds;

        var location = new Point(0, bounds.Bottom + 1);
        this.Location = location;
    }

    private void SettingsButton_Click(
        object sender,
        EventArgs e)
    {
        this.session.ShowExportSettings(null);
    }

    private void SettingsMenuItem_Click(
        object sender,
        EventArgs e)
    {
        this.session.ShowExportSettings(null);
    }

    private void ExitMenuItem_Click(
        object sender,
        EventArgs e)
    {
        // Under Mono, ExitThread inside a dialog's modal loop ends that loop only and the tray form's
        // loop runs on: the open dialogs are closed one by one, the innermost first, and Exit runs
        // once their loops have ended.
        var dialogs = Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToArray();
        if (dialogs.Length > 0)
        {
            // The timer is owned by components, so it is disposed with the form if exit never
            // completes. Each tick closes the innermost visible modal dialog. Once none is modal,
            // the timer re-enters this method, which checks again.
            var wait = new Timer(components) { Interval = 50 };
            wait.Tick += (timer, args) =>
            {
                Form dialog = dialogs.LastOrDefault(form => form.Modal);
                if (dialog == null)
                {
                    wait.Dispose();
                    ExitMenuItem_Click(sender, e);
                }
                else if (dialog.Visible)
                {
                    dialog.Close();
                }
            };
            wait.Start();
            return;
        }

        // ExitThread ends the message loop of this thread. The icon is hidden first: under Mono a
        // tray icon still shown at exit is removed by its finalizer, which hangs the process.
        notifyIcon.Visible = false;
        Close();
        Application.ExitThread();
    }

    private void OpenMenuItem_Click(
        object sender,
        EventArgs e)
    {
        this.session.ShowFavorites(null);
    }

    private void ToolsMenuItem_Click(
        object sender,
        EventArgs e)
    {
        AppSession.OpenHomePage();
    }

    /// <summary>
    /// Stopping first makes the timer fire once per click. The menu's left edge is moved left by
    /// its width, e.g. cursor x 1800 with width 218 gives 1582. The point is converted to client
    /// coordinates for Show.
    /// </summary>
    private void ClickTimer_Tick(
        object sender,
        EventArgs e)
    {
        clickTimer.Stop();

        log.Debug(ResourceStrings.GetString(-1386164600));

        var position = clickPosition;
        position.X -= this.trayMenu.Width;
        QuickJump.Win32Wrapper.SetForegroundWindow(new HandleRef(this, this.Handle));
        this.trayMenu.Show(this, this.PointToClient(position));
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
    /// The exit button only closes this form; the menu's exit item performs the full shutdown.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.exitButton = new Button();
        this.notifyIcon = new NotifyIcon(this.components);
        this.trayMenu = new ContextMenuStrip(this.components);
        this.showMenuItem = new ToolStripMenuItem();
        this.openMenuItem = new ToolStripMenuItem();
        this.settingsMenuItem = new ToolStripMenuItem();
        this.toolsMenuItem = new ToolStripMenuItem();
        this.exitMenuItem = new ToolStripMenuItem();
        this.hintLabel = new Label();
        this.settingsButton = new Button();
        this.openButton = new Button();
        this.clickTimer = new Timer(this.components);
        this.trayMenu.SuspendLayout();
        this.SuspendLayout();
        // 
        // exitButton
        // 
        this.exitButton.Location = new Point(134, 195);
        this.exitButton.Name = ResourceStrings.GetString(-1386164205);
        this.exitButton.Size = new Size(87, 27);
        this.exitButton.TabIndex = 0;
        this.exitButton.Text = ResourceStrings.GetString(-1386164557);
        this.exitButton.UseVisualStyleBackColor = true;
        this.exitButton.Click += (sender, e) =>
        {
            Close();
        };
        // 
        // notifyIcon
        // 
        this.notifyIcon.BalloonTipTitle = ResourceStrings.GetString(-1386163250);
        this.notifyIcon.ContextMenuStrip = this.trayMenu;
        this.notifyIcon.Text = ResourceStrings.GetString(-1386163250);
        this.notifyIcon.Visible = true;
        this.notifyIcon.MouseClick += (sender, e) =>
        {
            var elapsed = Dates.MillisecondsBetween(DateTime.Now, this.lastDoubleClick);

            if (elapsed > 2000 && MouseButtons.Left == e.Button)
            {
                this.log.DebugFormat(ResourceStrings.GetString(-1386164881), elapsed);
                this.clickPosition = Cursor.Position;
                clickTimer.Start();
            }
            else
            {
                this.log.DebugFormat(
                    ResourceStrings.GetString(-1386164590),
                    elapsed);
            }
        };
        this.notifyIcon.MouseDoubleClick += (sender, e) =>
        {
            this.lastDoubleClick = DateTime.Now;

            this.log.Debug(ResourceStrings.GetString(-1386164607));

            clickTimer.Stop();
            this.session.ShowMainForm();
        };
        // 
        // trayMenu
        // 
        this.trayMenu.Items.AddRange(new ToolStripItem[]
        {
            this.showMenuItem,
            this.openMenuItem,
            this.settingsMenuItem,
            this.toolsMenuItem,
            this.exitMenuItem
        });
        this.trayMenu.Name = ResourceStrings.GetString(-1386164569);
        this.trayMenu.RenderMode = ToolStripRenderMode.Professional;
        this.trayMenu.Size = new Size(218, 114);
        // 
        // showMenuItem
        // 
        this.showMenuItem.Image = ImageResources.LoadBitmap10();
        this.showMenuItem.Name = ResourceStrings.GetString(-1386164513);
        this.showMenuItem.Size = new Size(217, 22);
        this.showMenuItem.Text = ResourceStrings.GetString(-1386164483);
        this.showMenuItem.Click += (sender, e) =>
        {
            this.session.ShowMainForm();
        };
        // 
        // openMenuItem
        // 
        this.openMenuItem.Image = ImageResources.LoadBitmap01();
        this.openMenuItem.Name = ResourceStrings.GetString(-1386164705);
        this.openMenuItem.Size = new Size(217, 22);
        this.openMenuItem.Text = ResourceStrings.GetString(-1386164678);
        this.openMenuItem.Click += this.OpenMenuItem_Click;
        // 
        // settingsMenuItem
        // 
        this.settingsMenuItem.Image = ImageResources.LoadBitmap04();
        this.settingsMenuItem.Name = ResourceStrings.GetString(-1386164656);
        this.settingsMenuItem.Size = new Size(217, 22);
        this.settingsMenuItem.Text = ResourceStrings.GetString(-1386164658);
        this.settingsMenuItem.Click += this.SettingsMenuItem_Click;
        // 
        // toolsMenuItem
        // 
        this.toolsMenuItem.Image = ImageResources.LoadBitmap07();
        this.toolsMenuItem.Name = ResourceStrings.GetString(-1386164609);
        this.toolsMenuItem.Size = new Size(217, 22);
        this.toolsMenuItem.Text = ResourceStrings.GetString(-1386164351);
        this.toolsMenuItem.Click += this.ToolsMenuItem_Click;
        // 
        // exitMenuItem
        // 
        this.exitMenuItem.Image = ImageResources.LoadBitmap06();
        this.exitMenuItem.Name = ResourceStrings.GetString(-1386164316);
        this.exitMenuItem.Size = new Size(217, 22);
        this.exitMenuItem.Text = ResourceStrings.GetString(-1386164557);
        this.exitMenuItem.Click += this.ExitMenuItem_Click;
        // 
        // hintLabel
        // 
        this.hintLabel.AutoSize = true;
        this.hintLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-1386164841), 9F, FontStyle.Regular,
            GraphicsUnit.Point, ((byte)(0)));
        this.hintLabel.Location = new Point(42, 23);
        this.hintLabel.Name = ResourceStrings.GetString(-1386162536);
        this.hintLabel.Size = new Size(267, 15);
        this.hintLabel.TabIndex = 1;
        this.hintLabel.Text = ResourceStrings.GetString(-1386164271);
        // 
        // settingsButton
        // 
        this.settingsButton.Location = new Point(134, 66);
        this.settingsButton.Name = ResourceStrings.GetString(-1386164097);
        this.settingsButton.Size = new Size(87, 27);
        this.settingsButton.TabIndex = 2;
        this.settingsButton.Text = ResourceStrings.GetString(-1386164658);
        this.settingsButton.UseVisualStyleBackColor = true;
        this.settingsButton.Click += this.SettingsButton_Click;
        // 
        // openButton
        // 
        this.openButton.Location = new Point(134, 130);
        this.openButton.Name = ResourceStrings.GetString(-1386163754);
        this.openButton.Size = new Size(87, 27);
        this.openButton.TabIndex = 3;
        this.openButton.Text = ResourceStrings.GetString(-1386164248);
        this.openButton.UseVisualStyleBackColor = true;
        this.openButton.Click += (sender, e) =>
        {
            return;
        };
        // 
        // clickTimer
        // 
        this.clickTimer.Tick += new EventHandler(this.ClickTimer_Tick);
        // 
        // TrayIconForm
        // 
        this.AutoScaleDimensions = new SizeF(7F, 15F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(364, 313);
        this.Controls.Add(this.openButton);
        this.Controls.Add(this.settingsButton);
        this.Controls.Add(this.hintLabel);
        this.Controls.Add(this.exitButton);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(-1386164841), 9F, FontStyle.Regular,
            GraphicsUnit.Point, ((byte)(0)));
        this.Name = ResourceStrings.GetString(-1386164455);
        this.ShowInTaskbar = false;
        this.Text = ResourceStrings.GetString(-1386164466);
        this.Load += this.TrayIconForm_Load;
        this.trayMenu.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
