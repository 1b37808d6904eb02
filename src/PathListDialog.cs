/*
 * Shows a dialog with five path rows, each a text box plus a button, filled from a set of items
 * passed to the constructor. Rows whose item is portable are disabled. Each row's button formats
 * that row's current text and launches it, and shows an error message if the launch fails. OK
 * wraps all five texts as non-portable items in a new set that GetResult returns. Cancel leaves
 * the result unset.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class PathListDialog : BaseForm {
    private FixedSizeItems result;
    /// <summary>
    /// Used only while filling the rows; edits never write back into it.
    /// </summary>
    private readonly FixedSizeItems initialItems;
    /// <summary>
    /// Kept in row order so that index i pairs with openButtons[i] and with the i-th item.
    /// </summary>
    private TextBox[] pathTextBoxes;
    private Button[] openButtons;
    private System.ComponentModel.IContainer components;
    private Panel pathsPanel;
    private Panel firstRowPanel;
    private Button firstOpenButton;
    private TextBox firstPathTextBox;
    private Label firstLabel;
    private Panel secondRowPanel;
    private Button secondOpenButton;
    private TextBox secondPathTextBox;
    private Label secondLabel;
    private Panel thirdRowPanel;
    private Button thirdOpenButton;
    private TextBox thirdPathTextBox;
    private Label thirdLabel;
    private Panel fourthRowPanel;
    private Button fourthOpenButton;
    private TextBox fourthPathTextBox;
    private Label fourthLabel;
    private Panel fifthRowPanel;
    private Button fifthOpenButton;
    private TextBox fifthPathTextBox;
    private Label fifthLabel;
    private Button cancelButton;
    private Button okButton;
    private Button helpButton;

    internal PathListDialog(FixedSizeItems e) {
        this.initialItems = e;
        this.InitializeComponent();
        this.Icon = ImageResources.LoadIcon();
        this.InitializeRows();
    }

    /// <summary>
    /// Returns null unless the dialog closed through OK, because only OnOkClick sets the result.
    /// </summary>
    internal FixedSizeItems GetResult() {
        return this.result;
    }

    private void SetResult(FixedSizeItems e) {
        this.result = e;
    }

    /// <summary>
    /// Must run after InitializeComponent, since the arrays copy the control fields it creates.
    /// </summary>
    private void InitializeRows() {
        this.openButtons = new Button[] { this.firstOpenButton, this.secondOpenButton, this.thirdOpenButton, this.fourthOpenButton, this.fifthOpenButton };
        this.pathTextBoxes = new TextBox[] { this.firstPathTextBox, this.secondPathTextBox, this.thirdPathTextBox, this.fourthPathTextBox, this.fifthPathTextBox };
        Item[] items = this.initialItems.GetItems();
        // Zip is lazy, so LastOrDefault forces the lambda to run. Zip stops at the shorter
        // sequence: with three items, rows four and five keep empty text, and items past five are
        // ignored.
        items.Zip(this.pathTextBoxes, (item, textBox) => {
            textBox.Text = item.GetDataFolder();
            // Items marked portable are shown read-only; MergeSets later keeps those entries over
            // whatever the box holds.
            textBox.Enabled = !item.IsPortable();
            return 0;
        }).LastOrDefault();
        // On scaled DPI, each box is made multiline so its Height can match the button.
        // AcceptsReturn stays false so that Enter still reaches the dialog's AcceptButton.
        bool multilineEnabled = this.GetHelper().IsScaledDpi();
        this.pathTextBoxes.Zip(this.openButtons, (textBox, button) => {
            button.Click += new EventHandler(this.OnOpenButtonClick);
            // The Tag ties each button to its own box, so one handler serves all five rows.
            button.Tag = textBox;
            if (multilineEnabled) {
                textBox.Multiline = true;
                textBox.AcceptsReturn = false;
                textBox.Height = button.Height;
                textBox.KeyDown += new KeyEventHandler(SystemHelper.SelectAllOnCtrlA);
            }
            return 0;
        }).LastOrDefault();
    }

    private void OnOpenButtonClick(object sender, EventArgs e) {
        // Uses what the box holds now, not the initial item, and always builds a non-portable
        // item.
        string text = ((sender as Button).Tag as TextBox).Text;
        string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        string path = PathResolver.FormatPath(Item.Create(text, false), new PathFormat(ResourceStrings.GetString(-1386164037), programFiles));
        // FormatPath returns null when the process started, so only a failure message is shown.
        if (path == null)
            return;
        AppSession.ShowError(this, path);
    }

    private void OnOkClick(object sender, EventArgs e) {
        // Every row becomes an entry, empty ones too, so the result always has five items.
        FixedSizeItems items = new FixedSizeItems(this.pathTextBoxes.Select(textBox => Item.Create(textBox.Text, false)).ToArray());
        this.SetResult(items);
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out five 52-pixel rows, 58 pixels apart, inside one panel. Enter maps to OK and Esc
    /// maps to Cancel.
    /// </summary>
    private void InitializeComponent() {
        this.pathsPanel = new Panel();
        this.firstRowPanel = new Panel();
        this.firstOpenButton = new Button();
        this.firstPathTextBox = new TextBox();
        this.firstLabel = new Label();
        this.secondRowPanel = new Panel();
        this.secondOpenButton = new Button();
        this.secondPathTextBox = new TextBox();
        this.secondLabel = new Label();
        this.thirdRowPanel = new Panel();
        this.thirdOpenButton = new Button();
        this.thirdPathTextBox = new TextBox();
        this.thirdLabel = new Label();
        this.fourthRowPanel = new Panel();
        this.fourthOpenButton = new Button();
        this.fourthPathTextBox = new TextBox();
        this.fourthLabel = new Label();
        this.fifthRowPanel = new Panel();
        this.fifthOpenButton = new Button();
        this.fifthPathTextBox = new TextBox();
        this.fifthLabel = new Label();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.helpButton = new Button();
        this.pathsPanel.SuspendLayout();
        this.firstRowPanel.SuspendLayout();
        this.secondRowPanel.SuspendLayout();
        this.thirdRowPanel.SuspendLayout();
        this.fourthRowPanel.SuspendLayout();
        this.fifthRowPanel.SuspendLayout();
        this.SuspendLayout();
        this.pathsPanel.Controls.Add(this.firstRowPanel);
        this.pathsPanel.Controls.Add(this.secondRowPanel);
        this.pathsPanel.Controls.Add(this.thirdRowPanel);
        this.pathsPanel.Controls.Add(this.fourthRowPanel);
        this.pathsPanel.Controls.Add(this.fifthRowPanel);
        this.pathsPanel.Location = new Point(12, 12);
        this.pathsPanel.Name = ResourceStrings.GetString(-1386163984);
        this.pathsPanel.Size = new Size(686, 304);
        this.pathsPanel.TabIndex = 6;
        this.firstRowPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.firstRowPanel.Controls.Add(this.firstOpenButton);
        this.firstRowPanel.Controls.Add(this.firstPathTextBox);
        this.firstRowPanel.Controls.Add(this.firstLabel);
        this.firstRowPanel.Location = new Point(1, 3);
        this.firstRowPanel.Name = ResourceStrings.GetString(-1386163988);
        this.firstRowPanel.Size = new Size(686, 52);
        this.firstRowPanel.TabIndex = 9;
        this.firstOpenButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        this.firstOpenButton.Location = new Point(596, 18);
        this.firstOpenButton.Name = ResourceStrings.GetString(-1386164205);
        this.firstOpenButton.Size = new Size(75, 23);
        this.firstOpenButton.TabIndex = 6;
        this.firstOpenButton.Text = ResourceStrings.GetString(-1386164223);
        this.firstOpenButton.UseVisualStyleBackColor = true;
        this.firstPathTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.firstPathTextBox.Location = new Point(6, 18);
        this.firstPathTextBox.Name = ResourceStrings.GetString(-1386164214);
        this.firstPathTextBox.Size = new Size(584, 23);
        this.firstPathTextBox.TabIndex = 5;
        this.firstLabel.AutoSize = true;
        this.firstLabel.Location = new Point(3, 0);
        this.firstLabel.Name = ResourceStrings.GetString(-1386162536);
        this.firstLabel.Size = new Size(239, 15);
        this.firstLabel.TabIndex = 0;
        this.firstLabel.Text = ResourceStrings.GetString(-1386164165);
        this.secondRowPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.secondRowPanel.Controls.Add(this.secondOpenButton);
        this.secondRowPanel.Controls.Add(this.secondPathTextBox);
        this.secondRowPanel.Controls.Add(this.secondLabel);
        this.secondRowPanel.Location = new Point(1, 61);
        this.secondRowPanel.Name = ResourceStrings.GetString(-1386164152);
        this.secondRowPanel.Size = new Size(683, 52);
        this.secondRowPanel.TabIndex = 10;
        this.secondOpenButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        this.secondOpenButton.Location = new Point(596, 18);
        this.secondOpenButton.Name = ResourceStrings.GetString(-1386164097);
        this.secondOpenButton.Size = new Size(75, 23);
        this.secondOpenButton.TabIndex = 6;
        this.secondOpenButton.Text = ResourceStrings.GetString(-1386164223);
        this.secondOpenButton.UseVisualStyleBackColor = true;
        this.secondPathTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.secondPathTextBox.Location = new Point(6, 18);
        this.secondPathTextBox.Name = ResourceStrings.GetString(-1386164115);
        this.secondPathTextBox.Size = new Size(584, 23);
        this.secondPathTextBox.TabIndex = 5;
        this.secondLabel.AutoSize = true;
        this.secondLabel.Location = new Point(3, 0);
        this.secondLabel.Name = ResourceStrings.GetString(-1386162515);
        this.secondLabel.Size = new Size(239, 15);
        this.secondLabel.TabIndex = 0;
        this.secondLabel.Text = ResourceStrings.GetString(-1386163822);
        this.thirdRowPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.thirdRowPanel.Controls.Add(this.thirdOpenButton);
        this.thirdRowPanel.Controls.Add(this.thirdPathTextBox);
        this.thirdRowPanel.Controls.Add(this.thirdLabel);
        this.thirdRowPanel.Location = new Point(1, 119);
        this.thirdRowPanel.Name = ResourceStrings.GetString(-1386163805);
        this.thirdRowPanel.Size = new Size(683, 52);
        this.thirdRowPanel.TabIndex = 11;
        this.thirdOpenButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        this.thirdOpenButton.Location = new Point(596, 18);
        this.thirdOpenButton.Name = ResourceStrings.GetString(-1386163754);
        this.thirdOpenButton.Size = new Size(75, 23);
        this.thirdOpenButton.TabIndex = 6;
        this.thirdOpenButton.Text = ResourceStrings.GetString(-1386164223);
        this.thirdOpenButton.UseVisualStyleBackColor = true;
        this.thirdPathTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.thirdPathTextBox.Location = new Point(6, 18);
        this.thirdPathTextBox.Name = ResourceStrings.GetString(-1386163772);
        this.thirdPathTextBox.Size = new Size(584, 23);
        this.thirdPathTextBox.TabIndex = 5;
        this.thirdLabel.AutoSize = true;
        this.thirdLabel.Location = new Point(3, 0);
        this.thirdLabel.Name = ResourceStrings.GetString(-1386163723);
        this.thirdLabel.Size = new Size(239, 15);
        this.thirdLabel.TabIndex = 0;
        this.thirdLabel.Text = ResourceStrings.GetString(-1386163720);
        this.fourthRowPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.fourthRowPanel.Controls.Add(this.fourthOpenButton);
        this.fourthRowPanel.Controls.Add(this.fourthPathTextBox);
        this.fourthRowPanel.Controls.Add(this.fourthLabel);
        this.fourthRowPanel.Location = new Point(1, 177);
        this.fourthRowPanel.Name = ResourceStrings.GetString(-1386163959);
        this.fourthRowPanel.Size = new Size(683, 52);
        this.fourthRowPanel.TabIndex = 12;
        this.fourthOpenButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        this.fourthOpenButton.Location = new Point(596, 18);
        this.fourthOpenButton.Name = ResourceStrings.GetString(-1386163908);
        this.fourthOpenButton.Size = new Size(75, 23);
        this.fourthOpenButton.TabIndex = 6;
        this.fourthOpenButton.Text = ResourceStrings.GetString(-1386164223);
        this.fourthOpenButton.UseVisualStyleBackColor = true;
        this.fourthPathTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.fourthPathTextBox.Location = new Point(6, 18);
        this.fourthPathTextBox.Name = ResourceStrings.GetString(-1386163934);
        this.fourthPathTextBox.Size = new Size(584, 23);
        this.fourthPathTextBox.TabIndex = 5;
        this.fourthLabel.AutoSize = true;
        this.fourthLabel.Location = new Point(3, 0);
        this.fourthLabel.Name = ResourceStrings.GetString(-1386163885);
        this.fourthLabel.Size = new Size(239, 15);
        this.fourthLabel.TabIndex = 0;
        this.fourthLabel.Text = ResourceStrings.GetString(-1386163898);
        this.fifthRowPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.fifthRowPanel.Controls.Add(this.fifthOpenButton);
        this.fifthRowPanel.Controls.Add(this.fifthPathTextBox);
        this.fifthRowPanel.Controls.Add(this.fifthLabel);
        this.fifthRowPanel.Location = new Point(1, 235);
        this.fifthRowPanel.Name = ResourceStrings.GetString(-1386163561);
        this.fifthRowPanel.Size = new Size(683, 52);
        this.fifthRowPanel.TabIndex = 13;
        this.fifthOpenButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        this.fifthOpenButton.Location = new Point(596, 18);
        this.fifthOpenButton.Name = ResourceStrings.GetString(-1386163558);
        this.fifthOpenButton.Size = new Size(75, 23);
        this.fifthOpenButton.TabIndex = 6;
        this.fifthOpenButton.Text = ResourceStrings.GetString(-1386164223);
        this.fifthOpenButton.UseVisualStyleBackColor = true;
        this.fifthPathTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.fifthPathTextBox.Location = new Point(6, 18);
        this.fifthPathTextBox.Name = ResourceStrings.GetString(-1386163576);
        this.fifthPathTextBox.Size = new Size(584, 23);
        this.fifthPathTextBox.TabIndex = 5;
        this.fifthLabel.AutoSize = true;
        this.fifthLabel.Location = new Point(3, 0);
        this.fifthLabel.Name = ResourceStrings.GetString(-1386163527);
        this.fifthLabel.Size = new Size(239, 15);
        this.fifthLabel.TabIndex = 0;
        this.fifthLabel.Text = ResourceStrings.GetString(-1386163540);
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(609, 325);
        this.cancelButton.Name = ResourceStrings.GetString(-1386162609);
        this.cancelButton.Size = new Size(75, 27);
        this.cancelButton.TabIndex = 9;
        this.cancelButton.Text = ResourceStrings.GetString(-1386162568);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += (sender, e) => {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        };
        this.okButton.Location = new Point(528, 325);
        this.okButton.Name = ResourceStrings.GetString(-1386163459);
        this.okButton.Size = new Size(75, 27);
        this.okButton.TabIndex = 8;
        this.okButton.Text = ResourceStrings.GetString(-1386163486);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(this.OnOkClick);
        this.helpButton.Location = new Point(19, 325);
        this.helpButton.Name = ResourceStrings.GetString(-1386163691);
        this.helpButton.Size = new Size(75, 27);
        this.helpButton.TabIndex = 10;
        this.helpButton.Text = ResourceStrings.GetString(-1386163708);
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += (sender, e) => {
            SystemHelper.OpenTarget(ResourceStrings.GetString(-1386164056));
        };
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(7f, 15f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(698, 362);
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.pathsPanel);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Name = ResourceStrings.GetString(-1386163704);
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(-1386163677);
        this.TopMost = true;
        this.pathsPanel.ResumeLayout(false);
        this.firstRowPanel.ResumeLayout(false);
        this.firstRowPanel.PerformLayout();
        this.secondRowPanel.ResumeLayout(false);
        this.secondRowPanel.PerformLayout();
        this.thirdRowPanel.ResumeLayout(false);
        this.thirdRowPanel.PerformLayout();
        this.fourthRowPanel.ResumeLayout(false);
        this.fourthRowPanel.PerformLayout();
        this.fifthRowPanel.ResumeLayout(false);
        this.fifthRowPanel.PerformLayout();
        this.ResumeLayout(false);
    }
}
