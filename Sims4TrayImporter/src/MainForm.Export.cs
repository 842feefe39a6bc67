/*
 * Exports the selected tray item's files to zip archives, optionally with custom-content files (in
 * the same archive or a separate one) and an XML metastore of content references. Also saves tray
 * thumbnails as PNG images and switches the detail panes and the displayed list. Each export runs
 * inside a modal ProgressDialog whose async action first walks the inputs to set the item count
 * and total byte size, then switches to the Processing task and writes entries while counting the
 * remaining size down. PackCC and PackLookBook write into an archive the caller has already
 * opened, sharing that caller's progress dialog and error set. UpdateDisplayedItems cancels and
 * waits on any running refresh before starting a new background task with a fresh token.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections;
using Sims4.UserData;
using Sims4TrayImporter.CCTracking;
using Sims4TrayImporter;
using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Dialogs;
using Sims4TrayImporter.Exporter;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.ProgressTest;
using SeldaZa;
using SeldaZa.IO;
using Sims4.GameData.IO;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter
{
    internal partial class MainForm : FormEx, IUpdateLocale
    {
        /// <summary>
        /// Exports the files listed in fileView for the selected tray item into one zip chosen by
        /// the user. With withExtras, an ExportWithCCDlg supplies the compression level, the
        /// custom-content file sources, whether those go into a separate archive, and whether a
        /// lookbook metastore is added. Without it, Optimal compression and main files only are
        /// used. Returns early when nothing is selected or a dialog is dismissed.
        /// </summary>
        private void ExportProgressTest(bool withExtras)
        {
            if (CurrentView.SelectedIndex == -1)
            {
                return;
            }
            
            this.ccFileView.CancelLoadContentFiles();

            var mainfilenames = this.fileView.FileNames;

            // The file list is only filled once the Files pane has shown the item, so when it is
            // empty and another pane is active, fileView is selected through SetSelectedItem and
            // the names are read again.
            if (mainfilenames.Count == 0 && selectedViewSection != ViewSection.Files)
            {
                this.SetSelectedItem(this.fileView);
                mainfilenames = this.fileView.FileNames;
            }

            // Throws rather than returning, so an item without any files surfaces as an exception
            // from this method.
            if (mainfilenames.Count == 0)
            {
                throw new Exception("Error: FileList is Empty!");
            }

            var trayItem = CurrentView.SelectedItem;

            ExportWithCCDlg ccdlg = null;

            // Defaults used when withExtras is false; the extras dialog overwrites all three.
            var compressionLevel = CompressionLevel.Optimal;
            bool separatearchives = false;
            bool lookbook = false;

            if (withExtras)
            {
                // The dialog is given the selected tray item; its FileSources and References are
                // read later inside the progress action, so ccdlg is captured by that lambda.
                ccdlg = new ExportWithCCDlg() {TrayItem = trayItem};
                if (ccdlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                compressionLevel = ccdlg.CompressionLevel;
                separatearchives = ccdlg.CreateSeparateArchives;
                lookbook = ccdlg.CreateLookBook;
            }

            // Collects full paths of files that could not be read or written; shared by the
            // main-file loop and PackCC, so one export gathers every failure in a single set.
            var errorfiles = new HashSet<string>();

            using (var sfd = new SaveFileDialog()
            {
                DefaultExt = ".zip",
                Filter = StringsLocale.ExportFilter,
                FilterIndex = 0,
            })
            {
                // The suggested name comes from PathUtils.GetExportFilename for the selected tray
                // item.
                sfd.FileName = PathUtils.GetExportFilename(trayItem, false);

                if (sfd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                
                // Collect Garbage
                GC.Collect();

                // The action below polls IsCancellationRequested only between steps, so a cancel
                // takes effect at the next check, never in the middle of writing one file.
                var progress = new ProgressDialog
                {
                    CanCancel = true,
                    CanPause = false,
                    CurrentTask = ProgressTask.Preparing
                };

                bool success = false, cancelled = false;

                // Runs in four phases: count the main files, count the CC files, switch the dialog
                // to Processing, then write the archives. The first two phases only fill Maximum
                // and TotalSizeRemaining so the processing phase can count down. For example, main
                // files of 10, 20 and 30 bytes plus one 40-byte CC file end with Maximum 4 and
                // TotalSizeRemaining 100.
                progress.ActionToRunAsync = async () =>
                {
                    var savefile = sfd.FileName;
                    var mainfiles = new FileInfo[mainfilenames.Count];
                    // ccfiles is only read when withExtras is true, which is also the only case in
                    // which ccdlg was created.
                    var ccfiles = withExtras ? ccdlg.FileSources : null;

                    int totalCount = 0;
                    long totalLength = 0;
                    // The short delays after each step yield the async action so the dialog can
                    // repaint and pick up a Cancel click.
                    const int delayTime = 10;

                    int main_count = mainfiles.Length;
                    int cc_count = withExtras ? ccfiles.Length : 0;

                    int completeCount = 0;

                    int taskCount = 1;
                    if (withExtras)
                    {
                        if (separatearchives)
                        {
                            taskCount++;
                        }

                        if (lookbook)
                        {
                            taskCount++;
                        }
                    }

                    // mainfiles keeps the same indexes as mainfilenames; slots skipped here stay
                    // null and are skipped again by the writing loop.
                    for (int i = 0; i < main_count; i++)
                    {
                        try
                        {
                            progress.BeginUpdate();
                            string name = Path.GetFileNameWithoutExtension(mainfilenames[i]);
                            // Names containing wildcard characters are skipped. The continue still
                            // runs the finally block, so EndUpdate stays paired with BeginUpdate,
                            // but it bypasses the delay.
                            if (name.Contains('?') || name.Contains('*'))
                            {
                                continue;
                            }
                            mainfiles[i] = new FileInfo(mainfilenames[i]);
                            if (mainfiles[i] != null)
                            {
                                // A missing file still counts toward Maximum but adds nothing to
                                // the byte total.
                                if (mainfiles[i].Exists)
                                {
                                    totalLength += mainfiles[i].Length;
                                }

                                progress.CurrentItemName = Path.GetFileName(mainfiles[i].Name);
                                progress.Value = 0;
                                // Value stays at zero while Maximum grows by one per file found,
                                // so during preparation the dialog shows how many items have been
                                // discovered.
                                progress.Maximum = ++totalCount;
                                progress.TotalSizeRemaining = totalLength;
                            }
                        }
                        finally
                        {
                            progress.EndUpdate();
                        }

                        await Task.Delay(delayTime);
                    }

                    // Cancellation is only checked after the whole main-file scan, not per file.
                    if (progress.IsCancellationRequested)
                    {
                        cancelled = true;
                        return;
                    }

                    // cc_index is declared outside the loop so the later check can tell whether
                    // the scan reached the end or broke on cancel.
                    int cc_index = 0;
                    for (; cc_index < cc_count; cc_index++)
                    {
                        // Null sources are skipped entirely and add neither to the count nor to
                        // the size.
                        if (ccfiles[cc_index] != null)
                        {
                            totalLength += ccfiles[cc_index].Length;
                            
                            try
                            {
                                progress.BeginUpdate();
                                progress.CurrentItemName = ccfiles[cc_index].Name;
                                progress.Value = 0;
                                progress.Maximum = ++totalCount;
                                progress.TotalSizeRemaining = totalLength;
                            }
                            finally
                            {
                                progress.EndUpdate();
                            }
                            await Task.Delay(delayTime);

                            if (progress.IsCancellationRequested)
                            {
                                cancelled = true;
                                break;
                            }
                        }
                    }

                    if (progress.IsCancellationRequested)
                    {
                        cancelled = true;
                        await Task.Delay(500);
                        return;
                    }

                    await Task.Delay(100);

                    if (progress.IsCancellationRequested)
                    {
                        cancelled = true;
                        return;
                    }

                    // cc_index equals cc_count only when the CC scan finished; without extras both
                    // are zero, so this branch is also taken.
                    if (cc_index == cc_count)
                    {
                        completeCount++;
                    }

                    // Switches to the Processing task and resets Value; Maximum is set again to
                    // the final number of items found.
                    try
                    {
                        progress.BeginUpdate();
                        progress.CurrentTask = ProgressTask.Processing;
                        progress.Value = 0;
                        progress.Maximum = totalCount;
                        progress.TotalSizeRemaining = totalLength;
                    }
                    finally
                    {
                        progress.EndUpdate();
                    }

                    await Task.Delay(100);

                    // Last cancel check before File.Create, so a cancel up to this point leaves
                    // the target path untouched.
                    if (progress.IsCancellationRequested)
                    {
                        cancelled = true;
                        return;
                    }

                    // File.Create truncates any existing file at this path.
                    using (FileStream fsme = File.Create(savefile))
                    {
                        int i = 0;
                        // leaveOpen is true so fsme survives disposal of the archive, which lets
                        // the flush and length trim below run after the archive has written its
                        // final data on disposal.
                        using (ZipArchive archive = new ZipArchive(fsme, ZipArchiveMode.Create, true))
                        {
                            foreach (var fi in mainfiles)
                            {
                                // i is incremented before the null check, so skipped slots still
                                // count; it falls short of mainfiles.Length only when cancellation
                                // broke the loop before the last slot.
                                i++;
                                if (fi == null)
                                {
                                    continue;
                                }
                            
                                try
                                {
                                    progress.BeginUpdate();
                                    progress.CurrentItemName = fi.Name;

                                    try
                                    {
                                        using (FileStream fr = SafeFileAccess.OpenRead(fi.FullName))
                                        {
                                            // Each main file is written at the archive root under
                                            // its bare file name, with its last-write time and the
                                            // chosen compression level.
                                            archive.Write(fi.Name, fr, fi.LastWriteTime, compressionLevel);
                                        }
                                    }
                                    catch
                                    {
                                        errorfiles.Add(fi.FullName);
                                        progress.HasErrors = true;
                                    }

                                    // Value and the remaining size advance even for failed files,
                                    // so the bar still reaches its end.
                                    progress.Value++;
                                    if (fi.Exists)
                                    {
                                        progress.TotalSizeRemaining -= fi.Length;
                                    }

                                }
                                finally
                                {
                                    progress.EndUpdate();
                                }

                                if (progress.IsCancellationRequested)
                                {
                                    break;
                                }
                            }

                            if (i == mainfiles.Length)
                            {
                                completeCount++;
                            }

                            if (withExtras)
                            {
                                // Returning here from inside the using blocks still disposes
                                // archive and fsme, but skips the flush and trim step below.
                                if (progress.IsCancellationRequested)
                                {
                                    cancelled = true;
                                    return;
                                }

                                // With separate archives, the CC files are packed into their own
                                // zip after this archive closes; otherwise they go into this
                                // archive after the main files.
                                if (!separatearchives && cc_count > 0)
                                {
                                    if (PackCC(archive, ccfiles, progress, compressionLevel, errorfiles))
                                    {
                                        completeCount++;
                                    }
                                }

                                if (progress.IsCancellationRequested)
                                {
                                    cancelled = true;
                                    return;
                                }

                                // The lookbook metastore is written into the main archive even
                                // when the CC files go to a separate one.
                                if (lookbook)
                                {
                                    PackLookBook(archive, ccdlg.References);
                                    completeCount++;
                                }
                            }
                            else
                            {
                                if (completeCount == taskCount)
                                {
                                    success = true;
                                }
                            }
                        }

                        try
                        {
                            fsme.Flush();
                            // Trims the stream to the current position in case the file holds more
                            // bytes than were just written; any error in this step is swallowed.
                            if (fsme.CanSeek && fsme.Position != fsme.Length)
                            {
                                fsme.SetLength(fsme.Position);
                            }
                        }
                        catch
                        {
                        }


                    }

                    if (withExtras && separatearchives && cc_count > 0)
                    {
                        if (progress.IsCancellationRequested)
                        {
                            cancelled = true;
                            return;
                        }

                        // The separate archive sits next to the main one with _Mods before the
                        // extension; for example Exports\Family.zip gives Exports\Family_Mods.zip.
                        string dir = Path.GetDirectoryName(savefile);
                        string file_nopre_noext = Path.GetFileNameWithoutExtension(savefile);
                        string ext = Path.GetExtension(savefile);

                        // File.OpenWrite does not truncate an existing file, so the SetLength call
                        // below is what removes leftover bytes from a longer earlier file at this
                        // path.
                        using (FileStream fsme = File.OpenWrite(Path.Combine(dir, file_nopre_noext + "_Mods" + ext)))
                        {
                            using (ZipArchive archive = new ZipArchive(fsme, ZipArchiveMode.Create, true))
                            {
                                if (PackCC(archive, ccfiles,  progress, compressionLevel, errorfiles))
                                {
                                    completeCount++;
                                }
                            }

                            try
                            {
                                fsme.Flush();
                                if (fsme.CanSeek && fsme.Position != fsme.Length)
                                {
                                    fsme.SetLength(fsme.Position);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    await Task.Delay(100);
                };

                // Closing the dialog once the action finishes ends the modal ShowDialog call
                // below.
                progress.ActionDone = () =>
                {
                    progress.Close();
                };

                // Blocks until the dialog closes; sfd, which the action reads for the target path,
                // stays undisposed until ShowDialog returns.
                progress.ShowDialog(this);
            }
        }

        /// <summary>
        /// Exports each selected tray item into its own zip inside one chosen folder. Each item
        /// gets its own modal ProgressDialog, so items are exported one after another. Target files
        /// that already exist are handled by asking once and then retrying only those items.
        /// </summary>
        private void ExportProgressTestMulti(bool withExtras)
        {
            withExtras = false;
            if (CurrentView.SelectedIndex == -1)
            {
                return;
            }

            this.ccFileView.CancelLoadContentFiles();

            var compressionLevel = CompressionLevel.Optimal;
            bool lookbook = false;

            using (var sbf = new SelectFolderDialog())
            {
                if (sbf.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // collisionOverwrite is the collision mode: 0 asks, 1 overwrites, 2 renames, 3
                // cancels. collisionAvailable lets the question be asked only once.
                bool collisionAvailable = true;
                int collisionOverwrite = 0;
                string selectedPath = sbf.SelectedPath;
                IList<TrayItem> itemsToRetry = null;

                // The first pass exports every non-colliding item and collects the rest; after the
                // user picks a mode, a second pass runs over only the collected items. For
                // example, with A and B selected and A's zip present, the first pass exports B; if
                // the user answers No, the second pass exports A under the name from
                // RenameFileOnCollision.
                while (true)
                {
                    var itemSelection = itemsToRetry ?? CurrentView.SelectedItems;
                    var collisions = new List<Tuple<string, TrayItem>>();
                    foreach (var trayItem in itemSelection)
                    {
                        // RemoveInvalidChars is applied to the generated name before it is
                        // combined with the chosen folder.
                        string saveFileName = RemoveInvalidChars(PathUtils.GetExportFilename(trayItem, false));
                        string savePath = Path.Combine(selectedPath, saveFileName);
                        if (File.Exists(savePath))
                        {
                            switch (collisionOverwrite)
                            {
                                // While asking, colliding items are only collected and skipped in
                                // this pass.
                                case 0: // ask
                                    collisions.Add(new Tuple<string, TrayItem>(saveFileName, trayItem));
                                    continue;
                                case 1: // overwrite
                                    break;
                                case 2: // rename
                                    // If the renamed path also exists, the item is collected
                                    // again; the question is not repeated, so that item is left
                                    // unexported.
                                    savePath = RenameFileOnCollision(savePath);
                                    saveFileName = Path.GetFileName(savePath);
                                    if (File.Exists(savePath))
                                    {
                                        collisions.Add(new Tuple<string, TrayItem>(saveFileName, trayItem));
                                        continue;
                                    }
                                    break;
                                default:
                                    throw new NotSupportedException();
                            }
                        }

                        // Unlike the single export, the names come from the tray item itself
                        // rather than from fileView.
                        string[] mainfilenames = trayItem.GetFiles();
                        if (mainfilenames.Length == 0 && selectedViewSection != ViewSection.Files)
                        {
                            this.SetSelectedItem(this.fileView);
                        }

                        if (mainfilenames.Length == 0)
                        {
                            // The exception leaves the whole loop, so items after this one are not
                            // exported.
                            throw new Exception("Error: FileList is Empty!");
                        }

                        // resources for export
                        CCTracking.FileSource[] export_fileSources = null;
                        CCTracking.ResourceKeyRef[] export_references = null;
                        var errorfiles = new HashSet<string>();

                        // Collect Garbage
                        GC.Collect();

                        var progress = new ProgressDialog
                        {
                            CanCancel = true,
                            CanPause = false,
                            CurrentTask = ProgressTask.Preparing
                        };

                        // Same phases as the single export: count the files, switch to Processing,
                        // write the zip. Returns simply end the action without setting any flag.
                        progress.ActionToRunAsync = async () =>
                        {
                            string savefile = savePath;
                            var mainfiles = new FileInfo[mainfilenames.Length];
                            var ccfiles = withExtras ? export_fileSources : null;

                            int totalCount = 0;
                            long totalLength = 0;
                            const int delayTime = 10;
                            int main_count = mainfiles.Length;
                            int cc_count = withExtras ? ccfiles.Length : 0;

                            for (int i = 0; i < main_count; i++)
                            {
                                // No wildcard check is made here; every name becomes a FileInfo,
                                // so the writing loop has no null slots.
                                mainfiles[i] = new FileInfo(mainfilenames[i]);
                                if (mainfiles[i].Exists)
                                {
                                    totalLength += mainfiles[i].Length;
                                }

                                try
                                {
                                    progress.BeginUpdate();
                                    progress.CurrentItemName = Path.GetFileName(mainfiles[i].Name);
                                    progress.Value = 0;
                                    progress.Maximum = ++totalCount;
                                    progress.TotalSizeRemaining = totalLength;
                                }
                                finally
                                {
                                    progress.EndUpdate();
                                }

                                await Task.Delay(delayTime);
                            }

                            if (progress.IsCancellationRequested)
                            {
                                return;
                            }

                            for (int i = 0; i < cc_count; i++)
                            {
                                if (ccfiles[i] != null)
                                {
                                    totalLength += ccfiles[i].Length;

                                    try
                                    {
                                        progress.BeginUpdate();
                                        progress.CurrentItemName = ccfiles[i].Name;
                                        progress.Value = 0;
                                        progress.Maximum = ++totalCount;
                                        progress.TotalSizeRemaining = totalLength;
                                    }
                                    finally
                                    {
                                        progress.EndUpdate();
                                    }

                                    await Task.Delay(delayTime);

                                    if (progress.IsCancellationRequested)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (progress.IsCancellationRequested)
                            {
                                return;
                            }

                            await Task.Delay(100);

                            if (progress.IsCancellationRequested)
                            {
                                return;
                            }

                            try
                            {
                                progress.BeginUpdate();
                                progress.CurrentTask = ProgressTask.Processing;
                                progress.Value = 0;
                                progress.Maximum = totalCount;
                                progress.TotalSizeRemaining = totalLength;
                            }
                            finally
                            {
                                progress.EndUpdate();
                            }

                            await Task.Delay(100);

                            if (progress.IsCancellationRequested)
                            {
                                return;
                            }

                            using (FileStream fsme = File.Create(savefile))
                            {
                                // If cancelling breaks the loop after the current file, the
                                // archive is still closed by disposal and holds the files written
                                // so far.
                                using (ZipArchive archive = new ZipArchive(fsme, ZipArchiveMode.Create, true))
                                {
                                    foreach (var fi in mainfiles)
                                    {
                                        try
                                        {
                                            progress.BeginUpdate();
                                            progress.CurrentItemName = fi.Name;

                                            try
                                            {
                                                using (FileStream fr = SafeFileAccess.OpenRead(fi.FullName))
                                                {
                                                    archive.Write(fi.Name, fr, fi.LastWriteTime, compressionLevel);
                                                }
                                            }
                                            catch
                                            {
                                                errorfiles.Add(fi.FullName);
                                                progress.HasErrors = true;
                                            }

                                            progress.Value++;
                                            if (fi.Exists)
                                            {
                                                progress.TotalSizeRemaining -= fi.Length;
                                            }
                                        }
                                        finally
                                        {
                                            progress.EndUpdate();
                                        }

                                        if (progress.IsCancellationRequested)
                                        {
                                            break;
                                        }
                                    }

                                    if (withExtras)
                                    {
                                        if (progress.IsCancellationRequested)
                                        {
                                            return;
                                        }

                                        if (lookbook)
                                        {
                                            PackLookBook(archive, export_references);
                                        }
                                    }
                                }

                                try
                                {
                                    fsme.Flush();
                                    // Trims leftover bytes past the written data; errors in this
                                    // step are swallowed.
                                    if (fsme.CanSeek && fsme.Position != fsme.Length)
                                    {
                                        fsme.SetLength(fsme.Position);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            await Task.Delay(100);
                        };

                        progress.ActionDone = () =>
                        {
                            progress.Close();
                        };

                        progress.ShowDialog(this);
                    }

                    // Asked only on the first pass that found collisions. Yes selects overwrite,
                    // No selects rename, and Cancel or closing the box selects 3 and stops.
                    if (collisionAvailable && collisions.Count > 0)
                    {
                        // Lists the colliding names, separated by a comma, line break and dash,
                        // inside the localized message.
                        string files = string.Format(StringsLocale.Msg_ExportFilesExist,
                            string.Join(",\r\n- ", collisions.Select(k => k.Item1)));
                        switch (MessageBox.Show(this,
                                    files,
                                    StringsLocale.Msg_ExportFilesExist_Caption,
                                    MessageBoxButtons.YesNoCancel))
                        {
                            case System.Windows.Forms.DialogResult.Yes:
                                collisionOverwrite = 1;
                                break;
                            case System.Windows.Forms.DialogResult.No:
                                collisionOverwrite = 2;
                                break;
                            default:
                                collisionOverwrite = 3;
                                break;
                        }
                        if (collisionOverwrite == 3 || collisions.Count <= 0)
                        {
                            break;
                        }
                        collisionAvailable = false;
                        // Retries only the items that collided, in their original order.
                        itemsToRetry = collisions.Select(k => k.Item2).ToList();
                        continue;
                    }

                    // Reached when there were no collisions or the question was already asked,
                    // which ends the export.
                    break;
                }
            }
        }

        /// <summary>
        /// The clicked item's Tag selects the gallery action; a Tag that is not a string is passed
        /// as null.
        /// </summary>
        private void btnSimsGallery_DropDownItemClicked(object sender,
            ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == null)
            {
                return;
            }
            GalleryShareActions(SelectedItem, e.ClickedItem.Tag as string);
        }

        /// <summary>
        /// Saves the selected item's tray thumbnails as PNG files in a chosen folder. Only files
        /// with the .SGI, .HHI, .BPI or .RMI extensions are exported. Each output name combines the
        /// item name, a kind tag and the image size.
        /// </summary>
        private void tabStripExportImages_Click(object sender, EventArgs e)
        {
            if (CurrentView.SelectedIndex != -1)
            {
                this.ccFileView.CancelLoadContentFiles();

                if (this.fileView.FileNames.Count == 0 && selectedViewSection != ViewSection.Files)
                {
                    this.SetSelectedItem(this.fileView);
                }

                if (this.fileView.FileNames.Count == 0)
                {
                    throw new Exception("Error: FileList is Empty!");
                }

                using (var dlg = new SelectFolderDialog())
                {
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    foreach (var file in this.fileView.FileNames)
                    {
                        if (File.Exists(file))
                        {
                            // Upper-casing makes the extension comparisons below case-insensitive.
                            var ext = Path.GetExtension(file).ToUpper();
                            if (ext != ".SGI" && ext != ".HHI" && ext != ".BPI" && ext != ".RMI")
                            {
                                continue;
                            }

                            var metadata = SelectedItem.Metadata;
                            string fn = "";
                            if (ext == ".SGI")
                            {
                                // Matches the sim whose Id, formatted as 16 upper-case hex digits,
                                // ends the upper-cased file name; for example Id 0x1A gives
                                // 000000000000001A.
                                var name = Path.GetFileNameWithoutExtension(file.ToUpper());
                                var simdata = metadata.Metadata.HhMetadata.SimData.FirstOrDefault(k => name.EndsWith(k.Id.ToString("X16")));
                                fn = string.Format("{0} - [Sim] - {1}", PathUtils.RemoveInvalidChars(metadata.Name), string.Format(StringsLocale.ThumbInfo_SimNameFormat, PathUtils.RemoveInvalidChars(simdata.FirstName), PathUtils.RemoveInvalidChars(simdata.LastName)));
                            }
                            else if (ext == ".BPI")
                            {
                                // Reads the single hex character at index 7 of the file name as
                                // the number shown in the output name. Substring throws if the
                                // name is shorter than eight characters, and uint.Parse throws if
                                // that character is not a hex digit.
                                uint lotid = uint.Parse(Path.GetFileNameWithoutExtension(file).Substring(7, 1),
                                    System.Globalization.NumberStyles.HexNumber);
                                fn = PathUtils.RemoveInvalidChars(metadata.Name) + " - [Lot] (" + lotid.ToString() + ")";
                            }
                            else if (ext == ".HHI")
                            {
                                fn = PathUtils.RemoveInvalidChars(metadata.Name) + " - [Household]";
                            }
                            else if (ext == ".RMI")
                            {
                                fn = PathUtils.RemoveInvalidChars(metadata.Name) + " - [Room]";
                            }

                            using (Image image = TrayImageUtility.ReadImage(file))
                            {
                                Size s = image.Size;

                                #region export image

                                // For example, a 512 by 256 household image for an item named
                                // Smith becomes Smith - [Household] - [512x256].png.
                                fn += " - [" + s.Width.ToString() + "x" + s.Height.ToString() + "]";

                                fn += ".png";

                                fn = Path.Combine(dlg.SelectedPath, fn);

                                // File.OpenWrite keeps an existing file's length, so SetLength
                                // trims leftover bytes when a larger file was there before.
                                using (FileStream fsme = File.OpenWrite(fn))
                                {
                                    image.Save(fsme, ImageFormat.Png);
                                    fsme.SetLength(fsme.Position);
                                }

                                #endregion
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes the CC file sources into archive as a folder tree built by FileEntryTreeBuilder,
        /// flattened and ordered by FullAltName. Returns true when every entry was visited and
        /// false when cancellation stopped the loop early; failed reads do not make it false.
        /// </summary>
        [SuppressMessage("ReSharper", "LocalizableElement")]
        private bool PackCC(
            ZipArchive archive,
            FileSource[] fileSources,
            ProgressDialog progress = null,
            CompressionLevel compressionLevel = CompressionLevel.Optimal,
            HashSet<string> errorfiles = null)
        {
            FileEntry[] entries = FileEntryTreeBuilder.BuildFileTree(fileSources).Flatten().OrderBy(k => k.FullAltName).ToArray();
            // length counts every entry visited, including folders and duplicates, so it equals
            // entries.Length only when the loop was not broken. For example, 5 entries with a
            // cancel after the third return false because length is 3.
            int length = 0;
            List<FileEntry> exportEntries = new List<FileEntry>(entries.Length);
            foreach (var fi in entries)
            {
                length++;
                // Duplicates are found by List.Contains, which compares with the entry's Equals;
                // each duplicate is recorded as an error and not written again.
                if (exportEntries.Contains(fi))
                {
                    errorfiles?.Add(fi.FileSource);
                    progress.HasErrors = true;
                    continue;
                }
                exportEntries.Add(fi);
                string name = fi.FullAltName;
                // Files are streamed from FileSource under their tree path name; folders are
                // written with a trailing slash and no stream.
                if (fi.FileType != FileEntryType.Folder)
                {
                    try
                    {
                        progress.BeginUpdate();

                        progress.CurrentItemName = fi.Name;

                        try
                        {
                            using (FileStream fr = SafeFileAccess.OpenRead(fi.FileSource))
                            {

                                archive.Write(name, fr, fi.LastWriteTime, compressionLevel);
                            }
                        }
                        catch
                        {
                            errorfiles?.Add(fi.FileSource);
                            progress.HasErrors = true;
                        }

                        progress.Value++;

                        // Unlike the main-file loop, the size is subtracted without an existence
                        // check, using the entry's recorded Length.
                        progress.TotalSizeRemaining -= fi.Length;
                    }
                    finally
                    {
                        progress.EndUpdate();
                    }
                }
                else
                {
                    // ReSharper disable once AssignNullToNotNullAttribute
                    archive.Write(name + "/", null, (DateTime?) fi.LastWriteTime);
                }
                if (progress.IsCancellationRequested)
                {
                    break;
                }
            }

            return length == entries.Length;
        }

        /// <summary>
        /// Builds an XML metastore for the given references through CCXmlStore and writes it into
        /// the archive under a Metastore folder. Nothing is written when no stored items are found
        /// or no store is created.
        /// </summary>
        private void PackLookBook(ZipArchive archive, ResourceKeyRef[] references, bool withImages = false, bool binaryOptimized = false)
        {
            var contents = CCXmlStore.Default.ReadStoreItems(references);
            if (contents == null || contents.Count <= 0)
            {
                return;
            }

            // Only the values that are CCItemInfo are passed on to the store.
            var xcontents = CCXmlStore.Default.CreateStore(SelectedItem, "metastore",
                contents.Values.OfType<CCItemInfo>().ToArray());
            if (xcontents == null)
            {
                return;
            }


            archive.Write("Metastore/", null, DateTime.Now);
            using (var ms = new MemoryStream())
            {
                using (var writer = new StreamWriter(ms, System.Text.Encoding.UTF8))
                {
                    xcontents.Save(writer);
                    ms.Position = 0;
                    // Example name: a type value of 2 and an Id of 0x1A give
                    // Metastore/0x00000002!0x000000000000001A_metastore.xml.
                    archive.Write(
                        "Metastore/" +
                        $"0x{(int) SelectedItem.Metadata.Type:X8}!0x{SelectedItem.Metadata.Id:X16}" + "_metastore.xml",
                        ms, DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Shows the pane for selectedViewSection and hides the others; in list mode the content
        /// list is re-enabled in every section. SetTabStripCommands runs last so the commands match
        /// the pane now visible.
        /// </summary>
        private void UpdateView()
        {
            if (selectedViewSection == ViewSection.General)
            {
                fileView.Visible = false;
                ccFileView.Visible = false;

                // The general pane is filled and shown only in list mode with a selection;
                // otherwise it stays hidden.
                bool hasData = CurrentView.ViewMode == ContentListViewMode.List && CurrentView.SelectedIndex != -1;

                if (hasData)
                {
                    ReadItem();
                }

                generalView.Visible = hasData;
                dumpView1.Visible = false;
                if (CurrentView.ViewMode == ContentListViewMode.List)
                {
                    CurrentView.Enabled = true;
                }
            }
            else if (selectedViewSection == ViewSection.Files)
            {
                fileView.Visible = true;
                ccFileView.Visible = false;
                generalView.Visible = false;
                dumpView1.Visible = false;
                if (CurrentView.ViewMode == ContentListViewMode.List)
                {
                    CurrentView.Enabled = true;
                }
                this.SetSelectedItem(fileView);
            }
            else if (selectedViewSection == ViewSection.CCFiles)
            {
                ccFileView.Visible = true;
                fileView.Visible = false;
                generalView.Visible = false;
                dumpView1.Visible = false;
                if (CurrentView.ViewMode == ContentListViewMode.List)
                {
                    CurrentView.Enabled = true;
                }
                this.SetSelectedItem(ccFileView);
            }
            else if (selectedViewSection == ViewSection.Debug)
            {
                fileView.Visible = false;
                ccFileView.Visible = false;
                // The debug pane is filled only in list mode with a selection, but it is made
                // visible either way.
                if (CurrentView.ViewMode == ContentListViewMode.List &&
                    CurrentView.SelectedIndex != -1)
                {
                    this.SetSelectedItem(dumpView1);
                }

                generalView.Visible = false;
                dumpView1.Visible = true;
                if (CurrentView.ViewMode == ContentListViewMode.List)
                {
                    CurrentView.Enabled = true;
                }
            }

            SetTabStripCommands();
        }

        internal void UpdateDisplayedItems()
        {
            UpdateDisplayedItems(mCommonCache.FilterOptions, true);
        }

        /// <summary>
        /// Keeps at most one refresh running. A running task's token is cancelled, the task is
        /// waited on with its exceptions swallowed, and a fresh source replaces the cancelled one
        /// before the new task starts.
        /// </summary>
        private void UpdateDisplayedItems(ContentFilterOptions filterOptions, bool async = true)
        {
            // The source is created on first use.
            if (updateDisplayedItemsToken == null)
            {
                updateDisplayedItemsToken = new CancellationTokenSource();
            }
            else if (updateDisplayedItemsTask != null && !updateDisplayedItemsTask.IsCompleted)
            {
                updateDisplayedItemsToken.Cancel();
            }

            CancellationToken ct = updateDisplayedItemsToken.Token;

            // True only when a still-running task was cancelled just above.
            if (ct.IsCancellationRequested)
            {
                try
                {
                    // Waiting blocks the calling thread until the old task ends; a cancelled or
                    // failed task throws here, and that is ignored.
                    updateDisplayedItemsTask.Wait();
                }
                catch
                {
                }
                finally
                {
                    // Creating the new source in finally means the next task never starts with an
                    // already-cancelled token.
                    updateDisplayedItemsToken = new CancellationTokenSource();
                    ct = updateDisplayedItemsToken.Token;
                }
            }

            // The task is created cold and started explicitly; filterOptions is also passed as
            // state, but the lambda uses the captured value.
            updateDisplayedItemsTask = new Task((obj) => 
                    UpdateDisplayedItemsCore(filterOptions, ct),
                filterOptions, updateDisplayedItemsToken.Token);

            updateDisplayedItemsTask.Start();
        }

        /// <summary>
        /// Calls the core refresh with null as the second argument, so no cancellation token is
        /// supplied.
        /// </summary>
        private bool UpdateDisplayedItemsCore(ContentFilterOptions filterOptions)
        {
            return UpdateDisplayedItemsCore(filterOptions, null);
        }
    }
}
