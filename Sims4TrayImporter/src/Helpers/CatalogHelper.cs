/*
 * Loads, rebuilds, merges and installs the content index catalog that sits next to the executable.
 * GetOrDefault serves a catalog from the MtxCatalogLoader statics. On a miss, GetPath picks
 * ContentIndex-lite.txt over ContentIndex.txt, and the file is loaded, cached in the matching
 * static and remapped. RebuildCatalog and MergeCatalogs drive a chain of modal dialogs, build or
 * merge through MtxCatalogBuilder, and write through MtxCatalogWriter in the format GetFormat
 * derives from the save dialog's filter index. InstallCatalog writes the full and lite files under
 * the names GetPath looks for and clears both statics, so the next GetOrDefault reloads from disk.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Sims4TrayImporter.Helpers
{
    internal static class CatalogHelper
    {
        /// <summary>
        /// Returns the cached catalog when one exists, otherwise loads one from disk; it returns
        /// null when no index file is found or loading gives null. With allowLightWeight the lite
        /// cache is tried first and the full cache is the fallback, so a caller may get the full
        /// catalog even when a lite one is allowed.
        /// </summary>
        public static MtxCatalog GetOrDefault(bool allowLightWeight = true)
        {
            var catalog = allowLightWeight ? MtxCatalogLoader.CatalogLite ?? MtxCatalogLoader.Catalog
                                           : MtxCatalogLoader.Catalog;
            if (catalog == null)
            {
                string path;
                bool lite;
                if ((path = GetPath(allowLightWeight, out lite)) != null)
                {
                    // A fresh load goes into the static slot that matches the file it came from
                    // and is then remapped; cache hits are returned without remapping.
                    if ((catalog = new MtxCatalogLoader().Load(path)) != null)
                    {
                        if (lite)
                            MtxCatalogLoader.CatalogLite = catalog;
                        else
                            MtxCatalogLoader.Catalog = catalog;
                        new MtxCatalogBuilder().RemapCatalog(catalog);
                        return catalog;
                    }
                }
            }
            else
            {
                return catalog;
            }
            return null;
        }

        /// <summary>
        /// Prefers the lite file only when allowed. lite reports which file was chosen and is false
        /// whenever the full file, or nothing, is returned; null means neither file exists.
        /// </summary>
        internal static string GetPath(bool allowLightWeight, out bool lite)
        {
            var appPath = Application.StartupPath;
            string path;
            if (allowLightWeight)
            {
                if (lite = ValidatePath(Path.Combine(appPath, "ContentIndex-lite.txt"), out path))
                {
                    return path;
                }
            }
            lite = false;
            ValidatePath(Path.Combine(appPath, "ContentIndex.txt"), out path);
            return path;
        }

        internal static bool ValidatePath(string path, out string result)
        {
            if (File.Exists(path))
            {
                result = path;
                return true;
            }
            result = null;
            return false;
        }

        /// <summary>
        /// Builds a catalog over all categories from the folders chosen in the dialog and returns
        /// it without writing anything; null when the dialog is cancelled or no folder is chosen.
        /// </summary>
        public static MtxCatalog RebuildCatalogOnly(Form form)
        {
            const MtxCatalogBuilder.Categories categories = MtxCatalogBuilder.Categories.ALL;
            var rebuildIndexDialog = new Dialogs.RebuildIndexDialog();
            if (rebuildIndexDialog.ShowDialog(form))
            {
                var selectedPaths = rebuildIndexDialog.SelectedPaths;
                if (selectedPaths.Length > 0)
                {
                    return new MtxCatalogBuilder().BuildCatalog(categories, selectedPaths);
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a catalog from the chosen folders and saves it where the user picks. The finish
        /// message is shown even when no folder was selected, but not when the save dialog is
        /// cancelled.
        /// </summary>
        public static void RebuildCatalog(Form form)
        {
            string title, msg;
            const MtxCatalogBuilder.Categories categories = MtxCatalogBuilder.Categories.ALL;
            var rebuildIndexDialog = new Dialogs.RebuildIndexDialog();
            if (rebuildIndexDialog.ShowDialog(form))
            {
                if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr")
                {
                    title = "Reconstruire l'index";
                    msg = "La reconstruction est terminée !";
                }
                else
                {
                    title = "Rebuild Index";
                    msg = "Rebuilding is done!";
                }
                var selectedPaths = rebuildIndexDialog.SelectedPaths;
                if (selectedPaths.Length > 0)
                {
                    var now = DateTime.Now;
                    // The default name carries a zero-padded stamp: a four-digit year, then
                    // two-digit month and day, so month 3 and day 7 give 0307 after the year.
                    var defaultName = string.Format("ContentIndex_{0:0000}{1:00}{2:00}.txt",
                                                    now.Year, now.Month, now.Day);
                    // FilterIndex 2 preselects the first entry of StringsLocale.FilterText, and
                    // GetFormat turns index 2 into the text format, matching the .txt default
                    // name.
                    using (var saveFileDialog = new SaveFileDialog()
                    {
                        FileName = defaultName,
                        Filter = "MTX Catalog|*.mtxCatalog|" + StringsLocale.FilterText,
                        DefaultExt = ".txt",
                        FilterIndex = 2
                    })
                    {
                        // The wait cursor is set before the save dialog, and DoEvents lets it
                        // paint before the catalog build blocks the UI thread; ResetCursor below
                        // runs whether or not the dialog was accepted.
                        form.Cursor = Cursors.WaitCursor;
                        Application.DoEvents();
                        if (saveFileDialog.ShowDialog(form) == DialogResult.OK)
                        {
                            Application.DoEvents();
                            var catalog = new MtxCatalogBuilder().BuildCatalog(categories, selectedPaths);
                            // The 1-based filter index the user ended on picks the output format,
                            // and the writer saves with the Compress option.
                            var fileIndex = (int)GetFormat(saveFileDialog.FilterIndex);
                            var writer = new MtxCatalogWriter()
                            {
                                Options = MtxCatalogWriterOptions.Compress
                            };
                            writer.Save(saveFileDialog.FileName, catalog, (MtxCatalogFormat)fileIndex);
                            MessageBox.Show(form, msg, title);
                        }
                        form.ResetCursor();
                    }
                }
                else
                {
                    MessageBox.Show(form, msg, title);
                }
            }
        }

        /// <summary>
        /// Merges a user-chosen catalog file into the ContentIndex.txt next to the executable, then
        /// saves the merged destCatalog to a new user-chosen file plus a -lite copy beside it. The
        /// installed ContentIndex.txt is only replaced if the user saves over it. Any exception
        /// ends with a generic message and no finish message.
        /// </summary>
        public static void MergeCatalogs(Form form)
        {
            string title, msg;
            try
            {
                using (var openFileDialog = new OpenFileDialog()
                {
                    FileName = "ContentIndex.txt",
                    Filter = "MTX Catalog|*.mtxCatalog|" + StringsLocale.FilterText,
                    DefaultExt = ".txt",
                    FilterIndex = 2
                })
                {
                    if (openFileDialog.ShowDialog(form) != DialogResult.OK)
                    {
                        return;
                    }
                    string dest = Path.Combine(Application.StartupPath, "ContentIndex.txt"), src = openFileDialog.FileName;
                    // A missing file gives null rather than an exception; when both are missing
                    // the destination is reported.
                    var destCatalog = File.Exists(dest) ? new MtxCatalogLoader().Load(dest) : null;
                    var srcCatalog = File.Exists(src) ? new MtxCatalogLoader().Load(src) : null;
                    if (destCatalog == null || srcCatalog == null)
                    {
                        if (destCatalog == null)
                            MessageBox.Show(form, "Destination file doesn't exist!");
                        else if (srcCatalog == null)
                            MessageBox.Show(form, "Source file doesn't exist!");
                        return;
                    }
                    var builder = new MtxCatalogBuilder();
                    try
                    { builder.MergeWith(destCatalog, srcCatalog); }
                    catch (Exception)
                    {
                        MessageBox.Show(form, "Oops! Cannot merge ContentIndex.");
                        return;
                    }
                    var now = DateTime.Now;
                    var defaultName = string.Format("ContentIndex_Merged_{0:0000}{1:00}{2:00}.txt",
                        now.Year, now.Month, now.Day);
                    // Two Json entries follow the locale filter text, so indexes 3 and 4 reach the
                    // Json formats in GetFormat provided FilterText holds exactly one description
                    // and pattern pair.
                    using (var saveFileDialog = new SaveFileDialog()
                    {
                        FileName = defaultName,
                        Filter = "MTX Catalog|*.mtxCatalog|" + StringsLocale.FilterText + "|Json|*.json|Json (Minimal)|*.json",
                        DefaultExt = ".txt",
                        FilterIndex = 2
                    })
                    {
                        if (saveFileDialog.ShowDialog(form) == DialogResult.OK)
                        {
                            var fileIndex = (int)GetFormat(saveFileDialog.FilterIndex);
                            var writer = new MtxCatalogWriter()
                            {
                                Options = MtxCatalogWriterOptions.Compress
                            };
                            // Both files use the same format; the first write uses Compress, then
                            // the options switch to LightWeight for the -lite copy.
                            writer.Save(saveFileDialog.FileName, destCatalog, (MtxCatalogFormat)fileIndex);
                            writer.Options = MtxCatalogWriterOptions.LightWeight;
                            writer.Save(GetLiteFileName(saveFileDialog.FileName), destCatalog, (MtxCatalogFormat)fileIndex);
                        }
                    }
                }

            }
            catch (Exception)
            {
                MessageBox.Show(form, "Oops! Something went wrong.");
                return;
            }
            // Reached after a cancelled save dialog as well as after a completed save, so the
            // finish message appears in both cases.
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr")
            {
                title = "Reconstruire l'index";
                msg = "La reconstruction est terminée !";
            }
            else
            {
                title = "Rebuild Index";
                msg = "Rebuilding is done!";
            }
            MessageBox.Show(form, msg, title);
        }

        /// <summary>
        /// Inserts -lite before the extension in the same folder: C:\App\ContentIndex.txt becomes
        /// C:\App\ContentIndex-lite.txt, the name GetPath looks for.
        /// </summary>
        private static string GetLiteFileName(string path)
        {
            return Path.Combine(Path.GetDirectoryName(path),
                                Path.GetFileNameWithoutExtension(path) + "-lite" + Path.GetExtension(path));
        }

        /// <summary>
        /// Writes the catalog as the application's ContentIndex.txt plus its lite copy, where
        /// GetOrDefault looks, and drops the cached catalogs so the next call loads it.
        /// </summary>
        internal static void InstallCatalog(MtxCatalog catalog)
        {
            string path = Path.Combine(Application.StartupPath, "ContentIndex.txt");
            var writer = new MtxCatalogWriter();
            // Both files use the text format under the .txt names GetPath looks for; only the lite
            // copy uses LightWeight, and the full file keeps the writer's default options.
            writer.Save(path, catalog, MtxCatalogFormat.Text);
            writer.Options = MtxCatalogWriterOptions.LightWeight;
            writer.Save(GetLiteFileName(path), catalog, MtxCatalogFormat.Text);
            // Clearing both caches makes GetOrDefault load and remap the new files on its next
            // call instead of serving the old catalog.
            MtxCatalogLoader.Catalog = null;
            MtxCatalogLoader.CatalogLite = null;
        }

        /// <summary>
        /// Maps a 1-based filter index of the save dialogs (MTX Catalog, Text, Json, Json minimal)
        /// to its format; any other index gives MTXCatalog.
        /// </summary>
        internal static MtxCatalogFormat GetFormat(int filterIndex)
        {
            var formats = new[] { MtxCatalogFormat.MTXCatalog, MtxCatalogFormat.Text, MtxCatalogFormat.Json, MtxCatalogFormat.JsonMinimal };
            // Example: index 2 gives formats[1], Text; index 0 or 5 falls outside 1..4 and gives
            // MTXCatalog.
            return filterIndex >= 1 && filterIndex <= formats.Length ? formats[filterIndex - 1] : MtxCatalogFormat.MTXCatalog;
        }

        /// <summary>
        /// Shows the manager modally and disposes it once closed.
        /// </summary>
        public static void OpenCatalogManager(Form form)
        {
            using (var win = new Dialogs.ContentIndexManagerForm())
            {
                win.ShowDialog(form);
            }
        }
    }
}
