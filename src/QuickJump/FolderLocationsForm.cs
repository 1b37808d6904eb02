using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuickJump
{
    /// <summary>
    /// The watched folders with their enabled check. OK hands back a new list; Cancel leaves the
    /// given entries as they were.
    /// </summary>
    internal sealed class FolderLocationsForm : BaseForm
    {
        private WatchEntry[] result;
        private ListView folderList;
        private ColumnHeader folderColumn;
        private Button addButton;
        private Button removeButton;
        private Button okButton;
        private Button cancelButton;

        internal FolderLocationsForm(WatchEntry[] entries, bool compactMode, NameIndexKey layout)
        {
            InitializeComponent();
            Icon = ImageResources.LoadIcon();
            folderList.View = compactMode ? View.List : View.Details;
            folderColumn.Width = layout.Index;
            SetPlacement(layout.Name);
            foreach (WatchEntry entry in entries)
                AddFolder(entry.path, entry.isEnabled);
        }

        internal WatchEntry[] GetEntries()
        {
            return result;
        }

        internal NameIndexKey GetLayout()
        {
            return new NameIndexKey { Name = GetPlacement(), Index = folderColumn.Width };
        }

        private void AddFolder(string path, bool enabled)
        {
            folderList.Items.Add(new ListViewItem(path) { Checked = enabled });
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            using (InputDialog dialog = new InputDialog("Add folder", "Folder to watch:"))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    AddFolder(dialog.GetResultText().Trim(), true);
            }
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in folderList.SelectedItems)
                item.Remove();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            result = folderList.Items.Cast<ListViewItem>()
                .Select(item => new WatchEntry { path = item.Text, isEnabled = item.Checked, isPending = true })
                .ToArray();
        }

        private void InitializeComponent()
        {
            this.folderList = new ListView();
            this.folderColumn = new ColumnHeader();
            this.addButton = new Button();
            this.removeButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // folderList
            // 
            this.folderList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.folderList.CheckBoxes = true;
            this.folderList.Columns.Add(this.folderColumn);
            this.folderList.FullRowSelect = true;
            this.folderList.HideSelection = false;
            this.folderList.Location = new Point(12, 12);
            this.folderList.Name = "folderList";
            this.folderList.Size = new Size(460, 250);
            this.folderList.TabIndex = 0;
            this.folderColumn.Text = "Folder";
            // 
            // addButton
            // 
            this.addButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.addButton.Location = new Point(478, 12);
            this.addButton.Name = "addButton";
            this.addButton.Size = new Size(87, 27);
            this.addButton.TabIndex = 1;
            this.addButton.Text = "Add...";
            this.addButton.Click += new EventHandler(this.AddButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.removeButton.Location = new Point(478, 45);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new Size(87, 27);
            this.removeButton.TabIndex = 2;
            this.removeButton.Text = "Remove";
            this.removeButton.Click += new EventHandler(this.RemoveButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(385, 270);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(87, 27);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(478, 270);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(87, 27);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // FolderLocationsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(577, 309);
            this.Controls.Add(this.folderList);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "LookupLocationForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Folder locations";
            this.ResumeLayout(false);
        }
    }
}
