using System;
using SNUSE = System.Windows.Forms;
using DN = System.Drawing;

internal sealed class PathListDialog : BaseForm {
    private FixedSizeItems result;
    private readonly FixedSizeItems initialItems;
    private SNUSE.TextBox[] pathTextBoxes;
    private SNUSE.Button[] openButtons;
    private System.ComponentModel.IContainer components;
    private SNUSE.Panel pathsPanel;
    private SNUSE.Panel firstRowPanel;
    private SNUSE.Button firstOpenButton;
    private SNUSE.TextBox firstPathTextBox;
    private SNUSE.Label firstLabel;
    private SNUSE.Panel secondRowPanel;
    private SNUSE.Button secondOpenButton;
    private SNUSE.TextBox secondPathTextBox;
    private SNUSE.Label secondLabel;
    private SNUSE.Panel thirdRowPanel;
    private SNUSE.Button thirdOpenButton;
    private SNUSE.TextBox thirdPathTextBox;
    private SNUSE.Label thirdLabel;
    private SNUSE.Panel fourthRowPanel;
    private SNUSE.Button fourthOpenButton;
    private SNUSE.TextBox fourthPathTextBox;
    private SNUSE.Label fourthLabel;
    private SNUSE.Panel fifthRowPanel;
    private SNUSE.Button fifthOpenButton;
    private SNUSE.TextBox fifthPathTextBox;
    private SNUSE.Label fifthLabel;
    private SNUSE.Button cancelButton;
    private SNUSE.Button okButton;
    private SNUSE.Button helpButton;

    internal PathListDialog(FixedSizeItems e) {
        this.initialItems = e;
        this.InitializeComponent();
        this.Icon = ImageResources.LoadIcon();
        this.InitializeRows();
    }

    internal FixedSizeItems GetResult() {
        return this.result;
    }

    private void SetResult(FixedSizeItems e) {
        this.result = e;
    }

    private void InitializeRows() {
        this.openButtons = new SNUSE.Button[] { this.firstOpenButton, this.secondOpenButton, this.thirdOpenButton, this.fourthOpenButton, this.fifthOpenButton };
        this.pathTextBoxes = new SNUSE.TextBox[] { this.firstPathTextBox, this.secondPathTextBox, this.thirdPathTextBox, this.fourthPathTextBox, this.fifthPathTextBox };
        Item[] items = this.initialItems.GetItems();
        // Zip stops at the shorter sequence, so if fewer than five items are stored the trailing
        // boxes keep their designer defaults. LastOrDefault only forces the lazy Zip to run; its 0
        // results are discarded.
        System.Linq.Enumerable.LastOrDefault<int>(System.Linq.Enumerable.Zip<Item, SNUSE.TextBox, int>(items, this.pathTextBoxes, (item, textBox) => {
            textBox.Text = item.GetDataFolder();
            // Items flagged by amb are shown read-only; MergeSets later keeps those entries over
            // whatever the box holds.
            textBox.Enabled = !item.IsPortable();
            return 0;
        }));
        bool multilineEnabled = this.GetHelper().IsScaledDpi();
        System.Linq.Enumerable.LastOrDefault<int>(System.Linq.Enumerable.Zip<SNUSE.TextBox, SNUSE.Button, int>(this.pathTextBoxes, this.openButtons, (textBox, button) => {
            button.Click += new EventHandler(this.OnOpenButtonClick);
            // The button's Tag carries its own text box, so one shared click handler can find the
            // row it belongs to.
            button.Tag = textBox;
            if (multilineEnabled) {
                textBox.Multiline = true;
                textBox.AcceptsReturn = false;
                // A multiline box no longer sizes itself to one line, so its height is set to
                // match the button.
                textBox.Height = button.Height;
                textBox.KeyDown += new SNUSE.KeyEventHandler(SystemHelper.SelectAllOnCtrlA);
            }
            return 0;
        }));
    }

    private void OnOpenButtonClick(object sender, EventArgs e) {
        string text = ((sender as SNUSE.Button).Tag as SNUSE.TextBox).Text;
        string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        // The text is re-parsed rather than taken from the stored item, so unsaved edits are what
        // gets opened.
        string path = PathResolver.FormatPath(Item.Create(text, false), new PathFormat(ResourceStrings.ars(-1386164037), programFiles));
        // A null path means nothing is opened.
        if (path == null)
            return;
        AppSession.ShowError((SNUSE.Form) this, path);
    }

