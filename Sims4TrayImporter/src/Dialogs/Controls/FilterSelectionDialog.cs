/*
 * Collects conflict filters in a form whose array properties the caller sets before showing it.
 * OnLoad merges every type source into two parallel checked lists: a type on the left is checked
 * unless it is ignored, and a type on the right is checked when it is in OnlyWithResourceTypes. On
 * OK, OnFormClosing rebuilds the file list and the favourites from the left list, derives the
 * ignore set from its unchecked types, and takes the required types from the checks on the right.
 * The ItemCheck handler blocks changes to read-only types, and UpdateButtons keeps Remove and
 * Clear enabled only when there is something for them to act on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs.Controls
{
    /// <summary>
    /// Filters of the conflict view: the files to show, the resource types to keep (an unchecked
    /// type is ignored) and the types a conflict must include. The properties are read back after
    /// OK; every OK gives new arrays.
    /// </summary>
    internal class FilterSelectionDialog : Form
    {
        /// <summary>
        /// File paths; the Add button never adds a path already present under a case-insensitive
        /// comparison.
        /// </summary>
        private ListBox lbFiles;
        /// <summary>
        /// Left list: a checked type is kept, an unchecked one is ignored.
        /// </summary>
        private CheckedListBox clbTypes;
        /// <summary>
        /// Right list: a checked type must be part of a conflict.
        /// </summary>
        private CheckedListBox clbOnlyWith;
        private Button btnAddFiles, btnRemoveFiles, btnClearFiles, btnOk, btnCancel;

        public FilterSelectionDialog()
        {
            InitializeComponent();
        }

        public uint[] AllResourceTypes { get; set; }
        public uint[] IgnoreResourceTypes { get; set; }
        public uint[] OnlyWithResourceTypes { get; set; }
        /// <summary>
        /// After OK this holds every listed type, with its check state and read-only flag.
        /// </summary>
        public CheckedItem[] FavoriteResourceTypes { get; set; }
        public string[] FileNames { get; set; }

        /// <summary>
        /// As FindConflictsDialog: a modeless call that disallows multiples brings an open filter
        /// window to the front instead; modeless calls return None.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, bool showModal, bool allowMultiple)
        {
            // Only a modeless, single-instance call looks for another open instance; modal calls
            // and calls that allow multiples skip the search.
            if (!(showModal || allowMultiple))
            {
                // Excludes this instance, in case it is already open.
                var open = Application.OpenForms.OfType<FilterSelectionDialog>().FirstOrDefault(k => k != this);
                if (open != null)
                {
                    open.BringToFront();
                    return DialogResult.None;
                }
            }

            if (showModal)
                return ShowDialog(owner);

            Show(owner);
            return DialogResult.None;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Null and empty names are dropped; a null array gives an empty list.
            lbFiles.Items.AddRange((FileNames ?? Array.Empty<string>()).Where(k => !string.IsNullOrEmpty(k)).ToArray());

            // The list holds every type of the last scan plus those remembered or filtered before.
            var favorites = FavoriteResourceTypes ?? Array.Empty<CheckedItem>();
            var ignored = new HashSet<uint>(IgnoreResourceTypes ?? Array.Empty<uint>());
            var onlyWith = new HashSet<uint>(OnlyWithResourceTypes ?? Array.Empty<uint>());
            // Sorting by display text (type name, then hex value, ignoring case) gives both lists
            // the same order, so index i is the same type in each.
            var types = (AllResourceTypes ?? Array.Empty<uint>())
                .Concat(favorites.Select(k => k.Value)).Concat(ignored).Concat(onlyWith)
                .Distinct().OrderBy(k => new CheckedItem(k, false, false).ToString(), StringComparer.OrdinalIgnoreCase);

            foreach (var type in types)
            {
                // A type found only by the scan has no favourite entry, so it is not read-only.
                var fav = favorites.FirstOrDefault(k => k.Value == type);
                // The check comes from the ignore set, not from the favourite's IsChecked.
                var item = new CheckedItem(type, !ignored.Contains(type), fav?.IsReadOnly ?? false);
                clbTypes.Items.Add(item, item.IsChecked);
                clbOnlyWith.Items.Add(new CheckedItem(type, onlyWith.Contains(type), false), onlyWith.Contains(type));
            }
            UpdateButtons();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                FileNames = lbFiles.Items.Cast<string>().ToArray();
                // Every listed type is saved, checked or not, so the next OnLoad can rebuild the
                // whole list.
                var favorites = new CheckedItem[clbTypes.Items.Count];
                for (int i = 0; i < favorites.Length; i++)
                {
                    var item = (CheckedItem)clbTypes.Items[i];
                    // Reads GetItemChecked, because clicking changes the list's check state and
                    // not the item's IsChecked.
                    favorites[i] = new CheckedItem(item.Value, clbTypes.GetItemChecked(i), item.IsReadOnly);
                }
                FavoriteResourceTypes = favorites;
                // Example: five listed types with two unchecked give a two-element ignore array.
                IgnoreResourceTypes = favorites.Where(k => !k.IsChecked).Select(k => k.Value).ToArray();
                OnlyWithResourceTypes = clbOnlyWith.CheckedItems.Cast<CheckedItem>().Select(k => k.Value).ToArray();
            }
            base.OnFormClosing(e);
        }

        private void clbTypes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Setting NewValue back to CurrentValue cancels the change, so a read-only type keeps
            // its state.
            if (((CheckedItem)clbTypes.Items[e.Index]).IsReadOnly)
                e.NewValue = e.CurrentValue;
        }

        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog { Multiselect = true, Filter = StringsLocale.File_FilterPackage, Title = StringsLocale.Cmd_SelectFiles })
            {
                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;
                foreach (var file in ofd.FileNames)
                {
                    if (!lbFiles.Items.Cast<string>().Contains(file, StringComparer.OrdinalIgnoreCase))
                        lbFiles.Items.Add(file);
                }
            }
            UpdateButtons();
        }

        private void btnRemoveFiles_Click(object sender, EventArgs e)
        {
            // Copied to an array first, because removing items changes SelectedItems while it is
            // being enumerated.
            foreach (var item in lbFiles.SelectedItems.Cast<string>().ToArray())
                lbFiles.Items.Remove(item);
            UpdateButtons();
        }

        private void btnClearFiles_Click(object sender, EventArgs e)
        {
            lbFiles.Items.Clear();
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            btnRemoveFiles.Enabled = lbFiles.SelectedItems.Count > 0;
            btnClearFiles.Enabled = lbFiles.Items.Count > 0;
        }

        /// <summary>
        /// Lays out the file buttons and the file list across both columns on top, taking 35% of
        /// the spare height, and the two type lists side by side below, taking 65%.
        /// </summary>
        private void InitializeComponent()
        {
            lbFiles = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, HorizontalScrollbar = true, IntegralHeight = false };
            clbTypes = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            clbOnlyWith = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            btnAddFiles = new Button { Text = StringsLocale.Cmd_SelectFiles, AutoSize = true };
            btnRemoveFiles = new Button { Text = StringsLocale.Cmd_Remove, AutoSize = true };
            btnClearFiles = new Button { Text = StringsLocale.Cmd_Clear, AutoSize = true };
            btnOk = new Button { Text = StringsLocale.Dlg_BtnOk, DialogResult = DialogResult.OK, AutoSize = true };
            btnCancel = new Button { Text = StringsLocale.Dlg_BtnCancel, DialogResult = DialogResult.Cancel, AutoSize = true };

            lbFiles.SelectedIndexChanged += (s, e) => UpdateButtons();
            clbTypes.ItemCheck += clbTypes_ItemCheck;
            btnAddFiles.Click += btnAddFiles_Click;
            btnRemoveFiles.Click += btnRemoveFiles_Click;
            btnClearFiles.Click += btnClearFiles_Click;

            var fileButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, WrapContents = false };
            fileButtons.Controls.AddRange(new Control[] { btnAddFiles, btnRemoveFiles, btnClearFiles });
            var okButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, WrapContents = false };
            okButtons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 35));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 65));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.Controls.Add(fileButtons, 0, 0);
            layout.SetColumnSpan(fileButtons, 2);
            layout.Controls.Add(lbFiles, 0, 1);
            layout.SetColumnSpan(lbFiles, 2);
            layout.Controls.Add(new Label { Text = StringsLocale.DlgConflicts_ResTypes, AutoSize = true }, 0, 2);
            layout.Controls.Add(new Label { Text = StringsLocale.DlgConflicts_OnlySelected, AutoSize = true }, 1, 2);
            layout.Controls.Add(clbTypes, 0, 3);
            layout.Controls.Add(clbOnlyWith, 1, 3);
            layout.Controls.Add(okButtons, 0, 4);
            layout.SetColumnSpan(okButtons, 2);

            SuspendLayout();
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(560, 480);
            MinimumSize = new Size(400, 320);
            Controls.Add(layout);
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = StringsLocale.DlgConflicts_FiltersTitle;
            ResumeLayout(false);
        }
    }
}
