using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuickJump.Properties;

namespace QuickJump
{
    /// <summary>
    /// The lookup window. Typing searches the folder index, an empty box shows the recent list, and
    /// Enter or a double click opens the chosen folder with the opener set in the options.
    /// </summary>
    internal sealed class FavoritesForm : BaseForm
    {
        private readonly AppSession session;
        private readonly ISupport search;
        private readonly FavoritesModel model;
        private readonly WatchEventSink sink;
        private readonly ReadOnlyCollection<Candidate> recent;
        private readonly LookupSettings layout;
        private readonly Func<bool> isIndexing;
        private readonly DirectoryChecker driveChecker;
        private readonly AuthService authService;
        private Candidate chosen;
        private IContainer components;
        private TextBox searchBox;
        private ListView resultList;
        private ColumnHeader nameColumn;
        private ColumnHeader pathColumn;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ContextMenuStrip lookupMenu;
        private Timer statusTimer;

        internal FavoritesForm(AppSession session, ISupport search, FavoritesModel model, WatchEventSink sink,
            ReadOnlyCollection<Candidate> recent, LookupSettings layout, Func<bool> isIndexing, bool driveCheck,
            AuthService authService)
        {
            this.session = session;
            this.search = search;
            this.model = model;
            this.sink = sink;
            this.recent = recent;
            this.layout = layout;
            this.isIndexing = isIndexing;
            this.driveChecker = driveCheck ? new DirectoryChecker() : null;
            this.authService = authService;
            InitializeComponent();
            Icon = ImageResources.LoadIcon();
            resultList.Font = new Font(resultList.Font.FontFamily, layout.FontSize);
            Opacity = (100 - layout.Transparency) / 100.0;
            SetPlacement(layout.Placement);
            ShowResults(recent);
            UpdateStatus();
        }

        internal Candidate GetChosen()
        {
            return chosen;
        }

        internal string GetSearchText()
        {
            return searchBox.Text;
        }

        internal LookupSettings GetLookupSettings()
        {
            return new LookupSettings { Placement = GetPlacement(), FontSize = layout.FontSize, Transparency = layout.Transparency };
        }

        private void Search()
        {
            string text = searchBox.Text;
            if (text.Trim().Length == 0)
            {
                ShowResults(recent);
                return;
            }
            List<Candidate> found = search.FindEntries(text).GetEntries();
            using (CacheManager cache = new CacheManager())
            {
                cache.SortEntries(text, found);
            }
            ShowResults(found);
        }

        /// <summary>
        /// The folder chosen before for this search text is selected again, otherwise the first.
        /// </summary>
        private void ShowResults(IEnumerable<Candidate> candidates)
        {
            string preferred = model.GetChosenPath(searchBox.Text);
            resultList.BeginUpdate();
            resultList.Items.Clear();
            foreach (Candidate candidate in candidates)
                resultList.Items.Add(new ListViewItem(new[] { candidate.GetName(), candidate.GetFilePath() }) { Tag = candidate });
            resultList.EndUpdate();
            ListViewItem selected = resultList.Items.Cast<ListViewItem>().FirstOrDefault(item => ((Candidate)item.Tag).GetFilePath() == preferred)
                ?? resultList.Items.Cast<ListViewItem>().FirstOrDefault();
            if (selected != null)
            {
                selected.Selected = true;
                selected.Focused = true;
                selected.EnsureVisible();
            }
        }

        private Candidate GetSelected()
        {
            return resultList.SelectedItems.Count == 0 ? null : (Candidate)resultList.SelectedItems[0].Tag;
        }

        /// <summary>
        /// A folder on a drive that is not ready stays; one that is gone leaves the index.
        /// </summary>
        private void OpenChosen()
        {
            Candidate candidate = GetSelected();
            if (candidate == null)
                return;
            if (driveChecker != null && !driveChecker.IsDriveReady(candidate.GetFilePath()))
            {
                statusLabel.Text = "The drive of this folder is not ready.";
                return;
            }
            if (!Directory.Exists(candidate.GetFilePath()))
            {
                sink.RemoveEntry(candidate.GetFilePath());
                resultList.SelectedItems[0].Remove();
                statusLabel.Text = "The folder no longer exists and has left the index.";
                return;
            }
            try
            {
                // The opener saved in the options, or the default when it is unknown or not usable.
                NamedItem opener = OpenerCatalog.Instance.GetOpeners().FirstOrDefault(item => item.Title() == Settings.Default.FolderOpenerName && item.IsAvailable());
                (opener ?? OpenerCatalog.Instance.GetDefaultOpener()).OpenPath(candidate.GetFilePath());
            }
            catch (Exception ex)
            {
                AppSession.ShowError(this, ex.Message);
                return;
            }
            chosen = candidate;
            DialogResult = DialogResult.OK;
        }