    private void OnOkClick(object sender, EventArgs e) {
        // Every box is read, locked ones included; locked entries are restored when the result is
        // merged.
        FixedSizeItems items = new FixedSizeItems(System.Linq.Enumerable.ToArray<Item>(System.Linq.Enumerable.Select<SNUSE.TextBox, Item>(this.pathTextBoxes, (Func<SNUSE.TextBox, Item>) ((textBox) => Item.Create(textBox.Text, false)))));
        this.SetResult(items);
        this.DialogResult = SNUSE.DialogResult.OK;
        this.Close();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.pathsPanel = new SNUSE.Panel();
        this.firstRowPanel = new SNUSE.Panel();
        this.firstOpenButton = new SNUSE.Button();
        this.firstPathTextBox = new SNUSE.TextBox();
        this.firstLabel = new SNUSE.Label();
        this.secondRowPanel = new SNUSE.Panel();
        this.secondOpenButton = new SNUSE.Button();
        this.secondPathTextBox = new SNUSE.TextBox();
        this.secondLabel = new SNUSE.Label();
        this.thirdRowPanel = new SNUSE.Panel();
        this.thirdOpenButton = new SNUSE.Button();
        this.thirdPathTextBox = new SNUSE.TextBox();
        this.thirdLabel = new SNUSE.Label();
        this.fourthRowPanel = new SNUSE.Panel();
        this.fourthOpenButton = new SNUSE.Button();
        this.fourthPathTextBox = new SNUSE.TextBox();
        this.fourthLabel = new SNUSE.Label();
        this.fifthRowPanel = new SNUSE.Panel();
        this.fifthOpenButton = new SNUSE.Button();
        this.fifthPathTextBox = new SNUSE.TextBox();
        this.fifthLabel = new SNUSE.Label();
        this.cancelButton = new SNUSE.Button();
        this.okButton = new SNUSE.Button();
        this.helpButton = new SNUSE.Button();
        this.pathsPanel.SuspendLayout();
        this.firstRowPanel.SuspendLayout();
        this.secondRowPanel.SuspendLayout();
        this.thirdRowPanel.SuspendLayout();
        this.fourthRowPanel.SuspendLayout();
        this.fifthRowPanel.SuspendLayout();
        this.SuspendLayout();
        this.pathsPanel.Controls.Add((SNUSE.Control) this.firstRowPanel);
        this.pathsPanel.Controls.Add((SNUSE.Control) this.secondRowPanel);
        this.pathsPanel.Controls.Add((SNUSE.Control) this.thirdRowPanel);
        this.pathsPanel.Controls.Add((SNUSE.Control) this.fourthRowPanel);
        this.pathsPanel.Controls.Add((SNUSE.Control) this.fifthRowPanel);
        this.pathsPanel.Location = new DN.Point(12, 12);
        this.pathsPanel.Name = ResourceStrings.ars(-1386163984);
        this.pathsPanel.Size = new DN.Size(686, 304);
        this.pathsPanel.TabIndex = 6;
        this.firstRowPanel.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.firstRowPanel.Controls.Add((SNUSE.Control) this.firstOpenButton);
        this.firstRowPanel.Controls.Add((SNUSE.Control) this.firstPathTextBox);
        this.firstRowPanel.Controls.Add((SNUSE.Control) this.firstLabel);
        this.firstRowPanel.Location = new DN.Point(1, 3);
        this.firstRowPanel.Name = ResourceStrings.ars(-1386163988);
        this.firstRowPanel.Size = new DN.Size(686, 52);
        this.firstRowPanel.TabIndex = 9;
        this.firstOpenButton.Anchor = SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.firstOpenButton.Location = new DN.Point(596, 18);
        this.firstOpenButton.Name = ResourceStrings.ars(-1386164205);
        this.firstOpenButton.Size = new DN.Size(75, 23);
        this.firstOpenButton.TabIndex = 6;
        this.firstOpenButton.Text = ResourceStrings.ars(-1386164223);
        this.firstOpenButton.UseVisualStyleBackColor = true;
        this.firstPathTextBox.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.firstPathTextBox.Location = new DN.Point(6, 18);
        this.firstPathTextBox.Name = ResourceStrings.ars(-1386164214);
        this.firstPathTextBox.Size = new DN.Size(584, 23);
        this.firstPathTextBox.TabIndex = 5;
        this.firstLabel.AutoSize = true;
        this.firstLabel.Location = new DN.Point(3, 0);
        this.firstLabel.Name = ResourceStrings.ars(-1386162536);
        this.firstLabel.Size = new DN.Size(239, 15);
        this.firstLabel.TabIndex = 0;
        this.firstLabel.Text = ResourceStrings.ars(-1386164165);
        this.secondRowPanel.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.secondRowPanel.Controls.Add((SNUSE.Control) this.secondOpenButton);
        this.secondRowPanel.Controls.Add((SNUSE.Control) this.secondPathTextBox);
        this.secondRowPanel.Controls.Add((SNUSE.Control) this.secondLabel);
        this.secondRowPanel.Location = new DN.Point(1, 61);
        this.secondRowPanel.Name = ResourceStrings.ars(-1386164152);
        this.secondRowPanel.Size = new DN.Size(683, 52);
        this.secondRowPanel.TabIndex = 10;
        this.secondOpenButton.Anchor = SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.secondOpenButton.Location = new DN.Point(596, 18);
        this.secondOpenButton.Name = ResourceStrings.ars(-1386164097);
        this.secondOpenButton.Size = new DN.Size(75, 23);
        this.secondOpenButton.TabIndex = 6;
        this.secondOpenButton.Text = ResourceStrings.ars(-1386164223);
        this.secondOpenButton.UseVisualStyleBackColor = true;
        this.secondPathTextBox.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.secondPathTextBox.Location = new DN.Point(6, 18);
        this.secondPathTextBox.Name = ResourceStrings.ars(-1386164115);
        this.secondPathTextBox.Size = new DN.Size(584, 23);
        this.secondPathTextBox.TabIndex = 5;
        this.secondLabel.AutoSize = true;
        this.secondLabel.Location = new DN.Point(3, 0);
        this.secondLabel.Name = ResourceStrings.ars(-1386162515);
        this.secondLabel.Size = new DN.Size(239, 15);
        this.secondLabel.TabIndex = 0;
        this.secondLabel.Text = ResourceStrings.ars(-1386163822);
        this.thirdRowPanel.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.thirdRowPanel.Controls.Add((SNUSE.Control) this.thirdOpenButton);
        this.thirdRowPanel.Controls.Add((SNUSE.Control) this.thirdPathTextBox);
        this.thirdRowPanel.Controls.Add((SNUSE.Control) this.thirdLabel);
        this.thirdRowPanel.Location = new DN.Point(1, 119);
        this.thirdRowPanel.Name = ResourceStrings.ars(-1386163805);
        this.thirdRowPanel.Size = new DN.Size(683, 52);
        this.thirdRowPanel.TabIndex = 11;
        this.thirdOpenButton.Anchor = SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.thirdOpenButton.Location = new DN.Point(596, 18);
        this.thirdOpenButton.Name = ResourceStrings.ars(-1386163754);
        this.thirdOpenButton.Size = new DN.Size(75, 23);
        this.thirdOpenButton.TabIndex = 6;
        this.thirdOpenButton.Text = ResourceStrings.ars(-1386164223);
        this.thirdOpenButton.UseVisualStyleBackColor = true;
        this.thirdPathTextBox.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.thirdPathTextBox.Location = new DN.Point(6, 18);
        this.thirdPathTextBox.Name = ResourceStrings.ars(-1386163772);
        this.thirdPathTextBox.Size = new DN.Size(584, 23);
        this.thirdPathTextBox.TabIndex = 5;
        this.thirdLabel.AutoSize = true;
        this.thirdLabel.Location = new DN.Point(3, 0);
        this.thirdLabel.Name = ResourceStrings.ars(-1386163723);
        this.thirdLabel.Size = new DN.Size(239, 15);
        this.thirdLabel.TabIndex = 0;
        this.thirdLabel.Text = ResourceStrings.ars(-1386163720);
        this.fourthRowPanel.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.fourthRowPanel.Controls.Add((SNUSE.Control) this.fourthOpenButton);
        this.fourthRowPanel.Controls.Add((SNUSE.Control) this.fourthPathTextBox);
        this.fourthRowPanel.Controls.Add((SNUSE.Control) this.fourthLabel);
        this.fourthRowPanel.Location = new DN.Point(1, 177);
        this.fourthRowPanel.Name = ResourceStrings.ars(-1386163959);
        this.fourthRowPanel.Size = new DN.Size(683, 52);
        this.fourthRowPanel.TabIndex = 12;
        this.fourthOpenButton.Anchor = SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.fourthOpenButton.Location = new DN.Point(596, 18);
        this.fourthOpenButton.Name = ResourceStrings.ars(-1386163908);
        this.fourthOpenButton.Size = new DN.Size(75, 23);
        this.fourthOpenButton.TabIndex = 6;
        this.fourthOpenButton.Text = ResourceStrings.ars(-1386164223);
        this.fourthOpenButton.UseVisualStyleBackColor = true;
        this.fourthPathTextBox.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.fourthPathTextBox.Location = new DN.Point(6, 18);
        this.fourthPathTextBox.Name = ResourceStrings.ars(-1386163934);
        this.fourthPathTextBox.Size = new DN.Size(584, 23);
        this.fourthPathTextBox.TabIndex = 5;
        this.fourthLabel.AutoSize = true;
        this.fourthLabel.Location = new DN.Point(3, 0);
        this.fourthLabel.Name = ResourceStrings.ars(-1386163885);
        this.fourthLabel.Size = new DN.Size(239, 15);
        this.fourthLabel.TabIndex = 0;
        this.fourthLabel.Text = ResourceStrings.ars(-1386163898);
        this.fifthRowPanel.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.fifthRowPanel.Controls.Add((SNUSE.Control) this.fifthOpenButton);
        this.fifthRowPanel.Controls.Add((SNUSE.Control) this.fifthPathTextBox);
        this.fifthRowPanel.Controls.Add((SNUSE.Control) this.fifthLabel);
        this.fifthRowPanel.Location = new DN.Point(1, 235);
        this.fifthRowPanel.Name = ResourceStrings.ars(-1386163561);
        this.fifthRowPanel.Size = new DN.Size(683, 52);
        this.fifthRowPanel.TabIndex = 13;
        this.fifthOpenButton.Anchor = SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.fifthOpenButton.Location = new DN.Point(596, 18);
        this.fifthOpenButton.Name = ResourceStrings.ars(-1386163558);
        this.fifthOpenButton.Size = new DN.Size(75, 23);
        this.fifthOpenButton.TabIndex = 6;
        this.fifthOpenButton.Text = ResourceStrings.ars(-1386164223);
        this.fifthOpenButton.UseVisualStyleBackColor = true;
        this.fifthPathTextBox.Anchor = SNUSE.AnchorStyles.Left | SNUSE.AnchorStyles.Right | SNUSE.AnchorStyles.Top;
        this.fifthPathTextBox.Location = new DN.Point(6, 18);
        this.fifthPathTextBox.Name = ResourceStrings.ars(-1386163576);
        this.fifthPathTextBox.Size = new DN.Size(584, 23);
        this.fifthPathTextBox.TabIndex = 5;
        this.fifthLabel.AutoSize = true;
        this.fifthLabel.Location = new DN.Point(3, 0);
        this.fifthLabel.Name = ResourceStrings.ars(-1386163527);
        this.fifthLabel.Size = new DN.Size(239, 15);
        this.fifthLabel.TabIndex = 0;
        this.fifthLabel.Text = ResourceStrings.ars(-1386163540);
        this.cancelButton.DialogResult = SNUSE.DialogResult.Cancel;
        this.cancelButton.Location = new DN.Point(609, 325);
        this.cancelButton.Name = ResourceStrings.ars(-1386162609);
        this.cancelButton.Size = new DN.Size(75, 27);
        this.cancelButton.TabIndex = 9;
        this.cancelButton.Text = ResourceStrings.ars(-1386162568);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += (EventHandler) ((param0, param1) => {
            this.DialogResult = SNUSE.DialogResult.Cancel;
            this.Close();
        });
        this.okButton.Location = new DN.Point(528, 325);
        this.okButton.Name = ResourceStrings.ars(-1386163459);
        this.okButton.Size = new DN.Size(75, 27);
        this.okButton.TabIndex = 8;
        this.okButton.Text = ResourceStrings.ars(-1386163486);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(this.OnOkClick);
        this.helpButton.Location = new DN.Point(19, 325);
        this.helpButton.Name = ResourceStrings.ars(-1386163691);
        this.helpButton.Size = new DN.Size(75, 27);
        this.helpButton.TabIndex = 10;
        this.helpButton.Text = ResourceStrings.ars(-1386163708);
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += (EventHandler) ((param0, param1) => {
            SystemHelper.OpenTarget(ResourceStrings.ars(-1386164056));
        });
        this.AcceptButton = (SNUSE.IButtonControl) this.okButton;
        this.AutoScaleDimensions = new DN.SizeF(7f, 15f);
        this.AutoScaleMode = SNUSE.AutoScaleMode.Font;
        this.CancelButton = (SNUSE.IButtonControl) this.cancelButton;
        this.ClientSize = new DN.Size(698, 362);
        this.Controls.Add((SNUSE.Control) this.helpButton);
        this.Controls.Add((SNUSE.Control) this.cancelButton);
        this.Controls.Add((SNUSE.Control) this.okButton);
        this.Controls.Add((SNUSE.Control) this.pathsPanel);
        this.FormBorderStyle = SNUSE.FormBorderStyle.FixedToolWindow;
        this.Name = ResourceStrings.ars(-1386163704);
        this.StartPosition = SNUSE.FormStartPosition.CenterParent;
        this.Text = ResourceStrings.ars(-1386163677);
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
