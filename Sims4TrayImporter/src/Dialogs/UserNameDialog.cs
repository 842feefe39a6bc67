/*
 * Shows a small modal window where the user picks or types a name. On OK, it stores the trimmed
 * name in UserName and in the saved application settings. The suggestions come from one query over
 * the cache's loaded items, run before the window is built.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sims4TrayImporter.Controls;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// Options > Change user name: the name the "Me / Others" filter compares with the creator and
    /// modifier names of the items. The list offers the names found in the loaded items, the most
    /// frequent first; any other name can be typed.
    /// </summary>
    internal class UserNameDialog
    {
        public ContentListCommonCache CommonCache { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// True when the user confirmed; UserName then holds the chosen name (null when blank), also
        /// saved in Settings.UserName.
        /// </summary>
        public bool ShowDialog(IWin32Window owner)
        {
            // A name set by the caller wins over the one in the cache's filter options; with
            // neither, the box starts empty.
            var current = UserName ?? CommonCache?.FilterOptions?.UserName;
            // Null caches, items, metadata and blank names are skipped. Both fields of an item are
            // counted, so one person as creator and modifier counts twice. Grouping is
            // case-sensitive, but ties are ordered by name ignoring case. For example, a name on
            // three items and another on one list in that order.
            var names = (CommonCache?.LoadedItemsCache?.ToArray() ?? new Sims4.UserData.TrayItem[0])
                .Select(k => k?.Metadata)
                .Where(k => k != null)
                .SelectMany(k => new[] { k.CreatorName, k.ModifierName })
                .Where(k => !string.IsNullOrWhiteSpace(k))
                .GroupBy(k => k)
                .OrderByDescending(k => k.Count()).ThenBy(k => k.Key, StringComparer.CurrentCultureIgnoreCase)
                .Select(k => k.Key)
                .ToArray();

            using (var form = new Form
            {
                Text = StringsLocale.DlgUserName_Caption,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                ClientSize = new Size(360, 170),
                Padding = new Padding(12),
            })
            {
                var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
                layout.Controls.Add(new Label { Text = StringsLocale.DlgUserName_Text1, AutoSize = true, MaximumSize = new Size(336, 0) });
                // DropDown style accepts any typed text, not only list entries.
                var combo = new ComboBox { Width = 336, DropDownStyle = ComboBoxStyle.DropDown, Text = current ?? "" };
                combo.Items.AddRange(names);
                layout.Controls.Add(combo);
                layout.Controls.Add(new Label { Text = StringsLocale.DlgUserName_Text2, AutoSize = true, MaximumSize = new Size(336, 0) });
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                var btnCancel = new Button { Text = StringsLocale.Dlg_BtnCancel, DialogResult = DialogResult.Cancel, AutoSize = true };
                var btnOk = new Button { Text = StringsLocale.Dlg_BtnOk, DialogResult = DialogResult.OK, AutoSize = true };
                buttons.Controls.Add(btnCancel);
                buttons.Controls.Add(btnOk);
                form.Controls.Add(layout);
                form.Controls.Add(buttons);
                form.AcceptButton = btnOk;
                form.CancelButton = btnCancel;
                if (form.ShowDialog(owner) != DialogResult.OK)
                {
                    return false;
                }
                // Blank or whitespace-only text becomes null, which clears the stored name;
                // otherwise surrounding spaces are removed.
                UserName = string.IsNullOrWhiteSpace(combo.Text) ? null : combo.Text.Trim();
                // Saved only on OK; Cancel leaves both the property and the settings unchanged.
                Properties.Settings.Default.UserName = UserName;
                Properties.Settings.Default.Save();
                return true;
            }
        }
    }
}
