/*
 * Lets the user pick a content index, then save, merge or install it. The index comes from a file,
 * from the installed index, or from a new build. Three panels inside panelTasks act as pages, and
 * SwitchTasks shows one at a time. The Main page picks the index, stores it in the catalog field
 * and turns on the action buttons, so a pick must happen before any action has an index to use.
 * The text of lbPathValue is shown to the user and is also state: the "<new>" marker changes the
 * default name that GetFileName builds for saving.
 */
using Sims4TrayImporter.Helpers;
using System;
using System.IO;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    public partial class ContentIndexManagerForm : Form
    {
        #region Fields
        /// <summary>
        /// The current index shared by every action handler; open, load, new and merge replace it,
        /// and a failed open sets it to null.
        /// </summary>
        private MtxCatalog catalog;
        #endregion

        public ContentIndexManagerForm()
        {
            InitializeComponent();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog open = new OpenFileDialog())
            {
                open.Filter =
                    $"MTX Catalog|*.mtxCatalog|" +
                    $"{StringsLocale.FilterText}|Json|*.json|" +
                    $"Json (Minimal)|*.json";

                // FilterIndex is 1-based, so 2 preselects the entry built from
                // StringsLocale.FilterText, right after MTX Catalog.
                open.FilterIndex = 2;
                open.DefaultExt = ".txt";

                // Process input if the user clicked OK.
                if (open.ShowDialog(this) == DialogResult.OK)
                {
                    // The path is shown before loading, so it stays visible even when the file
                    // cannot be read.
                    lbPathValue.Text = open.FileName;
                    layoutPath.Visible = true;
                    try
                    {
                        // The loader returns null for a file it cannot read.
                        MtxCatalog cat = new MtxCatalogLoader().Load(open.FileName) ?? throw new InvalidDataException();
                        ToggleButtons(true, true);
                        catalog = cat;
                        // Returning here skips the failure tail below, which would clear the index
                        // just stored.
                        SwitchTasks(Task.Actions);
                        return;
                    }
                    catch
                    {
                        ToggleButtons(false, false);
                    }
                    // Reached only after a failed load: the old index is dropped and the Actions
                    // page opens with every button disabled.
                    catalog = null;
                    SwitchTasks(Task.Actions);
                }
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            // On null nothing changes and the dialog stays on the Main page.
            MtxCatalog cat = CatalogHelper.GetOrDefault(false);
            if (cat != null)
            {
                lbPathValue.Text = CatalogHelper.GetPath(false, out bool _);
                layoutPath.Visible = true;
                // Only Save As is enabled for the installed index; Merge, Merge With and Install
                // stay off.
                ToggleButtons(true, false);
                catalog = cat;
                SwitchTasks(Task.Actions);
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            MtxCatalog cat = CatalogHelper.RebuildCatalogOnly(this);
            if (cat != null)
            {
                layoutPath.Visible = false;
                // "<new>" is the marker GetFileName checks to build a dated default name; the path
                // row is hidden because no file exists yet.
                lbPathValue.Text = "<new>";
                ToggleButtons(true, true);
                catalog = cat;
                SwitchTasks(Task.Actions);
            }
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            SwitchTasks(Task.Actions);
        }

        /// <summary>
        /// Save As is switched on its own flag; the three other actions always share one flag.
        /// </summary>
        private void ToggleButtons(bool saveEnaled, bool othersEnabled)
        {
            btnSave.Enabled = saveEnaled;
            btnMerge.Enabled = othersEnabled;
            btnMergeWith.Enabled = othersEnabled;
            btnInstall.Enabled = othersEnabled;
        }

        private void SwitchTasks(Task task)
        {
            layoutMain.Visible = task == Task.Main;
            layoutWhatToDo.Visible = task == Task.Actions;
            layoutOptions.Visible = task == Task.Options;
            // Continue's visibility and enabled state are set together from the path label on
            // every page switch.
            btnContinue.Visible = btnContinue.Enabled = lbPathValue.Text != null;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // Merge and Merge With come here with their result, under the merged name.
                dialog.FileName = GetFileName(merged: sender == btnMerge);
                dialog.Filter =
                    $"MTX Catalog|*.mtxCatalog|" +
                    $"{StringsLocale.FilterText}|Json|*.json|" +
                    $"Json (Minimal)|*.json";

                dialog.FilterIndex = 2;
                dialog.DefaultExt = ".txt";

                // Process input if the user clicked OK.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    MtxCatalogWriter writer = new MtxCatalogWriter(MtxCatalogWriterOptions.None);
                    // FilterIndex is 1-based and follows the filter entries (MTX Catalog, Text,
                    // Json, Json minimal); an index outside them falls back to MTXCatalog.
                    int index = (int)CatalogHelper.GetFormat(dialog.FilterIndex);

                    // PreferLongForm replaces the None passed to the constructor, so the main file
                    // is written in long form.
                    writer.Options = MtxCatalogWriterOptions.PreferLongForm;
                    writer.Save(dialog.FileName, catalog, (MtxCatalogFormat)index);
                    // A lite copy is written only for the MTXCatalog and Json formats, and only
                    // when the separate-lite choice is checked, which it is by default.
                    if ((index == (int)MtxCatalogFormat.MTXCatalog || index == (int)MtxCatalogFormat.Json) &&
                        choiceSaveSeparateLite.Checked)
                    {
                        // WriteLessMetadata is added on top of PreferLongForm, so the second file
                        // keeps long form but carries less metadata.
                        writer.Options |= MtxCatalogWriterOptions.WriteLessMetadata;
                        writer.Save(GetLiteFileName(dialog.FileName), catalog, (MtxCatalogFormat)index);
                    }
                }
            }
        }

        private void btnMerge_Click(object sender, EventArgs e)
        {
            // The loaded index goes into the installed ContentIndex.txt, as MergeCatalogs merges a
            // chosen index into it.
            string path = CatalogHelper.GetPath(false, out bool _);
            // A null path passes null on to Merge, which shows the error message instead of
            // merging.
            Merge(path == null ? null : new MtxCatalogLoader().Load(path), catalog);
        }

        private void btnMergeWith_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog open = new OpenFileDialog())
            {
                open.Filter =
                    $"MTX Catalog|*.mtxCatalog|" +
                    $"{StringsLocale.FilterText}|Json|*.json|" +
                    $"Json (Minimal)|*.json";

                open.FilterIndex = 2;
                if (open.ShowDialog(this) == DialogResult.OK)
                {
                    // Here the loaded index is the destination and the chosen file is the source;
                    // if the loader returns null, Merge reports the error.
                    Merge(catalog, new MtxCatalogLoader().Load(open.FileName));
                }
            }
        }

        /// <summary>
        /// Merges source into destination (which keeps the result; source is used up), makes it the
        /// loaded index and offers it for saving under the merged name.
        /// </summary>
        private void Merge(MtxCatalog destination, MtxCatalog source)
        {
            if (destination == null || source == null)
            {
                MessageBox.Show(this, "Cannot read the index to merge with!");
                return;
            }
            new MtxCatalogBuilder().MergeWith(destination, source);
            catalog = destination;
            // Passing btnMerge as sender makes the save dialog suggest the merged file name.
            btnSave_Click(btnMerge, EventArgs.Empty);
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            if (catalog != null)
                CatalogHelper.InstallCatalog(catalog);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            SwitchTasks(Task.Main);
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            SwitchTasks(Task.Options);
        }

        private string GetFileName(bool merged = false)
        {
            // Only a new index gets a generated name; an opened or loaded one keeps its file name
            // whether or not it was merged.
            if (lbPathValue.Text == "<new>")
            {
                string format = merged ? "ContentIndex_Merged_{0:0000}{1:00}{2:00}" : "ContentIndex_{0:0000}{1:00}{2:00}";
                DateTime now = DateTime.Now;
                // Year, month and day are zero-padded to 4, 2 and 2 digits, so month 3 becomes 03.
                return string.Format(format, now.Year, now.Month, now.Day);
            }
            else
            {
                // For example, a path ending in "Main.json" gives "Main", and the save dialog then
                // adds the extension.
                return Path.GetFileNameWithoutExtension(lbPathValue.Text);
            }
        }

        private string GetLiteFileName(string path)
        {
            // Inserts "-lite" before the extension in the same folder, for example
            // "out\Index.json" becomes "out\Index-lite.json".
            return Path.Combine(
                Path.GetDirectoryName(path),
                Path.GetFileNameWithoutExtension(path) + "-lite" + Path.GetExtension(path));
        }

        private void btnBackFromOptions_Click(object sender, EventArgs e)
        {
            SwitchTasks(Task.Actions);
        }
    }
}
