using Sims4.GameData.PackageHelper;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// Lets the user pick the game folders (Data\Client, the delta and the pack folders) whose
    /// Client*Build?.package files the content index is built from. Every folder starts checked.
    /// </summary>
    internal class RebuildIndexDialog
    {
        public string[] SelectedPaths { get; private set; } = new string[0];

        /// <summary>
        /// Returns true when the user confirmed; SelectedPaths then holds the checked folders.
        /// </summary>
        public bool ShowDialog(Form owner)
        {
            using (var form = new Form())
            using (var list = new CheckedListBox())
            using (var panel = new FlowLayoutPanel())
            using (var btnOk = new Button())
            using (var btnCancel = new Button())
            {
                form.Text = StringsLocale.Main_MenuRebuildIndex;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowInTaskbar = false;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ClientSize = new Size(480, 320);

                list.Dock = DockStyle.Fill;
                list.CheckOnClick = true;
                list.IntegralHeight = false;
                foreach (var path in GetGameFolders())
                {
                    list.Items.Add(path, true);
                }

                btnOk.Text = StringsLocale.Cmd_Rebuild;
                btnOk.DialogResult = DialogResult.OK;
                btnOk.AutoSize = true;
                btnCancel.Text = StringsLocale.Cmd_Cancel;
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.AutoSize = true;

                panel.Dock = DockStyle.Bottom;
                panel.AutoSize = true;
                panel.FlowDirection = FlowDirection.RightToLeft;
                panel.Controls.Add(btnCancel);
                panel.Controls.Add(btnOk);

                form.Controls.Add(list);
                form.Controls.Add(panel);
                form.AcceptButton = btnOk;
                form.CancelButton = btnCancel;

                if (form.ShowDialog(owner) != DialogResult.OK)
                {
                    return false;
                }
                SelectedPaths = list.CheckedItems.Cast<string>().ToArray();
                return true;
            }
        }

        /// <summary>
        /// The install folders the index builder scans; a folder that cannot be listed (no game,
        /// no Delta folder) ends the list there.
        /// </summary>
        private static List<string> GetGameFolders()
        {
            var folders = new List<string>();
            try
            {
                foreach (var path in ResourceFinder3.GetGameDirectories(GameDirectories.Common | GameDirectories.Deltas | GameDirectories.Packs))
                {
                    if (Directory.Exists(path))
                        folders.Add(path);
                }
            }
            catch (Exception)
            {
            }
            return folders;
        }
    }
}
