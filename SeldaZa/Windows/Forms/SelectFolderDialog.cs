/*
 * Shows a modal window that lists the sub-folders of one folder and returns the chosen folders.
 * ShowDialog picks a start folder and builds a private FolderPickerForm. On OK it copies the
 * form's Result into selectedPaths and the form's last folder into InitialDirectory;
 * RestoreDirectory puts back the InitialDirectory saved at open. Inside the form, LoadFolder is
 * the only code that changes the current folder, path box, Up button and list. Up, item
 * activation, Enter in the path box and New Folder all go through it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>
    /// Lets the user pick one folder, or several with <see cref="Multiselect"/>. The dialog lists
    /// the sub-folders of the current folder; double-click opens one, OK returns the selected
    /// folders (or the current folder when none is selected).
    /// </summary>
    public class SelectFolderDialog : Component
    {
        /// <summary>
        /// Never null: SelectedPath's setter and the OK result both store arrays, so readers need
        /// no null check.
        /// </summary>
        private string[] selectedPaths = new string[0];
        /// <summary>
        /// The InitialDirectory at open, put back when RestoreDirectory is set.
        /// </summary>
        private string initialDirectoryOnOpen;

        public SelectFolderDialog()
        {
        }

        public SelectFolderDialog(IContainer container) : this()
        {
            // A container owns and later disposes the component; null is allowed and skips the
            // add.
            container?.Add(this);
        }

        /// <summary>The folder shown first; when empty, the selected path's folder.</summary>
        [DefaultValue(null)]
        public string InitialDirectory { get; set; }

        /// <summary>When set, InitialDirectory is restored after the dialog closes.</summary>
        [DefaultValue(false)]
        public bool RestoreDirectory { get; set; }

        [DefaultValue(false)]
        public bool Multiselect { get; set; }

        [DefaultValue(true)]
        public bool ShowNewFolderButton { get; set; } = true;

        /// <summary>
        /// Whether the system's modern folder picker (with a pre-entered name) is used. This
        /// dialog is the library's own, so it is false.
        /// </summary>
        [Browsable(false)]
        public bool SupportModernDialog => false;

        [DefaultValue(null)]
        public object Tag { get; set; }

        /// <summary>The first selected folder.</summary>
        public string SelectedPath
        {
            // An empty string, not null, when nothing is selected.
            get => selectedPaths.Length > 0 ? selectedPaths[0] : string.Empty;
            // Null or empty clears the selection; any other value replaces all paths with that
            // one.
            set => selectedPaths = string.IsNullOrEmpty(value) ? new string[0] : new[] { value };
        }

        /// <summary>All selected folders; never null.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] SelectedPaths => (string[])selectedPaths.Clone();

        public DialogResult ShowDialog() => ShowDialog(null);

        public DialogResult ShowDialog(IWin32Window owner)
        {
            initialDirectoryOnOpen = InitialDirectory;
            // The start folder is the first of these that exists: InitialDirectory; SelectedPath
            // when it is a folder, else its parent; My Documents; the root of the current
            // directory. For example, an empty InitialDirectory and a SelectedPath of
            // "C:\Data\notes.txt" (a file) give "C:\Data".
            string start = InitialDirectory;
            if (string.IsNullOrEmpty(start) || !Directory.Exists(start))
            {
                string selected = SelectedPath;
                // Directory.Exists returns false for null or empty input, so a missing selection
                // falls through to the next step.
                start = Directory.Exists(selected) ? selected : SafeGetDirectoryName(selected);
            }
            if (string.IsNullOrEmpty(start) || !Directory.Exists(start))
            {
                start = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
            if (string.IsNullOrEmpty(start) || !Directory.Exists(start))
            {
                start = Path.GetPathRoot(Environment.CurrentDirectory);
            }

            using (var form = new FolderPickerForm(start, Multiselect, ShowNewFolderButton))
            {
                // Only a Form, or a Control inside a form, gives an owner to centre on. Any other
                // IWin32Window gets a form centred on screen with no owner.
                var owningForm = owner as Form ?? (owner as Control)?.FindForm();
                form.StartPosition = owningForm != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                DialogResult result = owningForm != null ? form.ShowDialog(owningForm) : form.ShowDialog();
                // Cancel or closing the window leaves selectedPaths unchanged.
                if (result == DialogResult.OK)
                {
                    selectedPaths = form.Result;
                    if (!RestoreDirectory)
                    {
                        // The next opening starts in the folder the user was in when pressing OK.
                        InitialDirectory = form.CurrentFolder;
                    }
                }
                // Runs after both OK and Cancel, so with RestoreDirectory set, InitialDirectory
                // reads the same after the dialog as before.
                if (RestoreDirectory)
                {
                    InitialDirectory = initialDirectoryOnOpen;
                }
                return result;
            }
        }

        private static string SafeGetDirectoryName(string path)
        {
            // Returns null for empty input or when Path.GetDirectoryName throws ArgumentException;
            // the caller treats null as a reason to try the next fallback.
            try { return string.IsNullOrEmpty(path) ? null : Path.GetDirectoryName(path); }
            catch (ArgumentException) { return null; }
        }

        /// <summary>
        /// The window has a path box and Up button on top, the folder list in the middle and the
        /// buttons at the bottom.
        /// </summary>
        private sealed class FolderPickerForm : Form
        {
            private readonly TextBox tbPath;
            private readonly ListView lvFolders;
            private readonly Button btnUp, btnNewFolder, btnOK, btnCancel;

            public FolderPickerForm(string start, bool multiselect, bool showNewFolder)
            {
                Text = multiselect ? "Select Folders" : "Select Folder";
                ShowInTaskbar = false;
                MinimizeBox = false;
                MaximizeBox = false;
                Size = new Size(520, 420);
                MinimumSize = new Size(360, 280);
                Font = SystemFonts.MessageBoxFont;

                tbPath = new TextBox { Dock = DockStyle.Fill };
                btnUp = new Button { Text = "Up", AutoSize = true, Dock = DockStyle.Right };
                btnUp.Click += (s, e) =>
                {
                    // GetParent returns null at a root, where the button is disabled anyway.
                    var parent = Directory.GetParent(CurrentFolder);
                    if (parent != null) LoadFolder(parent.FullName);
                };
                // The height holds the text box's preferred height plus the panel's 4-pixel top
                // and bottom padding.
                var top = new Panel { Dock = DockStyle.Top, Height = tbPath.PreferredHeight + 8, Padding = new Padding(8, 4, 8, 4) };
                top.Controls.Add(tbPath);
                // Added after the fill-docked text box, btnUp docks first and takes the right
                // edge; the text box fills what is left.
                top.Controls.Add(btnUp);

                lvFolders = new ListView
                {
                    Dock = DockStyle.Fill,
                    View = View.List,
                    MultiSelect = multiselect,
                    HideSelection = false,
                    Sorting = SortOrder.Ascending,
                };
                lvFolders.ItemActivate += (s, e) =>
                {
                    // ItemActivate fires on double-click or Enter on the list. It opens only a
                    // single selected folder, so with several selected nothing happens.
                    if (lvFolders.SelectedItems.Count == 1) LoadFolder((string)lvFolders.SelectedItems[0].Tag);
                };
                var middle = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 0, 8, 0) };
                middle.Controls.Add(lvFolders);

                // A button with a DialogResult closes the modal form with that result, which
                // ShowDialog then returns.
                btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 80 };
                btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 80 };
                btnNewFolder = new Button { Text = "New Folder", AutoSize = true, Visible = showNewFolder };
                btnNewFolder.Click += (s, e) => CreateFolder();
                var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(8) };
                // The right-to-left flow puts Cancel at the right edge, OK beside it and New
                // Folder leftmost.
                bottom.Controls.AddRange(new Control[] { btnCancel, btnOK, btnNewFolder });

                // WinForms docks the last-added control first, so top and bottom claim their edges
                // before the fill-docked middle panel gets the rest.
                Controls.Add(middle);
                Controls.Add(top);
                Controls.Add(bottom);
                AcceptButton = btnOK;
                CancelButton = btnCancel;
                // Fills the list before the form is shown; ShowDialog only passes a start folder
                // that it checked exists.
                LoadFolder(start);
            }

            public string CurrentFolder { get; private set; }

            /// <summary>Enter in the path box opens the typed folder instead of pressing OK.</summary>
            protected override bool ProcessDialogKey(Keys keyData)
            {
                // Enter in the path box is consumed in both cases by returning true, so it never
                // reaches AcceptButton and closes the dialog. A path that does not exist does
                // nothing.
                if (keyData == Keys.Enter && tbPath.Focused)
                {
                    if (Directory.Exists(tbPath.Text)) LoadFolder(tbPath.Text);
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }

            /// <summary>The selected sub-folders, or the current folder.</summary>
            public string[] Result =>
                lvFolders.SelectedItems.Count > 0
                    ? lvFolders.SelectedItems.Cast<ListViewItem>().Select(k => (string)k.Tag).ToArray()
                    : new[] { CurrentFolder };

            private void LoadFolder(string path)
            {
                string[] folders;
                try
                {
                    // Listing comes first, so on failure the warning is shown and the current
                    // folder, path box and list stay as they were.
                    folders = Directory.GetDirectories(path);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // GetFullPath gives an absolute path, which the path box, Up and Result all use.
                CurrentFolder = Path.GetFullPath(path);
                tbPath.Text = CurrentFolder;
                // Up is disabled at a root.
                btnUp.Enabled = Directory.GetParent(CurrentFolder) != null;
                // BeginUpdate and EndUpdate make the list redraw once for the whole refill.
                lvFolders.BeginUpdate();
                lvFolders.Items.Clear();
                // Folders whose names start with "." are left out. Each item's Tag keeps the full
                // path, which Result and ItemActivate read; Sorting orders the items by name.
                lvFolders.Items.AddRange(folders
                    .Where(k => !Path.GetFileName(k).StartsWith(".", StringComparison.Ordinal))
                    .Select(k => new ListViewItem(Path.GetFileName(k)) { Tag = k }).ToArray());
                lvFolders.EndUpdate();
            }

            private void CreateFolder()
            {
                string name = "New Folder";
                string path = Path.Combine(CurrentFolder, name);
                // The first free name is used: "New Folder", then "New Folder (2)", "New Folder
                // (3)" and so on.
                for (int i = 2; Directory.Exists(path); i++)
                {
                    path = Path.Combine(CurrentFolder, name + " (" + i + ")");
                }
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Reloading lists the new folder. Its Tag comes from listing the same
                // CurrentFolder that path was built from, so the search below can match it.
                LoadFolder(CurrentFolder);
                var item = lvFolders.Items.Cast<ListViewItem>().FirstOrDefault(k => (string)k.Tag == path);
                if (item != null)
                {
                    // Clearing first makes the new folder the only selection even with
                    // Multiselect, so pressing OK right away returns just that folder.
                    lvFolders.SelectedItems.Clear();
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
        }
    }
}
