/*
 * Options dialog for the folder opener, hotkey and general settings. The designer binds most
 * controls straight to Settings.Default, and the OK button writes the opener choice and saves
 * every setting. When it loads, the dialog sets its title, disables the hotkey controls in
 * read-only mode and fills the opener list. The custom command box and its button show only while
 * the custom opener is selected, and OK is refused while that box is visible and empty. The hotkey
 * letter is checked whenever its box is validated.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using QuickJump.Properties;

internal sealed class TextPair
{
    internal string Primary = string.Empty;
    internal string Secondary = string.Empty;
}

sealed public partial class OptionsForm : BaseForm
{
    /// <summary>
    /// Set once in the constructor and read only by ReadOnlyControl.
    /// </summary>
    private readonly bool readOnly;

    public OptionsForm(bool readOnly)
    {
        this.readOnly = readOnly;

        InitializeComponent();

        // On scaled DPI the box is made multiline so that its height can match the button.
        // AcceptsReturn false keeps Enter from adding a line break, so Enter still reaches the
        // form's OK button.
        if (GetHelper().IsScaledDpi())
        {
            this.textBoxCommandLine.Multiline = true;
            this.textBoxCommandLine.AcceptsReturn = false;
            this.textBoxCommandLine.Height = this.buttonCommandMore.Height;
            this.textBoxCommandLine.KeyDown += SystemHelper.SelectAllOnCtrlA;
        }

        Icon = ImageResources.LoadIcon();
        CenterToScreen();
        Activate();
    }

    private void UI_Load(object sender, EventArgs e)
    {
        // optDlgTitle is formatted with the designer title as {0} and the app version as {1}.
        Text = string.Format(CultureInfo.InvariantCulture, Strings.optDlgTitle, Text, SystemHelper.GetAppVersion());

        ReadOnlyControl();
        InitFolderOpenerNameBox();
        UpdateCustomOpenerUI();

        CenterToScreen();
    }

    private void InitFolderOpenerNameBox()
    {
        // Titles are added in catalog order, so combo indexes follow the order of GetOpeners.
        foreach (var attical in OpenerCatalog.Instance.GetOpeners())
            this.m_combo_FolderOpenerType.Items.Add(attical.Title());

        var config = Settings.Default;
        var itemName = config.FolderOpenerName;
        // Falls back from the saved name to the default opener's title and then to the first
        // entry.
        var index = this.m_combo_FolderOpenerType.FindStringExact(itemName);
        if (index < 0)
        {
            index = this.m_combo_FolderOpenerType.FindStringExact(OpenerCatalog.Instance.GetDefaultOpener().Title());
        }
        if (index < 0)
        {
            index = 0;
        }
        // Setting SelectedIndex raises SelectedIndexChanged, which already runs
        // UpdateCustomOpenerUI through the designer's handler.
        this.m_combo_FolderOpenerType.SelectedIndex = index;
    }

    // カスタムオープナーUIの表示/非表示を切り替える
    private void UpdateCustomOpenerUI()
    {
        // The index check comes first so that SelectedItem is never read while nothing is
        // selected.
        bool isCustom = m_combo_FolderOpenerType.SelectedIndex >= 0 &&
                        m_combo_FolderOpenerType.SelectedItem.ToString() == OpenerCatalog.Instance.GetCustomOpener().Title();
        this.textBoxCommandLine.Visible = isCustom;
        this.buttonCommandMore.Visible = isCustom;
    }

    private void ReadOnlyControl()
    {
        // Only the hotkey modifiers and key box are locked; the other settings stay editable.
        foreach (Control element in new Control[] {
                                                            m_check_StartOnUserRegistOnlyCtrl,
                                                            m_check_StartOnUserRegistOnlyAlt,
                                                            m_check_StartOnUserRegistOnlyWin,
                                                            m_check_StartOnUserRegistOnlyShift,
                                                            m_text_StartOnUserKey} )
            element.Enabled = !readOnly;
    }

    private void btn_OK_Click(object sender, EventArgs e)
    {
        if (!MakeCheckData())
            return;

        var setting = Settings.Default;
        // Index 0 is saved as an empty string instead of its title.
        setting.FolderOpenerName = (this.m_combo_FolderOpenerType.SelectedIndex > 0) ? this.m_combo_FolderOpenerType.SelectedItem.ToString() : string.Empty;
        // The command text is saved even when the custom controls are hidden.
        setting.FolderOpenerCustomValue = this.textBoxCommandLine.Text;
        // Save persists every Settings.Default value, including the ones changed through data
        // bindings while the dialog was open.
        setting.Save();

        Close();
    }

    /// <summary>
    /// The designer attaches this to the hotkey box's Validating event. Cancelling keeps focus in
    /// the box until it holds one letter, and a lowercase letter is stored in uppercase.
    /// </summary>
    private void UI_Closing(object sender, CancelEventArgs e)
    {
        var sc = this.m_text_StartOnUserKey.Text;

        bool valid = false;
        if (!string.IsNullOrEmpty(sc))
        {
            char ch = sc[0];
            // Only the first character is checked; the designer limits the box to one character.
            if (('A' <= ch && ch <= 'Z'))
            {
                valid = true;
            }
            else if (('a' <= ch && ch <= 'z'))
            {
                this.m_text_StartOnUserKey.Text = sc.ToUpperInvariant();
                valid = true;
            }
        }

        if (valid)
        {
            this.errorProvider1.Clear();
        }
        else
        {
            // The invalid text is cleared and an error icon is set beside the box.
            e.Cancel = true;

            this.errorProvider1.SetError(this.m_text_StartOnUserKey, "アルファベット1文字を入力してください。");
            this.m_text_StartOnUserKey.Text = string.Empty;
        }
    }

    /// <summary>
    /// Returns false when the custom command box is visible and empty, which stops OK. Clear
    /// removes every error on the provider, the hotkey one included.
    /// </summary>
    private bool MakeCheckData()
    {
        if (textBoxCommandLine.Visible)
        {
            if (string.IsNullOrEmpty(this.textBoxCommandLine.Text))
            {
                this.errorProvider1.SetError(this.textBoxCommandLine, "起動コマンドを入力してください");
                return false;
            }

            errorProvider1.Clear();
        }

        return true;
    }

    /// <summary>
    /// Checks again on each edit, so the error appears and clears as the user types.
    /// </summary>
    private void textBoxCommandLine_TextChanged(object sender, EventArgs e)
    {
        MakeCheckData();
    }

    private void buttonCommandMore_Clicl(object sender, EventArgs e)
    {
        // Shift+click runs the command against the Program Files folder; a plain click shows the
        // example message.
        if ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            ShowInputValidCharsWindow();
        else
            ShowExampleCmdWindow();
    }

    private void ShowExampleCmdWindow()
    {
        var dialog = System.Windows.Forms.MessageBox.Show(
            this,
            Strings.moreCommandMessageDesc,
            Strings.moreCommandMessage,
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);
    }

    private void ShowInputValidCharsWindow()
    {
        try
        {
            // The lambda reads the box when it is called, so the current text is used, and any
            // exception is shown in an error box.
            var dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);

            // 引数を取得する
            var provider = new TextProvider(() => textBoxCommandLine.Text);

            provider.OpenPath(dir);
        }
        catch (Exception e)
        {
            System.Windows.Forms.MessageBox.Show(
                this,
                e.Message,
                Strings.optMsgErrTitle,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }
}
