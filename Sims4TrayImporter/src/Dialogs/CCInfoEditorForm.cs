/*
 * Edits a CCInfoEditorDialog through a form that copies the dialog's fields into its controls in
 * the constructor and copies them back in OnFormClosing, but only when the result is OK. Before
 * any field is written, every URL line is checked, so a bad URL leaves the dialog object untouched
 * and keeps the form open. The creator and collection combos offer the distinct names from the
 * dialog's lists but accept free text. On OK each typed name is resolved to a listed entry, the
 * previous object or a new one. Blank text becomes null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// Edits the store values of one custom-content resource. The fields are read from the dialog
    /// object when the form opens and written back to it only on OK; saving to the store is left
    /// to the caller.
    /// </summary>
    internal class CCInfoEditorForm : Form
    {
        /// <summary>
        /// Shared with the caller, which reads the edited values from it after the form closes.
        /// </summary>
        private readonly CCInfoEditorDialog _dlg;
        private TextBox tbName, tbObjectName, tbCategory, tbType, tbUrls;
        private ComboBox cbCreator, cbCollection;
        private PictureBox pbThumbnail;
        private Label lbKey;
        private Button btnOk, btnCancel;

        public CCInfoEditorForm(CCInfoEditorDialog dlg)
        {
            _dlg = dlg;
            InitializeComponent();

            // Shows the key and the file name on two lines, or only the file name when Key is
            // null.
            lbKey.Text = (dlg.Key != null ? dlg.Key.ToString() + Environment.NewLine : "") + dlg.FileName;
            tbName.Text = dlg.Name;
            tbObjectName.Text = dlg.ObjectName;
            tbCategory.Text = dlg.ObjectCategory;
            tbType.Text = dlg.ObjectType;
            // A stored CreatorName is preferred over the name of the Creator object, so a
            // free-text name shows even without a matching entry.
            FillCombo(cbCreator, dlg.Creators, dlg.CreatorName ?? dlg.Creator?.Name);
            FillCombo(cbCollection, dlg.Collections, dlg.CollectionName ?? dlg.Collection?.Name);
            // Null URLs are skipped; a null list gives an empty box.
            tbUrls.Lines = dlg.Urls?.Where(k => k != null).Select(k => k.ToString()).ToArray() ?? Array.Empty<string>();
            // Only the first non-null thumbnail is shown; with none, the picture box is hidden.
            pbThumbnail.Image = dlg.Thumbnails?.FirstOrDefault(k => k != null);
            pbThumbnail.Visible = pbThumbnail.Image != null;
        }

        /// <summary>
        /// Null lists and null names are skipped and a repeated name is listed once; the text is
        /// set afterwards, so the current name shows even when it is not in the list.
        /// </summary>
        private static void FillCombo<T>(ComboBox combo, List<T> infos, string name) where T : CCUrlListInfo
        {
            if (infos != null)
                combo.Items.AddRange(infos.Where(k => k?.Name != null).Select(k => (object)k.Name).Distinct().ToArray());
            combo.Text = name ?? "";
        }

        /// <summary>
        /// One URL per line; blank lines are dropped. A line that is no absolute URL keeps the form
        /// open with that line selected.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancel skips all copying, leaving the dialog object as it was.
            if (DialogResult == DialogResult.OK)
            {
                var urls = new List<Uri>();
                foreach (var line in tbUrls.Lines.Select(k => k.Trim()).Where(k => k.Length > 0))
                {
                    if (!Uri.TryCreate(line, UriKind.Absolute, out var uri))
                    {
                        // Finds the first occurrence of the trimmed line in the whole text; if it
                        // is not found, Math.Max moves the selection start to 0.
                        int start = tbUrls.Text.IndexOf(line, StringComparison.Ordinal);
                        tbUrls.Select(Math.Max(0, start), line.Length);
                        tbUrls.Focus();
                        // Nothing has been written to _dlg yet, so cancelling here keeps the old
                        // values intact.
                        e.Cancel = true;
                        return;
                    }
                    urls.Add(uri);
                }

                _dlg.Name = NullIfBlank(tbName.Text);
                _dlg.ObjectName = NullIfBlank(tbObjectName.Text);
                _dlg.ObjectCategory = NullIfBlank(tbCategory.Text);
                _dlg.ObjectType = NullIfBlank(tbType.Text);
                _dlg.CreatorName = NullIfBlank(cbCreator.Text);
                // Lookup order: the first listed creator with exactly the typed name, else the
                // previous Creator if its name still matches, else a new CCCreatorInfo built from
                // the name; a blank box gives null.
                _dlg.Creator = _dlg.CreatorName == null ? null
                    : _dlg.Creators?.FirstOrDefault(k => k?.Name == _dlg.CreatorName)
                      ?? (_dlg.Creator?.Name == _dlg.CreatorName ? _dlg.Creator : new CCCreatorInfo(_dlg.CreatorName));
                _dlg.CollectionName = NullIfBlank(cbCollection.Text);
                // Resolved the same way as the creator, using the collection list.
                _dlg.Collection = _dlg.CollectionName == null ? null
                    : _dlg.Collections?.FirstOrDefault(k => k?.Name == _dlg.CollectionName)
                      ?? (_dlg.Collection?.Name == _dlg.CollectionName ? _dlg.Collection : new CCCollectionInfo(_dlg.CollectionName));
                // Replaces the list with the parsed URIs in line order; an empty box gives an
                // empty list rather than null.
                _dlg.Urls = urls;
            }
            base.OnFormClosing(e);
        }

        private static string NullIfBlank(string s)
        {
            // Example: "  abc " becomes "abc"; "   " and null both become null.
            return string.IsNullOrWhiteSpace(s) ? null : s.Trim();
        }

        /// <summary>
        /// Builds a two-column table with auto-sized labels on the left and stretching editors on
        /// the right; only the URL row takes the spare height. Because the URL box accepts Return,
        /// Enter inside it adds a line instead of pressing OK.
        /// </summary>
        private void InitializeComponent()
        {
            lbKey = new Label { AutoSize = true, Dock = DockStyle.Fill };
            tbName = new TextBox { Dock = DockStyle.Fill };
            tbObjectName = new TextBox { Dock = DockStyle.Fill };
            tbCategory = new TextBox { Dock = DockStyle.Fill };
            tbType = new TextBox { Dock = DockStyle.Fill };
            cbCreator = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown };
            cbCollection = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown };
            tbUrls = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsReturn = true };
            pbThumbnail = new PictureBox { Size = new Size(96, 96), SizeMode = PictureBoxSizeMode.Zoom };
            btnOk = new Button { Text = StringsLocale.Dlg_BtnOk, DialogResult = DialogResult.OK, AutoSize = true };
            btnCancel = new Button { Text = StringsLocale.Dlg_BtnCancel, DialogResult = DialogResult.Cancel, AutoSize = true };

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            void AddRow(string label, Control control, SizeType sizeType = SizeType.AutoSize)
            {
                layout.RowStyles.Add(sizeType == SizeType.Percent ? new RowStyle(SizeType.Percent, 100) : new RowStyle(SizeType.AutoSize));
                layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, layout.RowStyles.Count - 1);
                layout.Controls.Add(control, 1, layout.RowStyles.Count - 1);
            }
            AddRow("", pbThumbnail);
            AddRow(StringsLocale.Column_FileName, lbKey);
            AddRow(StringsLocale.Name, tbName);
            AddRow(StringsLocale.Object, tbObjectName);
            AddRow(StringsLocale.Category, tbCategory);
            AddRow(StringsLocale.Type, tbType);
            AddRow(StringsLocale.Creator, cbCreator);
            AddRow("Set", cbCollection);
            AddRow(StringsLocale.Homepages, tbUrls, SizeType.Percent);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, WrapContents = false, Padding = new Padding(4) };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            SuspendLayout();
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(520, 460);
            MinimumSize = new Size(360, 360);
            Controls.Add(layout);
            Controls.Add(buttons);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = StringsLocale.CCInfos;
            ResumeLayout(false);
        }
    }
}