        private void RunFavorite(uint index)
        {
            Candidate candidate = GetSelected();
            if (candidate != null)
                session.TryRunFavorite(index, new PathFormat(candidate.GetName(), candidate.GetFilePath()), this);
        }

        private void UpdateStatus()
        {
            var parts = new List<string>();
            if (isIndexing())
                parts.Add("Indexing...");
            if (!authService.IsRegistered())
                parts.Add(string.Format(CultureInfo.CurrentCulture, "Evaluation: {0} days left", authService.GetDaysLeft()));
            statusLabel.Text = string.Join("   ", parts);
        }

        private void FavoritesForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                OpenChosen();
            else if (e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.Cancel;
            else if (e.Control && e.KeyCode >= Keys.D1 && e.KeyCode <= Keys.D5)
                RunFavorite((uint)(e.KeyCode - Keys.D0));
            else if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && searchBox.Focused && resultList.Items.Count > 0)
            {
                int index = resultList.SelectedIndices.Count == 0 ? 0 : resultList.SelectedIndices[0] + (e.KeyCode == Keys.Down ? 1 : -1);
                index = Math.Max(0, Math.Min(resultList.Items.Count - 1, index));
                resultList.Items[index].Selected = true;
                resultList.Items[index].EnsureVisible();
            }
            else
                return;
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.searchBox = new TextBox();
            this.resultList = new ListView();
            this.nameColumn = new ColumnHeader();
            this.pathColumn = new ColumnHeader();
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.lookupMenu = new ContextMenuStrip(this.components);
            this.statusTimer = new Timer(this.components);
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // searchBox
            // 
            this.searchBox.Dock = DockStyle.Top;
            this.searchBox.Name = "searchBox";
            this.searchBox.TabIndex = 0;
            this.searchBox.TextChanged += (sender, e) => Search();
            // 
            // resultList
            // 
            this.resultList.ContextMenuStrip = this.lookupMenu;
            this.resultList.Columns.AddRange(new ColumnHeader[] { this.nameColumn, this.pathColumn });
            this.resultList.Dock = DockStyle.Fill;
            this.resultList.FullRowSelect = true;
            this.resultList.HeaderStyle = ColumnHeaderStyle.None;
            this.resultList.HideSelection = false;
            this.resultList.MultiSelect = false;
            this.resultList.Name = "resultList";
            this.resultList.TabIndex = 1;
            this.resultList.View = View.Details;
            this.resultList.DoubleClick += (sender, e) => OpenChosen();
            this.nameColumn.Width = 180;
            this.pathColumn.Width = 400;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.Add(this.statusLabel);
            this.statusStrip.Name = "statusStrip";
            this.statusLabel.Name = "statusLabel";
            // 
            // lookupMenu
            // 
            this.lookupMenu.Items.Add("Folder locations...", null, (sender, e) => session.ShowFolderLocations(this));
            this.lookupMenu.Items.Add("Options...", null, (sender, e) => session.ShowOptions(this));
            this.lookupMenu.Items.Add("Import settings...", null, (sender, e) => session.ShowImportSettings(this));
            this.lookupMenu.Items.Add("Rebuild index", null, (sender, e) => session.ClearCache());
            this.lookupMenu.Items.Add("About...", null, (sender, e) => session.ShowAboutBox(this));
            this.lookupMenu.Name = "lookupMenu";
            // 
            // statusTimer
            // 
            this.statusTimer.Enabled = true;
            this.statusTimer.Interval = 1000;
            this.statusTimer.Tick += (sender, e) => UpdateStatus();
            // 
            // FavoritesForm
            // 
            this.ClientSize = new Size(600, 360);
            this.ContextMenuStrip = this.lookupMenu;
            this.Controls.Add(this.resultList);
            this.Controls.Add(this.searchBox);
            this.Controls.Add(this.statusStrip);
            this.KeyPreview = true;
            this.Name = "LookupFolderForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = AppHost.GetInstance().GetProductName();
            this.TopMost = true;
            this.KeyDown += new KeyEventHandler(this.FavoritesForm_KeyDown);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
