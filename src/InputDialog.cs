/*
 * Asks for one line of text. The constructor stores the title and prompt, and Load applies them
 * and centres the dialog on its parent. OK stays disabled while the box is empty. Clicking it
 * copies the text into resultText and closes the dialog with DialogResult.OK. Cancel leaves
 * resultText unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class InputDialog : BaseForm
{
    private string title;
    private string prompt;
    private string resultText;
    private IContainer components;
    private Label promptLabel;
    private TextBox inputTextBox;
    private Button cancelButton;
    private Button okButton;

    /// <summary>
    /// Title and prompt are only stored here; InputDialog_Load writes them to the form and label.
    /// </summary>
    internal InputDialog(string dialogTitle, string dialogPrompt)
    {
        InitializeComponent();
        this.Icon = ImageResources.LoadIcon();

        SetTitle(dialogTitle);
        SetPrompt(dialogPrompt);
    }

    private string GetTitle()
    {
        return title;
    }

    private void SetTitle(
        string value)
    {
        title = value;
    }

    private string GetPrompt()
    {
        return prompt;
    }

    private void SetPrompt(
        string value)
    {
        prompt = value;
    }

    /// <summary>
    /// Returns null unless OK was clicked or SetResultText was called.
    /// </summary>
    internal string GetResultText()
    {
        return resultText;
    }

    internal void SetResultText(
        string value)
    {
        resultText = value;
    }

    private void InputDialog_Load(
        object sender,
        EventArgs e)
    {
        this.Text = GetTitle();
        this.promptLabel.Text = GetPrompt();
        CenterToParent();
    }

    private void OkButton_Click(
        object sender,
        EventArgs e)
    {
        SetResultText(this.inputTextBox.Text);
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
    /// The TextChanged handler enables OK for any non-empty text, so whitespace alone also enables
    /// it.
    /// </summary>
    private void InitializeComponent()
    {
        this.promptLabel = new Label();
        this.inputTextBox = new TextBox();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.SuspendLayout();
        // 
        // promptLabel
        // 
        this.promptLabel.AutoSize = true;
        this.promptLabel.Location = new Point(14, 15);
        this.promptLabel.Name = ResourceStrings.GetString(-1386159406);
        this.promptLabel.Size = new Size(38, 15);
        this.promptLabel.TabIndex = 0;
        this.promptLabel.Text = ResourceStrings.GetString(-1386162536);
        // 
        // inputTextBox
        // 
        this.inputTextBox.AccessibleDescription = ResourceStrings.GetString(-1386159411);
        this.inputTextBox.AccessibleRole = AccessibleRole.Text;
        this.inputTextBox.Location = new Point(14, 36);
        this.inputTextBox.Name = ResourceStrings.GetString(-1386159587);
        this.inputTextBox.Size = new Size(558, 23);
        this.inputTextBox.TabIndex = 1;
        this.inputTextBox.TextChanged += (sender, e) =>
        {
            this.okButton.Enabled = !string.IsNullOrEmpty(this.inputTextBox.Text);
        };
        // 
        // cancelButton
        // 
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(485, 76);
        this.cancelButton.Name = ResourceStrings.GetString(-1386162609);
        this.cancelButton.Size = new Size(87, 27);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = ResourceStrings.GetString(-1386162568);
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // okButton
        // 
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Enabled = false;
        this.okButton.Location = new Point(392, 76);
        this.okButton.Name = ResourceStrings.GetString(-1386159602);
        this.okButton.Size = new Size(87, 27);
        this.okButton.TabIndex = 3;
        this.okButton.Text = ResourceStrings.GetString(-1386163486);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(this.OkButton_Click);
        // 
        // InputDialog
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(7F, 15F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(584, 115);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.inputTextBox);
        this.Controls.Add(this.promptLabel);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.GetString(-1386159553);
        this.SizeGripStyle = SizeGripStyle.Hide;
        this.Text = ResourceStrings.GetString(-1386159553);
        this.Load += this.InputDialog_Load;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
