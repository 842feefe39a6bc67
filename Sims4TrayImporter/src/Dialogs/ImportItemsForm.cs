/*
 * Lists the tray items found in the supplied or dropped files and installs the checked ones into
 * the game's user data folders. LoadContent reads every path from the owning dialog, whether a
 * loose .trayitem or an archive, into loadedItemCache. HideInstalledContents then derives
 * displayedItemCache by removing ids already present in the Tray folder, and the virtual list view
 * reads only that list. btnInstall_Click groups the selection by source: loose files are copied,
 * solid archives go through a temp extraction and other archives are streamed per entry, followed
 * by mods and metastore merging.
 */
using DRASANEX.Sims4.Network.Consts;
using ProtoBuffer.Serialization;
using SharpCompress.Archives;
using SharpCompress.Archives.Zip;
using SharpCompress.Common;
using SharpCompress.Readers;
using Sims4.GameInfo;
using Sims4.UserData;
using Sims4.GameData.IO;
using Sims4TrayImporter.Drawing;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.Properties;
using Sims4TrayImporter.Themes;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using SeldaZa.Drawing;
using SeldaZa.IO;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    partial class ImportItemsForm : Form
    {
        /// <summary>
        /// The sort box starts on its first entry, and the form takes the icon of the first open
        /// form when one exists. Drag and drop accepts .trayitem, .zip, .7z and .rar, and each drop
        /// goes through AppendNewFile, which reloads the whole list. Skip-mods starts enabled, with
        /// its checked state taken from the saved settings. LoadContent only probes archives for
        /// mods while the box is disabled, so the first load does no mod detection.
        /// </summary>
        public ImportItemsForm()
        {
            InitializeComponent();
            this.cbSortBy.SelectedIndex = 0;
            if (Application.OpenForms.Count > 0)
            {
                // Use icon from main window
                this.Icon = Application.OpenForms[0].Icon;
            }
            this.dragHelper = new DragFileHelper(this, ".trayitem", ".zip", ".7z", ".rar");
            this.dragHelper.Drop += this.DragHelper_Drop;
            //
            this.SkipModsEnabled = true;
            this.SkipModsActivated = Settings.Default.SkipMods;
            //
            this.recentItems = new List<ulong>();
            //
            ControlColors.ReplaceAllControlsColors(this, true);
        }

        /// <summary>
        /// Forwards the dropped paths; AppendNewFile skips duplicates and then rebuilds the list.
        /// </summary>
        private void DragHelper_Drop(object sender, DragFileHelperDropEventArgs e)
        {
            AppendNewFile(e.Files);
        }

        /// <summary>
        /// The dialog supplies FileNames and receives InstalledItems. This constructor must be used
        /// before the form loads, since LoadContent reads FileNames through this.dialog.
        /// </summary>
        public ImportItemsForm(ImportItemsDialog dialog) : this()
        {
            this.dialog = dialog;
        }

        /// <summary>
        /// Replaces the designer's literal texts with localized strings while layout is suspended,
        /// so the form and header lay out once at the end. Sort entries are replaced by index, so
        /// the designer's order of Date, Name, Creator must stay in step with these three
        /// assignments.
        /// </summary>
        private void Localize()
        {
            this.SuspendLayout();
            this.layoutHeader.SuspendLayout();
            this.Text = StringsLocale.DlgImport_Caption;
            this.chHideContents.Text = StringsLocale.DlgImport_HideContents;
            this.linkShowInstallLog.Text = StringsLocale.DlgImport_ShowLog;
            this.btnCancel.Text = StringsLocale.Dlg_BtnCancel;
            this.btnInstall.Text = StringsLocale.DlgImport_Install;
            this.btnSelectAll.Text = StringsLocale.Dlg_BtnSelectAll;
            this.cbSkipMods.Text = StringsLocale.DlgImport_SkipMods;
            this.columnHeader1.Text = StringsLocale.Column_FileName;
            this.lbSortBy.Text = StringsLocale.SortBy;
            this.cbSortBy.Items[0] = StringsLocale.Date;
            this.cbSortBy.Items[1] = StringsLocale.Name;
            this.cbSortBy.Items[2] = StringsLocale.Creator;
            this.layoutHeader.ResumeLayout();
            this.ResumeLayout();
        }

        /// <summary>
        /// Reads straight through to the owning dialog's list, which AppendNewFile extends before
        /// each reload.
        /// </summary>
        public IReadOnlyList<string> FileNames => this.dialog.FileNames;

        /// <summary>
        /// Mirrors the skip-mods box's Enabled state. LoadContent treats a disabled box as the
        /// signal to probe archives for mods, and HideInstalledContents sets it again from whether
        /// any row is displayed.
        /// </summary>
        public bool SkipModsEnabled
        {
            get
            {
                return this.cbSkipMods.Enabled;
            }
            set
            {
                if (this.cbSkipMods.Enabled != value)
                {
                    this.cbSkipMods.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Mirrors the box's checked state. btnInstall_Click saves it to settings, and
        /// GetFilesToExtract leaves out mod files when it is true.
        /// </summary>
        public bool SkipModsActivated
        {
            get
            {
                return this.cbSkipMods.Checked;
            }
            set
            {
                if (this.cbSkipMods.Checked != value)
                {
                    this.cbSkipMods.Checked = value;
                }
            }
        }

        /// <summary>
        /// Always returns false and ignores writes, so GetFilesToExtract always gathers metastore
        /// files.
        /// </summary>
        public bool? SkipLookbook { get => false; set { } }

        /// <summary>
        /// Localized texts and the list are loaded before base.OnLoad. Type icons then go into
        /// slots 1 to 4 of a five-slot array, which DrawItem indexes by an item's numeric type;
        /// slot 0 stays null. A failure while loading them is swallowed and leaves the array partly
        /// filled.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.Localize();
            this.LoadContent(false);
            base.OnLoad(e);
            //
            try
            {
                this.itemTypeImageCache = new Image[5];
                var streams = Utility.GetManifestResources("Images", "icons4_HH.png", "icons4_BP.png", "icons4_RO.png", "icons5_ALL.png");
                this.itemTypeImageCache[1] = Image.FromStream(streams[0]);
                this.itemTypeImageCache[2] = Image.FromStream(streams[1]);
                this.itemTypeImageCache[3] = Image.FromStream(streams[2]);
                this.itemTypeImageCache[4] = Image.FromStream(streams[3]);
            }
            catch { }
        }

        /// <summary>
        /// Builds loadedItemCache from every path in FileNames, then derives the displayed list,
        /// sizes the virtual list and selects every row. With reload true the caches are emptied
        /// first and everything is read again; with false, new items are appended to what is
        /// cached. A failure on one path is written to the console, and the loop moves on to the
        /// next path.
        /// </summary>
        private void LoadContent(bool reload = false)
        {
            if (this.installedContents == null)
            {
                this.installedContents = new List<ulong>();
            }
            // Remembers the full path of the first selected row, so it can be selected again after
            // a reload rebuilds and re-sorts the list.
            string lastSelectedItem;
            if (this.lvContentList.SelectedIndices.Count > 0 && this.loadedItemCache?.Count > 0)
            {
                lastSelectedItem = this.loadedItemCache[this.lvContentList.SelectedIndices[0]].FileSource.FullPath;
            }
            else
            {
                lastSelectedItem = null;
            }
            // BeginUpdate stops the list from repainting on each change, and the EndUpdate in
            // finally keeps the pair balanced even when loading throws.
            this.lvContentList.BeginUpdate();
            try
            {
                // The size is set to zero before the caches are cleared, so the view doesn't
                // request rows that no longer exist. When displayed and loaded are the same list,
                // clearing loaded has already emptied it. The prebuilt rows point at old
                // ImportItems, so they are dropped too.
                if (reload)
                {
                    this.lvContentList.VirtualListSize = 0;
                    this.loadedItemCache.Clear();
                    if (!object.ReferenceEquals(this.loadedItemCache, this.displayedItemCache))
                    {
                        this.displayedItemCache.Clear();
                    }
                    this.lvcontentCache = null;
                }
                IReadOnlyList<string> fnames = this.FileNames;
                // Loose tray files are accepted only when named 0x0000000N!0x plus 16 hex digits,
                // with N from 1 to 4, ignoring case. For example,
                // 0x00000002!0x0123456789abcdef.trayitem passes, while an N of 5 or a 15-digit id
                // is skipped silently.
                var regEx = new Regex(@"^(?i)0x0000000[1-4]!0x[\da-f]{16}\.trayitem$", RegexOptions.IgnoreCase);
                // Mod probing runs only while the skip-mods box is disabled. hasMods gathers the
                // result across all paths and decides the box state after the loop.
                bool detectMods = !this.SkipModsEnabled;
                bool hasMods = false;

                foreach (string filename in fnames)
                {
                    bool itemHasMods = false;

                    try
                    {
                        string ext = Path.GetExtension(filename).ToLower();
                        switch (ext)
                        {
                            #region Single files (no archive)

                            case ".trayitem": // Files in the form 0x00000001!0x<16-digit-id>
                                if (!regEx.IsMatch(Path.GetFileName(filename)))
                                {
                                    break;
                                }
                                ImportItem singleImportItem = new ImportItem(TrayItem.Open(filename), new FileLink(filename));
                                this.loadedItemCache.Add(singleImportItem);
                                break;

                            #endregion

                            #region Archived files (zipped, regardless of compression)

                            case ".zip":
                            case ".ts4content":
                            case ".7z":
                            case ".rar":
                                {
                                    // OpenArchive reopens zip files with code page 437 when their
                                    // names decode badly. The using block disposes the archive
                                    // before the next path is read.
                                    using (IArchive archive = this.OpenArchive(filename))
                                    {
                                        List<ImportItem> importItems = new List<ImportItem>();
                                        Dictionary<FileLink, Image> importThumbnails = new Dictionary<FileLink, Image>(8);

                                        // Entries are first sorted by key into tray items and
                                        // thumbnails, so the solid pass below can look up each
                                        // streamed entry by its key in either map.
                                        Dictionary<string, IArchiveEntry> itemEntryByName = new Dictionary<string, IArchiveEntry>();
                                        Dictionary<string, IArchiveEntry> thumbnailEntryByName = new Dictionary<string, IArchiveEntry>(8);

                                        // A lazy query over file entries with tray or thumbnail
                                        // extensions; it is enumerated again in the non-solid
                                        // branch.
                                        var filtered = archive.Entries.Where(k => !k.IsDirectory && (
                                                                              k.Key.EndsWith(".trayitem", StringComparison.InvariantCultureIgnoreCase)
                                                                              || k.Key.EndsWith(".hhi", StringComparison.InvariantCultureIgnoreCase)
                                                                              || k.Key.EndsWith(".bpi", StringComparison.InvariantCultureIgnoreCase)
                                                                              || k.Key.EndsWith(".rmi", StringComparison.InvariantCultureIgnoreCase)
                                                                            ));
                                        // The archive counts as carrying mods when any file entry
                                        // ends in .package or .ts4script. Every tray item from it
                                        // is later flagged HasMods.
                                        itemHasMods = archive.Entries.FirstOrDefault(k => !k.IsDirectory && (k.Key.EndsWith(".package", StringComparison.InvariantCultureIgnoreCase)
                                                                                                             || k.Key.EndsWith(".ts4script", StringComparison.InvariantCultureIgnoreCase))) != null;
                                        if (itemHasMods)
                                        {
                                            if (detectMods && !hasMods)
                                            {
                                                hasMods = true;
                                            }
                                        }

                                        // For each item, do a single, fast file name check.
                                        foreach (IArchiveEntry itemEntry in filtered)
                                        {
                                            string itemFilename = Path.GetFileName(itemEntry.Key);
                                            switch (Path.GetExtension(itemFilename).ToLowerInvariant())
                                            {
                                                // Check all items with extensions .trayitem, .hhi, .bpi, and .rmi to find tray items and thumbnails separately
                                                case ".trayitem":
                                                    // The pattern plus the check on character 9 limit
                                                    // the type digit to 1 through 4, the same rule the
                                                    // regex applies to loose files. For
                                                    // 0x00000003!0x0123456789abcdef.trayitem, character
                                                    // 9 is '3', so the entry is kept. Full keys are
                                                    // stored, so entries with the same name in different
                                                    // folders stay separate.
                                                    if (IsValidFilename(itemFilename, "0x0000000?!0x????????????????.trayitem") && itemFilename[9] > '0' && itemFilename[9] < '5')
                                                    {
                                                        itemEntryByName[itemEntry.Key] = itemEntry;
                                                    }
                                                    break;

                                                case ".hhi":
                                                    // A household thumbnail needs 02 in the type
                                                    // position and six hex digits before it that are not
                                                    // all zero.
                                                    if (IsValidFilename(itemFilename, "0x??????02!0x????????????????.hhi") && itemFilename.Substring(2, 6) != "000000")
                                                    {
                                                        thumbnailEntryByName[itemEntry.Key] = itemEntry;
                                                    }
                                                    break;

                                                case ".bpi":
                                                    // .bpi and .rmi thumbnails must carry exactly type
                                                    // 0x00000002.
                                                    if (IsValidFilename(itemFilename, "0x00000002!0x????????????????.bpi"))
                                                    {
                                                        thumbnailEntryByName[itemEntry.Key] = itemEntry;
                                                    }
                                                    break;

                                                case ".rmi":
                                                    if (IsValidFilename(itemFilename, "0x00000002!0x????????????????.rmi"))
                                                    {
                                                        thumbnailEntryByName[itemEntry.Key] = itemEntry;
                                                    }
                                                    break;
                                            }
                                        }

                                        // Open tray items in a single stream if the archive is in solid form.
                                        if (archive.IsSolid)
                                        {
                                            // A solid archive is read as one forward stream: each
                                            // entry is decompressed in order into memory, and its
                                            // key is then checked against the two maps.
                                            // totalMaxFiles lets the loop stop once every wanted
                                            // entry has been seen. For example, 3 tray items and 2
                                            // thumbnails stop it at the fifth match instead of the
                                            // archive's end.
                                            int totalMaxFiles = itemEntryByName.Count + thumbnailEntryByName.Count;
                                            int filesFound = 0;

                                            using (IReader reader = archive.ExtractAllEntries())
                                            {
                                                // A read error ends the pass quietly; items and
                                                // thumbnails gathered before it are still added
                                                // below.
                                                try
                                                {
                                                    // Enumerate through every entry; when a file matches, its content is read.
                                                    while (reader.MoveToNextEntry())
                                                    {
                                                        using (MemoryStream memStream = new MemoryStream())
                                                        {
                                                            reader.WriteEntryTo(memStream);

                                                            if (itemEntryByName.TryGetValue(reader.Entry.Key, out IArchiveEntry _))
                                                            {
                                                                filesFound++;

                                                                // Load tray item detail.
                                                                memStream.Seek(0, SeekOrigin.Begin);
                                                                try
                                                                {
                                                                    // UseCaching makes GetImage read this item's
                                                                    // thumbnail from thumbnailCache instead of
                                                                    // decompressing the archive again. The FileLink
                                                                    // keeps both the entry key and the archive path. A
                                                                    // tray item that fails to parse is skipped but still
                                                                    // counts toward filesFound.
                                                                    ImportItem importItem = new ImportItem(TrayItem.Open(memStream), new FileLink(reader.Entry.Key, filename)) { UseCaching = true };
                                                                    importItems.Add(importItem);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            //
                                                            // Load and save thumbnail image in cache
                                                            //
                                                            else if (thumbnailEntryByName.TryGetValue(reader.Entry.Key, out IArchiveEntry _))
                                                            {
                                                                filesFound++;
                                                                memStream.Seek(0, SeekOrigin.Begin);

                                                                try
                                                                {
                                                                    Image thumb = Sims4.UserData.Utility.LoadImageWithAlpha(memStream);
                                                                    // Thumbnails stay local to this archive and reach
                                                                    // thumbnailCache only if the archive yields at least
                                                                    // one item.
                                                                    importThumbnails[new FileLink(reader.Entry.Key, filename)] = thumb;
                                                                }
                                                                catch
                                                                {
                                                                    // Thumbnail will be loaded in alternative way later on.
                                                                }
                                                            }

                                                            // Break if every files that matches a pattern are extracted
                                                            if (filesFound == totalMaxFiles)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }

                                        // Open tray items as stand-alone using individual entries.
                                        else
                                        {
                                            // Non-solid archives allow direct access to each
                                            // entry, so tray items are parsed from their own entry
                                            // streams. Thumbnails are not read here; GetImage
                                            // fetches them on demand. An exception from
                                            // TrayItem.Open leaves this loop and reaches the
                                            // per-path catch, so none of this archive's items are
                                            // added.
                                            foreach (IArchiveEntry entry in filtered)
                                            {
                                                if (entry.IsDirectory)
                                                {
                                                    continue;
                                                }
                                                string fileName = Path.GetFileName(entry.Key);
                                                string extension = Path.GetExtension(fileName).ToLowerInvariant();
                                                switch (extension)
                                                {
                                                    // Check all items with extensions .trayitem, .hhi, .bpi, and .rmi to find tray items and thumbnails separately
                                                    case ".trayitem":
                                                        if (IsValidFilename(fileName, "0x0000000?!0x????????????????.trayitem") && fileName[9] > '0' && fileName[9] < '5')
                                                        {
                                                            ImportItem importItem = new ImportItem(TrayItem.Open(SharpCompressHelper.Open(entry)), new FileLink(entry.Key, filename));
                                                            importItems.Add(importItem);
                                                        }
                                                        continue;

                                                    // Flag mods
                                                    case ".package":
                                                    case ".ts4script":
                                                        if (!itemHasMods)
                                                        {
                                                            itemHasMods = true;
                                                        }

                                                        if (detectMods && !hasMods)
                                                        {
                                                            hasMods = true;
                                                        }
                                                        continue;

                                                    case ".zip":
                                                        if (!itemHasMods)
                                                        {
                                                            itemHasMods = true;
                                                        }

                                                        if (detectMods && !hasMods)
                                                        {
                                                            try
                                                            {
                                                                using (IArchive subArchive = ArchiveFactory.Open(SharpCompressHelper.Open(entry)))
                                                                {
                                                                    foreach (IArchiveEntry subentry in subArchive.Entries)
                                                                    {
                                                                        if (!subentry.IsDirectory && Path.GetExtension(subentry.Key).Equals(".py", StringComparison.OrdinalIgnoreCase))
                                                                        {
                                                                            hasMods = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        continue;
                                                }
                                            }
                                        }

                                        //
                                        // Add to imported item caches
                                        //
                                        if (importItems.Count > 0)
                                        {
                                            // The mod check above covers the whole archive, so the
                                            // flag is applied to every item from it rather than to
                                            // any single one.
                                            if (itemHasMods)
                                            {
                                                foreach (ImportItem importItem in importItems)
                                                {
                                                    importItem.HasMods = true;
                                                }
                                            }

                                            // Reached only when the archive yields at least one
                                            // item, so thumbnails from an archive with no valid
                                            // items never enter thumbnailCache. A later entry with
                                            // an equal key overwrites the earlier one in the
                                            // cache.
                                            this.loadedItemCache.AddRange(importItems);

                                            foreach (KeyValuePair<FileLink, Image> kv in importThumbnails)
                                            {
                                                this.thumbnailCache[kv.Key] = kv.Value;
                                            }
                                        }
                                    }
                                    break;
                                }

                            #endregion

                            default:
                                // Unsupported extensions are reported only on the console and
                                // skipped.
                                Console.WriteLine("File '" + filename + "' is not supported.");
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }

                }

                //
                // Update the skip-mods check box with the "detectMods" result
                //
                if (detectMods)
                {
                    // When mods were found, the box is unchecked so mods install by default;
                    // otherwise it is disabled. HideInstalledContents, called just below, sets
                    // Enabled again from the displayed count.
                    if (hasMods)
                    {
                        this.cbSkipMods.Checked = false;
                    }
                    else
                    {
                        this.cbSkipMods.Enabled = false;
                    }
                }

                //
                // Sort Content & Update ListView UI
                //
                this.loadedItemCache.Sort(new ImportItemSorter(TrayItemSortMode.Date, ListSortDirection.Descending));
                // After the newest-first sort by date, displayed starts as the same list object as
                // loaded. HideInstalledContents copies it before removing anything, so loaded
                // stays complete.
                this.displayedItemCache = this.loadedItemCache;
                this.lvContentList.VirtualListSize = this.displayedItemCache.Count;
                // On reload, the remembered row is found again by its path, ignoring case.
                // SelectAllFiles below then adds every index anyway.
                if (reload && lastSelectedItem != null)
                {
                    for (int i = 0; i < this.loadedItemCache.Count; i++)
                    {
                        if (this.loadedItemCache[i].FileSource.FullPath.Equals(lastSelectedItem, StringComparison.OrdinalIgnoreCase))
                        {
                            this.lvContentList.SelectedIndices.Clear();
                            this.lvContentList.SelectedIndices.Add(i);
                            break;
                        }
                    }
                }
                // Passing false makes HideInstalledContents rescan the Tray folder, so items
                // installed since the last load are hidden too.
                this.HideInstalledContents(false);
                this.SelectAllFiles();
            }
            finally
            {
                this.lvContentList.EndUpdate();
            }
        }

        /// <summary>
        /// Adds the given paths to the dialog's list and reloads everything. When the list already
        /// holds paths, blank ones and those already listed (ignoring case) are skipped; when it is
        /// empty, all are added unfiltered. Each existing path absorbs only one incoming copy. For
        /// example, dropping a.zip twice while a.zip is listed matches the first copy to the listed
        /// index and lets the second through.
        /// </summary>
        private void AppendNewFile(params string[] filenames)
        {
            if (filenames != null && filenames.Length != 0)
            {
                if (this.dialog.FileNames.Count > 0)
                {
                    var result = new List<string>(filenames.Length);
                    var existingFileIndexes = new List<int>(filenames.Length / 2);
                    for (int i = 0; i < filenames.Length; i++)
                    {
                        if (!string.IsNullOrWhiteSpace(filenames[i]))
                        {
                            string filename = filenames[i];
                            for (int j = 0; j < this.dialog.FileNames.Count; j++)
                            {
                                if (existingFileIndexes.IndexOf(j) == -1 && this.dialog.FileNames[j].Equals(filename, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    existingFileIndexes.Add(j);
                                    filename = null;
                                    break;
                                }
                            }
                            if (filename != null)
                            {
                                result.Add(filename);
                            }
                        }
                    }
                    this.dialog.AddFileNames(result.ToArray());
                }
                else
                {
                    this.dialog.AddFileNames(filenames);
                }
                this.LoadContent(true);
            }
        }

        /// <summary>
        /// Matches by position: the lengths must be equal, each '?' in the pattern accepts one hex
        /// digit of either case, and every other character must match ignoring case. Pattern
        /// 0x0000000?!0x????????????????.trayitem accepts 0x00000004!0x0123456789ABCDEF.trayitem,
        /// but rejects a 'g' in the id or an extra digit.
        /// </summary>
        private bool IsValidFilename(string filename, string pattern = "0x????????!0x????????????????")
        {
            if (filename.Length == pattern.Length)
            {
                int count = Math.Max(filename.Length, pattern.Length);
                for (int i = 0; i < count; i++)
                {
                    if (pattern[i] == '?')
                    {
                        switch (filename[i])
                        {
                            case '0':
                            case '1':
                            case '2':
                            case '3':
                            case '4':
                            case '5':
                            case '6':
                            case '7':
                            case '8':
                            case '9':
                            case 'A':
                            case 'B':
                            case 'C':
                            case 'D':
                            case 'E':
                            case 'F':
                            case 'a':
                            case 'b':
                            case 'c':
                            case 'd':
                            case 'e':
                            case 'f':
                                continue;
                            default:
                                return false;
                        }
                    }
                    else if (filename[i] != pattern[i] && char.ToLowerInvariant(filename[i]) != char.ToLowerInvariant(pattern[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds installedContents from the top-level tray files in the game's Tray folder,
        /// reading one id from each. A file counts only when its first 32-bit integer is 0 and its
        /// second is positive. After that, protobuf fields are read until the first field numbered
        /// 1, whose value is recorded, or until the stream ends. Unreadable files are skipped. If
        /// the folder does not exist, the previous list is kept.
        /// </summary>
        private void LoadInstalledContent()
        {
            string dir = GameInstallation.UserDataTrayDir;
            if (Directory.Exists(dir))
            {
                IEnumerable<string> files = Directory.EnumerateFiles(dir, "0x????????!0x????????????????.trayitem", SearchOption.TopDirectoryOnly);
                this.installedContents = new List<ulong>(100);
                foreach (string file in files)
                {
                    try
                    {
                        using (FileStream stream = SafeFileAccess.OpenRead(file))
                        {
                            using (ProtoReader reader = new ProtoReader(stream, true))
                            {
                                byte[] reserved = new byte[2 * sizeof(int)];
                                stream.Read(reserved, 0, 2 * sizeof(int));
                                if (BitConverter.ToInt32(reserved, 0) == 0 && BitConverter.ToInt32(reserved, 4) > 0)
                                {
                                    ProtoFieldResult field;
                                    while (true)
                                    {
                                        field = reader.ReadNextMessage();
                                        if (field.error != ProtoResultError.StreamEnd)
                                        {
                                            if (field.number != 1)
                                            {
                                                continue;
                                            }
                                            // The value is converted through long to ulong, so a
                                            // negative long keeps its bit pattern; for example, -1
                                            // becomes 18446744073709551615.
                                            this.installedContents.Add((ulong)(long)field.value);
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// When the hide box is checked, narrows displayedItemCache to items whose id is not in
        /// installedContents. With refresh false, the Tray folder is rescanned first; with true,
        /// the in-memory list is reused, which the install routines keep up to date. Callers such
        /// as LoadContent and chHideContents_CheckedChanged reset displayed to loaded first to get
        /// a fresh filter. The last three lines run in every case.
        /// </summary>
        private void HideInstalledContents(bool refresh)
        {
            if (this.chHideContents.Checked)
            {
                if (!refresh)
                {
                    this.LoadInstalledContent();
                }
                if (this.installedContents?.Count > 0)
                {
                    for (int i = 0; i < this.displayedItemCache.Count; i++)
                    {
                        if (this.installedContents.Contains(this.displayedItemCache[i].Id))
                        {
                            // The list is copied on the first removal so loadedItemCache keeps
                            // every item. The i-- revisits the index that the next item slid into.
                            if (object.ReferenceEquals(this.displayedItemCache, this.loadedItemCache))
                            {
                                this.displayedItemCache = new List<ImportItem>(this.loadedItemCache);
                            }
                            this.displayedItemCache.RemoveAt(i--);
                        }
                    }
                }
                else
                {
                    // There are no installed ids, so nothing is hidden.
                    this.displayedItemCache = this.loadedItemCache;
                }
            }
            this.lvcontentCache = null;
            this.lvContentList.VirtualListSize = this.displayedItemCache.Count;
            this.cbSkipMods.Enabled = this.displayedItemCache.Count > 0;
        }

        /// <summary>
        /// Selects each virtual index one at a time. LoadContent and btnSelectAll_Click wrap the
        /// call in BeginUpdate/EndUpdate, so the list doesn't repaint for each index.
        /// </summary>
        private void SelectAllFiles()
        {
            for (int i = 0; i < this.lvContentList.VirtualListSize; i++)
            {
                this.lvContentList.SelectedIndices.Add(i);
            }
        }

        /// <summary>
        /// Serves a row from the block prepared by CacheVirtualItems when the index falls inside
        /// it; otherwise builds one on the spot. The text is empty because DrawItem paints
        /// everything. The ImportItem travels in Tag for DrawItem, and Checked mirrors IsSelected.
        /// </summary>
        private void lvContentList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (this.lvcontentCache != null && e.ItemIndex >= this.firstItem && e.ItemIndex < this.firstItem + this.lvcontentCache.Length)
            {
                e.Item = this.lvcontentCache[e.ItemIndex - this.firstItem];
            }
            else
            {
                int index = e.ItemIndex;
                e.Item = new ListViewItem("")
                {
                    Name = Path.GetFileName(this.displayedItemCache[index].FileSource.filename),
                    Checked = this.displayedItemCache[index].IsSelected,
                    Tag = this.displayedItemCache[index]
                };
            }
        }

        private void lvContentList_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
        {
            // A request that lies wholly inside the cached block is a hit. For example, a cache
            // starting at 10 with length 15 covers 10 to 24, so a request for 12 to 24 reuses it,
            // while 20 to 30 rebuilds it.
            if (this.lvcontentCache != null && e.StartIndex >= this.firstItem && e.EndIndex <= this.firstItem + this.lvcontentCache.Length)
            {
                // A cache hit, nothing to rebuild.
            }
            else
            {
                this.firstItem = e.StartIndex;
                // For example, StartIndex 10 and EndIndex 24 give 15 rows.
                int length = e.EndIndex - e.StartIndex + 1; // indexes are inclusive

                this.lvcontentCache = new ListViewItem[length];

                int index = 0;
                for (int i = 0; i < length; i++)
                {
                    index = i + this.firstItem;
                    ImportItem item = this.displayedItemCache[index];

                    this.lvcontentCache[i] = new ListViewItem("")
                    {
                        Name = Path.GetFileName(item.FileSource.filename),
                        Checked = this.displayedItemCache[index].IsSelected,
                        Tag = item
                    };

                }
            }
        }

        private void lvContentList_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {

        }

        private void lvContentList_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {

        }

        /// <summary>
        /// Padding around each row's content, and the thumbnail width that GetImage passes when
        /// scaling.
        /// </summary>
        const int lv_margins = 4;
        const int lv_thumb_col1_width = 60;

        /// <summary>
        /// Font heights are measured on the first draw; -1 marks a height not yet measured.
        /// </summary>
        int lv_titlefont_height = -1;
        int lv_itemfont_height = -1;
        Font lv_titlefont;
        /// <summary>
        /// Badge images are loaded from resources on first use and kept for every later row.
        /// </summary>
        Image image_featuredstuffs_cached; //featured stuffs
        Image[] image_cc_cached; // 0 for cc, 1 for cc pictures

        /// <summary>
        /// Owner-draws one row as three lines beside a thumbnail. The first line holds the title
        /// with the type icon at its right; the second holds the description with optional CC and
        /// featured badges; the third holds the date with the creator right-aligned. The row height
        /// comes from the designer's 1x60 image list, assigned as SmallImageList. Every horizontal
        /// offset is derived from the bounds after they shrink by the margin and step past the
        /// checkbox glyph.
        /// </summary>
        private void lvContentList_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            ImportItem resourceitem = e.Item.Tag as ImportItem;

            const int spacing = lv_margins;
            Rectangle bounds = e.Bounds;
            // For example, a row at X 0 with width 500 becomes X 4, width 492 after inflating by
            // -4. A 13-pixel checkbox glyph then moves it to X 19, width 477.
            bounds.Inflate(-spacing, -spacing);
            int halfspacing;

            if (this.lvContentList.CheckBoxes)
            {
                Size squareRadioBtnSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, CheckBoxState.UncheckedNormal);
                bounds.X += squareRadioBtnSize.Width + 2;

                // Account for checkbox width, plus some space between checkbox and image
                bounds.Width -= squareRadioBtnSize.Width + 2;
            }

            if (lv_itemfont_height == -1)
            {
                lv_itemfont_height = e.Item.Font.Height;
                lv_titlefont_height = lv_itemfont_height;
            }

            // Draw thumbnail
            try
            {
                // The fallback image is loaded once from resources and kept. If loading fails, it
                // stays null and is tried again on the next draw.
                if (imageBroken == null)
                {
                    try
                    {
                        System.IO.Stream stream = Utility.GetManifestResource("Images", "stop.png");
                        if (stream != null)
                        {
                            imageBroken = Image.FromStream(stream);
                        }
                    }
                    catch { }
                }
                Image image;
                if (resourceitem != null)
                {
                    if (resourceitem.Image == null)
                    {
                        // GetImage stores the scaled thumbnail on the item, so the lookup stops
                        // once an image is found. An item without a thumbnail is looked up again
                        // on each paint. Exceptions are swallowed by the surrounding catch.
                        GetImage(resourceitem, bounds);
                    }
                    image = resourceitem.Image;
                }
                else
                {
                    image = imageBroken;
                }
                if (image != null)
                {
                    Rectangle rect = bounds;
                    // The thumbnail fills a box 60 pixels wide (4 + 56) at the full content
                    // height, stretched with UniformToFill.
                    rect.Width = lv_margins + 56;
                    ImageStretcher.DrawImageStretched(e.Graphics, image, rect, ImageStretchMode.UniformToFill, ImageStretchDirection.Both);
                }
            }
            catch { }

            // Ajuster
            bounds.X += lv_margins + 58;
            // Text starts 62 pixels further right (4 + 58), just past the thumbnail. Continuing
            // the example above, X 19 becomes 81 and width 477 becomes 415.
            bounds.Width -= lv_margins + 58;


            // Draw Title
            if (lv_titlefont == null)
            {
                // The title font is 1.2 times the row font and is created once. Its height plus
                // one pixel sets the height of the title line.
                lv_titlefont = FontHelper.Scale(e.Item.Font, 1.2f, true);
                lv_titlefont_height = lv_titlefont.Height + 1;
            }
            bounds.Y = bounds.Y;
            bounds.Height = lv_titlefont_height; // Compute with new title font height
            // halfspacing splits the room left after one title line and two text lines into three
            // gaps. For example, a 64-pixel row with title height 17 and text height 13 gives (64
            // - 2 - 43) / 3 = 6.
            halfspacing = (e.Item.Bounds.Height - (spacing >> 1) - (lv_titlefont_height + lv_itemfont_height * 2)) / 3;
            // Leaves room at the right for the square type icon, as wide as the title line, plus 2
            // pixels; the width is restored after the title is drawn.
            bounds.Width -= lv_titlefont_height + 2;

            // For a title font that isn't bold, a translucent pass (alpha 96) is drawn first, then
            // the solid pass on top of it in the same bounds.
            if ((lv_titlefont.Style & FontStyle.Bold) == 0)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(96, e.Item.ForeColor)))
                {
                    e.Graphics.DrawString
                    (
                        resourceitem.Name,
                        lv_titlefont,
                        brush,
                        bounds,
                        new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter }
                    );
                }
            }
            using (Brush brush = new SolidBrush(e.Item.ForeColor))
            {
                e.Graphics.DrawString
                (
                    resourceitem.Name,
                    lv_titlefont,
                    brush,
                    bounds,
                    new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter }
                );
            }
            bounds.Width += lv_titlefont_height + 2;


            // Draw corner icons
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            if (resourceitem != null)
            {
                if (this.itemTypeImageCache != null)
                {
                    // The type icon is a square as tall as the title line, placed at the right end
                    // of that line. The icon array is indexed by the item's numeric type.
                    Rectangle isizerect = new Rectangle(bounds.Right - bounds.Height, bounds.Y, bounds.Height, bounds.Height);
                    e.Graphics.DrawImage(this.itemTypeImageCache[(int)resourceitem.Type], isizerect);
                }
            }
            else
            {
                Rectangle isizerect = new Rectangle(bounds.Right - bounds.Height, bounds.Y, bounds.Height, bounds.Height);
                e.Graphics.DrawImage(this.imageBroken, isizerect);
            }

            //
            // Draw Featured Stuff and CC icons
            //
            Size iiconsize = new Size(14, 14);
            bool cc;
            bool featured;

            if (resourceitem != null)
            {
                // The modded-content flag picks the CC badge (index 0); otherwise the CC-picture
                // badge (index 1) is used. Badges are 14x14 on the description line: the CC badge
                // sits 28 pixels from the right edge, the featured badge 14.
                if (resourceitem.TrayItem.Metadata.Metadata.IsModdedContent || resourceitem.TrayItem.Metadata.Metadata.IsImageModdedContent)
                {
                    //
                    // Load images if required
                    //
                    if (this.image_cc_cached == null)
                    {
                        this.image_cc_cached = new Image[]
                        {
                        Sims4TrayImporter.Properties.Resources.icon4_gray_cc,
                        Sims4TrayImporter.Properties.Resources.icon4_gray_ccpic
                        };
                    }

                    int index = resourceitem.TrayItem.Metadata.Metadata.IsModdedContent ? 0 : 1;
                    e.Graphics.DrawImage(this.image_cc_cached[index], new Rectangle(bounds.Right - (iiconsize.Width << 1), bounds.Y + lv_titlefont_height + halfspacing, 14, 14));
                    cc = true;
                }
                else
                {
                    cc = false;
                }

                // The featured badge shows when the item lists any MtxIds.
                if (resourceitem.TrayItem.Metadata.MtxIds != null && resourceitem.TrayItem.Metadata.MtxIds.Length > 0)
                {
                    //
                    // Load images if required
                    //
                    if (this.image_featuredstuffs_cached == null)
                    {
                        this.image_featuredstuffs_cached = Sims4TrayImporter.Properties.Resources.icon4_green_featured;
                    }

                    e.Graphics.DrawImage(this.image_featuredstuffs_cached, new Rectangle(bounds.Right - iiconsize.Width, bounds.Y + lv_titlefont_height + halfspacing, iiconsize.Width, iiconsize.Height));
                    featured = true;
                }
                else
                {
                    featured = false;
                }
            }
            else
            {
                cc = false;
                featured = false;
            }

            e.Graphics.InterpolationMode = InterpolationMode.Default;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;

            // Draw item description, sub-title and additional info
            if (resourceitem != null)
            {
                // The description width shrinks by 14 pixels for each badge, so its ellipsis stops
                // before them. It widens back for the date line.
                bounds.Y += lv_titlefont_height + halfspacing;
                if (cc)
                {
                    bounds.Width -= iiconsize.Width;
                }
                if (featured)
                {
                    bounds.Width -= iiconsize.Width;
                }
                e.Graphics.DrawString
                (
                    resourceitem.TrayItem.Metadata.Description,
                    e.Item.Font,
                    SystemBrushes.GrayText,
                    bounds,
                    new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter }
                );
                if (cc)
                {
                    bounds.Width += iiconsize.Width;
                }
                if (featured)
                {
                    bounds.Width += iiconsize.Width;
                }

                bounds.Y += lv_itemfont_height + halfspacing;
                e.Graphics.DrawString
                (
                    Sims4.UserData.Utility.TimestampToDateTime(resourceitem.TrayItem.Metadata.ItemTimestamp, true).ToShortDateString(),
                    e.Item.Font,
                    SystemBrushes.GrayText,
                    bounds
                );

                // Draw creator
                string creatorname = resourceitem.TrayItem.Metadata.ModifierName ?? resourceitem.TrayItem.Metadata.CreatorName;
                // The modifier name is shown when present, otherwise the creator name. Names that
                // IsValidPlayer rejects are shown as "--". The creator shares the date line,
                // right-aligned.
                if (!TrayItemUtility.CreatorInfo.IsValidPlayer(creatorname, 0UL))
                {
                    creatorname = "--";
                }
                e.Graphics.DrawString
                (
                    creatorname,
                    e.Item.Font,
                    ControlBrushes.CommandNormal,
                    bounds,
                    new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Far }
                );
            }


            // Turns off default rendering, so only the painting above appears.
            e.DrawDefault = false;
        }

        private void lvContentList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Install is enabled only while at least one row is selected.
            if (this.lvContentList.SelectedIndices.Count > 0)
            {
                this.btnInstall.Enabled = true;
            }
            else
            {
                this.btnInstall.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps the single column 10 pixels narrower than the list's client width, so it follows
        /// every resize.
        /// </summary>
        private void lvContentList_SizeChanged(object sender, EventArgs e)
        {
            Rectangle clientRectangle = SeldaZa.Windows.Forms.UnsafeNativeMethods.FormUtility.GetClientRect(this.lvContentList);
            Rectangle windowRectangle = SeldaZa.Windows.Forms.UnsafeNativeMethods.FormUtility.GetWindowRect(this.lvContentList);
            int width = clientRectangle.Width;
            int windowWidth = windowRectangle.Width;
            BorderStyle borderStyle = this.lvContentList.BorderStyle;
            this.lvContentList.Columns[0].Width = width - 10;
        }

        /// <summary>
        /// Finds and scales the thumbnail for one item, stores it in item.Image and returns it;
        /// null means none was found. Only types from Residential through VideoImage, in enum
        /// order, are looked up. Solid-archive items read thumbnailCache. Other archive items
        /// reopen the archive and search the tray item's folder inside it. Loose files search their
        /// own directory. Scaling targets 60 pixels wide by the given bounds height.
        /// </summary>
        private Image GetImage(ImportItem trayItem, Rectangle bounds)
        {
            Image result;
            if (trayItem.Type >= ExchangeItemTypes.Residential && trayItem.Type <= ExchangeItemTypes.VideoImage)
            {
                FileLink source = trayItem.FileSource;
                //
                // Search image in thumbnail cache
                //
                if (trayItem.UseCaching)
                {
                    // Matching is by name ending. The tray item's name without extension, from
                    // index 14 on, is the last 15 hex digits of its id. For example, for
                    // ...!0x0123456789abcdef that is 123456789abcdef, and a cached thumbnail whose
                    // name ends with it is used.
                    result = this.thumbnailCache.FirstOrDefault(k => Path.GetFileNameWithoutExtension(k.Key.filename).EndsWith(
                            Path.GetFileNameWithoutExtension(source.filename).Substring(14), StringComparison.InvariantCultureIgnoreCase)).Value
                            .GetScaledImage(new Size(lv_thumb_col1_width, bounds.Height), ImageScaleMode.ProportionalStretch, InterpolationMode.High);
                    trayItem.Image = result;
                    return result;
                }

                //
                // Load image from source
                //
                string ext = trayItem.Type == ExchangeItemTypes.Residential ? ".hhi" : trayItem.Type == ExchangeItemTypes.Room ? ".rmi" : ".bpi";
                // The thumbnail extension follows the type: .hhi for Residential, .rmi for Room,
                // and .bpi for every other type in range. Archive items reopen their source
                // archive and search only the tray item's own folder in it. The search looks for
                // 0x, any eight characters, !0x and the id as 16 lowercase hex digits, and the
                // first hit is decoded.
                if (source.IsFromArchive)
                {
                    string archiveExt = Path.GetExtension(source.source).ToLower();
                    switch (archiveExt)
                    {
                        case ".zip":
                        case ".ts4content":
                        case ".7z":
                        case ".rar":

                            using (IArchive archive = OpenArchive(source.source))
                            {
                                var files = this.FindFileInArchive(archive, Path.GetDirectoryName(source.filename), "0x????????!0x" + trayItem.Id.ToString("x16") + ext);
                                if (files.Length > 0)
                                {
                                    using (MemoryStream stream = new MemoryStream())
                                    {
                                        IArchiveEntry entry = SharpCompressHelper.GetEntry(archive, files[0], true);

                                        using (Stream entryStream = SharpCompressHelper.Open(entry))
                                        {
                                            entryStream.CopyTo(stream);
                                            stream.Seek(0, SeekOrigin.Begin);
                                            result = Sims4.UserData.Utility.LoadImageWithAlpha(stream, (long)(int)entry.Size)
                                                            .GetScaledImage(new Size(lv_thumb_col1_width, bounds.Height), ImageScaleMode.ProportionalStretch, InterpolationMode.High);
                                            trayItem.Image = result;
                                            return result;
                                        }
                                    }
                                }
                            }
                            break;


                    }
                }
                else
                {
                    // For loose tray files, the thumbnail must sit in the same directory; the
                    // wildcard matches it whatever its eight type digits are.
                    string file = Directory.EnumerateFiles(Path.GetDirectoryName(trayItem.FileSource.filename), "0x????????!0x" + trayItem.Id.ToString("x16") + ext, SearchOption.TopDirectoryOnly).FirstOrDefault();
                    if (file != null)
                    {
                        result = Sims4.UserData.Utility.LoadImageWithAlpha(file)
                                    .GetScaledImage(new Size(lv_thumb_col1_width, bounds.Height), ImageScaleMode.ProportionalStretch, InterpolationMode.High);
                        trayItem.Image = result;
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds certain file in an archive.
        /// </summary>
        private string[] FindFileInArchive(IArchive archive, string path, string pattern, bool patternIsRegEx = false)
        {
            // Returns the keys of file entries whose name matches the pattern. When path is
            // non-blank, only entries whose directory equals it (ignoring case) are tried; a blank
            // path accepts every folder. Wildcards become a regex: '.' is escaped, '?' matches any
            // one character and '*' any run. For example, 0x????????!0x0123456789abcdef.hhi
            // becomes 0x........!0x0123456789abcdef\.hhi. The regex is unanchored, so a match
            // anywhere in the name counts.
            bool acceptAll = !string.IsNullOrWhiteSpace(path);
            Regex regex = new Regex(patternIsRegEx ? pattern : pattern.Replace(".", "\\.").Replace("?", ".").Replace("*", ".*"), RegexOptions.IgnoreCase);
            List<string> files = new List<string>();
            foreach (IArchiveEntry entry in archive.Entries)
            {
                if (!entry.IsDirectory)
                {
                    if (!acceptAll || Path.GetDirectoryName(entry.Key).Equals(path, StringComparison.OrdinalIgnoreCase))
                    {
                        if (regex.IsMatch(SharpCompressHelper.GetName(entry)))
                        {
                            files.Add(entry.Key);
                        }
                    }
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Unchecking the box shows the full loaded list. Checking it filters again against the
        /// in-memory installed ids without rescanning the folder.
        /// </summary>
        private void chHideContents_CheckedChanged(object sender, EventArgs e)
        {
            this.lvContentList.BeginUpdate();
            this.displayedItemCache = this.loadedItemCache;
            this.HideInstalledContents(true);
            this.lvContentList.EndUpdate();
        }

        /// <summary>
        /// Selects every displayed row, with painting batched.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            this.lvContentList.BeginUpdate();
            this.SelectAllFiles();
            this.lvContentList.EndUpdate();
        }

        /// <summary>
        /// Installs the selected rows, with AllowDrop off during the run. The selection is split
        /// into loose tray files, copied into the Tray folder, and archive items grouped by archive
        /// path, so each archive is opened once for all its items. Afterwards, temp leftovers are
        /// removed and installed rows are hidden when the hide box is checked. A message confirms
        /// when any file was counted, and the installed ids go to the dialog.
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            Settings.Default.SkipMods = this.SkipModsActivated;
            this.AllowDrop = false;
            string dir = GameInstallation.UserDataDir;
            string dirTray = GameInstallation.UserDataTrayDir;
            string dirMods = GameInstallation.UserDataModsDir;
            LogWriter log = new LogWriter("installContent_log.txt", false);
            log.LogWrite(StringsLocale.InstLog_Start);
            log.LogWrite(string.Format(StringsLocale.InstLog_DestFolder, dir));
            int totalcount = 0;
            List<ImportItem> singleFileItems = new List<ImportItem>(4);
            Dictionary<string, List<ImportItem>> archivedItems = new Dictionary<string, List<ImportItem>>(4);
            // Selected indices refer to displayedItemCache, the list the virtual view shows.
            ListView.SelectedIndexCollection c = this.lvContentList.SelectedIndices;
            int count = c.Count;
            for (int i = 0; i < count; i++)
            {
                int index = c[i];
                ImportItem importItem = this.displayedItemCache[index];
                if (importItem.FileSource.IsFromArchive)
                {
                    if (!archivedItems.TryGetValue(importItem.FileSource.source, out List<ImportItem> value))
                    {
                        archivedItems[importItem.FileSource.source] = value = new List<ImportItem>(4);
                    }
                    value.Add(importItem);
                }
                else
                {
                    singleFileItems.Add(importItem);
                }
            }
            foreach (ImportItem importItem in singleFileItems)
            {
                // Loose files go into the Tray folder itself. Archives receive the user data root
                // and add Tray or Mods below it.
                this.InstallFromFiles(importItem, dirTray, log, ref totalcount);
            }

            foreach (var archItems in archivedItems)
            {
                this.InstallFromArchives(archItems.Key, archItems.Value, dir, log, ref totalcount);
            }

            //
            // Clean temporary files that may be left aside by bad archives
            //
            string tempFolder = Path.Combine(Path.GetTempPath(), "_S4TI");
            // Cleans _S4TI under the temp path, which the solid-archive install fills through its
            // _tmp folder. Only when _tmp exists are tray-related files deleted anywhere below it,
            // followed by the folders, deepest first. Directory.Delete is not recursive, so a
            // folder still holding another file, such as a mod left in _tmp/Mods, throws, and the
            // inner catch skips the rest. _S4TI itself is then removed, which fails quietly if it
            // isn't empty.
            try
            {
                if (Directory.Exists(tempFolder))
                {
                    string tmpEntriesFolder = Path.Combine(tempFolder, "_tmp");
                    try
                    {
                        if (Directory.Exists(tmpEntriesFolder))
                        {
                            foreach (var file in Directory.EnumerateFiles(tempFolder, "*.*", SearchOption.AllDirectories))
                            {
                                var ext = Path.GetExtension(file).ToLowerInvariant();
                                switch (ext)
                                {
                                    case ".trayitem":
                                    case ".householdbinary":
                                    case ".blueprint":
                                    case ".room":
                                    case ".hhi":
                                    case ".sgi":
                                    case ".bpi":
                                    case ".rmi":
                                        File.Delete(file);
                                        break;
                                }
                            }

                            var folders = Directory.EnumerateDirectories(tempFolder, "*.*", SearchOption.AllDirectories);
                            // Sort descending so subfolders are deleted before their parents.
                            var foldersByLength = folders.OrderByDescending(k => k);
                            foreach (var folder in foldersByLength)
                                Directory.Delete(folder);
                            Directory.Delete(tmpEntriesFolder);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    Directory.Delete(tempFolder);
                }
            }
            catch (Exception)
            {
            }

            log.LogWrite("");
            this.lvContentList.BeginUpdate();
            // Passing true reuses installedContents, to which the install routines added each
            // installed id, so newly installed rows disappear without a rescan.
            this.HideInstalledContents(true);
            this.lvContentList.EndUpdate();
            this.btnInstall.Enabled = this.lvContentList.VirtualListSize > 0;
            if (totalcount > 0)
            {
                MessageBox.Show(this, StringsLocale.DlgImport_MsgInstallDone_Text, StringsLocale.DlgImport_MsgInstallDone_Title);
            }

            // Distinct drops the repeats left by ids that are added once per installed file.
            this.dialog.InstalledItems.AddRange(this.recentItems.Distinct());
            this.AllowDrop = true;
        }

        /// <summary>
        /// For .zip and .ts4content, builds options that decode entry names with code page 437; the
        /// encoding object is created once and reused. Other archive types get null.
        /// </summary>
        private ReaderOptions CreateReaderOptions(string archiveType = ".zip")
        {
            if (archiveType == ".zip" || archiveType == ".ts4content")
            {
                if (this.zipReaderEncoding == null)
                {
                    this.zipReaderEncoding = Encoding.GetEncoding(437); //IBM437 encoding
                }
                var archiveEncoding = new ArchiveEncoding()
                {
                    Default = zipReaderEncoding
                };
                return new ReaderOptions
                {
                    ArchiveEncoding = archiveEncoding
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A zip archive, recognized by extension or by its opened type, needs reopening when any
        /// entry key contains U+FFFD, the replacement character produced when a name's bytes don't
        /// decode. The scan stops at the first such key. Other archive types are never reopened.
        /// </summary>
        private bool NeedReaderOptions(string archiveName, IArchive archive)
        {
            string ext = Path.GetExtension(archiveName).ToLowerInvariant();
            if (ext == ".zip" || ext == ".ts4content" || archive is ZipArchive)
            {
                bool needsReaderOption = false;
                foreach (IArchiveEntry entry in archive.Entries)
                {
                    if (entry.Key.Contains('\uFFFD'))
                    {
                        needsReaderOption = true;
                        break;
                    }
                }
                return needsReaderOption;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the archive with defaults first. If names come out with replacement characters,
        /// the archive is closed and reopened with the cached code page 437 options. The caller
        /// owns the returned archive and must dispose it.
        /// </summary>
        private IArchive OpenArchive(string filename)
        {
            IArchive archive = ArchiveFactory.Open(filename);
            if (this.NeedReaderOptions(filename, archive))
            {
                archive.Dispose();
                if (this.zipReaderOptions == null)
                {
                    this.zipReaderOptions = this.CreateReaderOptions(".zip");
                }
                archive = ArchiveFactory.Open(filename, this.zipReaderOptions);
            }
            return archive;
        }

        /// <summary>
        /// Installs files from the filesystem (outside an archive).
        /// </summary>
        private void InstallFromFiles(ImportItem importItem, string destpath, LogWriter log, ref int totalcount)
        {
            // Copies each file that TrayItem.GetFiles lists into destpath, by file name. File.Copy
            // is called without overwrite, so an existing destination makes the copy fail, and the
            // failure is logged. count and totalcount rise before copying, so they count attempts.
            // The id is added once per file processed, so installedContents and recentItems can
            // hold repeats.
            log.LogWrite(string.Format(StringsLocale.InstLog_Install2, "0x" + importItem.Id.ToString("X16"), importItem.TrayItem.Metadata.Name));
            int count = 0;
            string destpathPNG = System.IO.Path.Combine(destpath, "Tray");
            if (!Directory.Exists(destpathPNG)) Directory.CreateDirectory(destpathPNG);
            foreach (string copyFile in importItem.TrayItem.GetFiles())
            {
                // A '?' name is GetFiles' placeholder for a missing household thumbnail.
                if (Path.GetFileName(copyFile).Contains('?')) continue;
                string destFile = Path.Combine(destpath, Path.GetFileName(copyFile));
                try
                {
                    log.LogWrite(string.Format(StringsLocale.InstLog_From, copyFile));
                    count++;
                    totalcount++;
                    File.Copy(copyFile, destFile);
                    log.LogWrite(string.Format(StringsLocale.InstLog_To, destFile));
                    try
                    {
                        var sourceInfo = new System.IO.FileInfo(copyFile);
                        var destInfo = new System.IO.FileInfo(destFile);
                        destInfo.LastAccessTimeUtc = sourceInfo.LastAccessTimeUtc;
                        destInfo.LastWriteTimeUtc = sourceInfo.LastWriteTimeUtc;
                        log.LogWrite(StringsLocale.InstLog_FileAttrDone);
                    }
                    catch
                    {
                        log.LogWrite(StringsLocale.InstLog_Error_FileAttr);
                    }
                }
                catch
                {
                    log.LogWrite(string.Format(StringsLocale.InstLog_Error_CopyFileFailed, copyFile));
                }
                if (count > 0)
                {
                    this.installedContents.Add(importItem.TrayItem.Metadata.Id);
                    this.recentItems.Add(importItem.TrayItem.Metadata.Id);
                }
            }
            log.LogWrite(string.Format(StringsLocale.InstLog_Count, count));
        }

        /// <summary>
        /// Extracts files from an archive and installs it into the game
        /// </summary>
        private void InstallFromArchives(string archiveName, List<ImportItem> importItems, string destpath, LogWriter log, ref int totalcount)
        {
            // Only the four archive extensions are handled; any other is skipped silently. Solid
            // archives take the temp-extraction path; others read their entries directly.
            string ext = Path.GetExtension(archiveName).ToLowerInvariant();
            if (ext == ".zip" || ext == ".ts4content" || ext == ".7z" || ext == ".rar")
            {
                using (IArchive archive = this.OpenArchive(archiveName))
                {
                    var archiveFile = new ArchiveFile(archive, archiveName);
                    if (archive.IsSolid)
                    {
                        this.InstallFromSolidArchive(archiveFile, importItems, destpath, log, ref totalcount);
                    }
                    else
                    {
                        this.InstallFromStandardArchive(archiveFile, importItems, destpath, log, ref totalcount);
                    }
                }
            }
        }

        /// <summary>
        /// Identify items and mods to install from the archive.
        /// </summary>
        private void GetFilesToExtract(IArchive archive, List<ImportItem> importItems, out Dictionary<ImportItem, string[]> itemFiles, out string[] modFiles, out string[] metastoreFiles, out List<string> allFiles)
        {
            // Gathers the archive keys to install: each item's files through GetItemFiles, mod
            // files unless SkipModsActivated is set, and metastore files unless SkipLookbook is
            // true. allFiles joins every list, so the solid path can match each streamed entry
            // against it. Groups that are skipped come back as empty arrays, never null.
            itemFiles = new Dictionary<ImportItem, string[]>(importItems.Count);
            allFiles = new List<string>(importItems.Count * 5);
            foreach(var item in importItems)
            {
                var itemFileList = this.GetItemFiles(item, archive);
                itemFiles[item] = itemFileList;
                if (itemFileList.Length > 0)
                {
                    allFiles.AddRange(itemFileList);
                }
            }
            if (!SkipModsActivated)
            {
                modFiles = this.GetModFiles(archive);
                if (modFiles.Length > 0)
                {
                    allFiles.AddRange(modFiles);
                }
            }
            else
            {
                modFiles = Array.Empty<string>();
            }
            if (!SkipLookbook.HasValue || !SkipLookbook.Value)
            {
                metastoreFiles = this.GetMetastoreFiles(archive);
                if (metastoreFiles.Length > 0)
                {
                    allFiles.AddRange(metastoreFiles);
                }
            }
            else
            {
                metastoreFiles = Array.Empty<string>();
            }
        }


        /// <summary>
        /// Installs files from an archive in solid form.
        /// </summary>
        /// <param name="archiveFile">An SharpCompress instance of an archive.</param>
        /// <param name="importItems">A list of ImportItem objects</param>
        /// <param name="destpath">Game install directory</param>
        /// <param name="log">File log</param>
        /// <param name="totalcount">Total files count extracted from archive</param>
        private void InstallFromSolidArchive(ArchiveFile archiveFile, List<ImportItem> importItems, string destpath, LogWriter log, ref int totalcount)
        {
            // A solid archive can only be decompressed in sequence, so the needed entries are
            // first written to temp files in one pass and then moved into place. Tray files go to
            // Tray, replacing existing ones. Mods go to Mods and never replace existing files.
            // Metastore XML is merged into the default CC store.
            List<string> allFiles;
            Dictionary<ImportItem, string[]> itemFiles;
            string[] modFiles;
            string[] metastoreFiles;
            this.GetFilesToExtract(archiveFile.Archive, importItems, out itemFiles, out modFiles, out metastoreFiles, out allFiles);

            //
            // Extract files to a directory structure
            //
            Dictionary<string, string> streamFiles = new Dictionary<string, string>(allFiles.Count);
            // Each needed entry is written by file name into _tmp/Mods (one numbered subfolder per
            // entry), _tmp/_Metastore or _tmp/Tray. streamFiles maps the archive key to that temp
            // path for the copy steps below.
            string tempRootDir = Path.Combine(Path.GetTempPath(), "_S4TI", "_tmp");
            using (IReader reader = archiveFile.Archive.ExtractAllEntries())
            {
                // The pass stops once as many wanted entries have been written as allFiles holds.
                // Unwanted entries are decompressed into a throwaway stream.
                int totalCount = allFiles.Count;
                int count = 0;
                while (reader.MoveToNextEntry())
                {
                    IEntry entry = reader.Entry;
                    if (entry.IsDirectory)
                    {
                        continue;
                    }
                    try
                    {
                        if (allFiles.Contains(entry.Key))
                        {
                            count++;
                            string filename = Path.GetFileName(entry.Key);
                            string fileext = Path.GetExtension(filename);
                            bool mod = fileext.EndsWith(".package", StringComparison.InvariantCultureIgnoreCase) || fileext.EndsWith(".ts4script", StringComparison.InvariantCultureIgnoreCase);
                            bool ccexporter = fileext.Equals(".xml", StringComparison.InvariantCultureIgnoreCase) && filename.EndsWith("_metastore.xml", StringComparison.InvariantCultureIgnoreCase);

                            string item;
                            if (mod == true)
                            {
                                // The running count gives each mod its own folder, so same-named
                                // mods from different archive folders don't overwrite each other.
                                // For example, A/x.package and B/x.package land in separate
                                // numbered folders such as Mods/3/x.package and Mods/5/x.package.
                                item = Path.Combine(tempRootDir, "Mods", count.ToString(), filename);
                            }
                            else if (ccexporter == true)
                            {
                                item = Path.Combine(tempRootDir, "_Metastore", filename);
                            }
                            else
                            {
                                item = Path.Combine(tempRootDir, "Tray", filename);
                            }

                            streamFiles[entry.Key] = item;

                            string itemdir = Path.GetDirectoryName(item);
                            if (!Directory.Exists(itemdir))
                            {
                                Directory.CreateDirectory(itemdir);
                            }

                            using (FileStream outStream = File.Create(item))
                            {
                                reader.WriteEntryTo(outStream);
                            }

                            //
                            // Save the File DTS
                            //
                            if (entry.LastModifiedTime.HasValue)
                            {
                                // The archive's modification time is set on the temp file, so it
                                // survives the later move.
                                FileInfo finfo = new FileInfo(item);
                                finfo.LastWriteTime = ((IEntry)entry).LastModifiedTime.Value;
                            }
                        }
                        else
                        {
                            using (MemoryStream stream = new MemoryStream())
                            {
                                reader.WriteEntryTo(stream);
                            }
                        }
                    }
                    catch
                    {
                    }

                    if (count >= totalCount) //All files extracted, so we skip useless processing time
                    {
                        break;
                    }
                }
            }

            FileLink chosedFile = archiveFile.FileSource;

            //
            // Install the tray item files
            //
            string destpathPNG = System.IO.Path.Combine(destpath, "Tray");
            if (!Directory.Exists(destpathPNG)) Directory.CreateDirectory(destpathPNG);
            foreach (KeyValuePair<ImportItem, string[]> itemAndFiles in itemFiles)
            {
                ImportItem item = itemAndFiles.Key;
                int iteminstalledcount = 0;
                log.LogWrite(string.Format(StringsLocale.InstLog_Install2, "0x" + item.Id.ToString("X16"), item.TrayItem.Metadata.Name));

                try
                {
                    foreach (string copyFile in itemAndFiles.Value)
                    {
                        try
                        {
                            totalcount++;
                            log.LogWrite(string.Format(StringsLocale.InstLog_From, (chosedFile.source ?? chosedFile.filename) + "|" + copyFile));

                            // Keys that were never extracted are absent from streamFiles. The
                            // lookup then throws, and the outer catch logs the file as not found
                            // after totalcount has already risen.
                            string copiedFile = streamFiles[copyFile];
                            string desTrayFiles = Path.Combine(destpathPNG, Path.GetFileName(copyFile));

                            if (File.Exists(copiedFile))
                            {
                                log.LogWrite(string.Format(StringsLocale.InstLog_To, desTrayFiles));
                                try
                                {
                                    // Tray files replace existing ones: the old file is deleted
                                    // before the move. If the move fails, the temp copy is deleted
                                    // and the failure logged. iteminstalledcount still rises for
                                    // every temp file that existed.
                                    if (File.Exists(desTrayFiles))
                                    {
                                        File.Delete(desTrayFiles);
                                    }
                                    File.Move(copiedFile, desTrayFiles);
                                }
                                catch
                                {
                                    File.Delete(copiedFile);
                                    log.LogWrite(string.Format(StringsLocale.InstLog_Error_CopyFileFailed, copyFile));
                                }
                                iteminstalledcount++;
                            }
                        }
                        catch
                        {
                            log.LogWrite(string.Format(StringsLocale.InstLog_Error_FileNotFound, Path.GetFileName(copyFile)));
                        }
                    }

                    if (iteminstalledcount > 0)
                    {
                        this.installedContents.Add(item.TrayItem.Metadata.Id);
                        this.recentItems.Add(item.TrayItem.Metadata.Id);
                    }
                }
                catch { }

                //
                // Log total file count
                //
                log.LogWrite(string.Format(StringsLocale.InstLog_Count, iteminstalledcount));
            }

            //
            // Install mods
            //
            if (modFiles.Length > 0)
            {
                int modsTotalCount = 0;
                string destpathMod = Path.Combine(destpath, "Mods");
                if (!Directory.Exists(destpathMod))
                {
                    Directory.CreateDirectory(destpathMod);
                }
                foreach (string modFile in modFiles)
                {
                    try
                    {
                        string copiedModFile = streamFiles[modFile];

                        string desModFile;
                        // The mod destination keeps the entry's relative path but drops a leading
                        // Mods folder. Mods/Sub/a.package becomes Mods\Sub\a.package under
                        // destpath, Sub/a.package gives the same result, and Modsx/a.package keeps
                        // Modsx. Forward slashes become backslashes.
                        if (modFile.StartsWith("Mods", StringComparison.InvariantCultureIgnoreCase) && modFile.Length > 4)
                        {
                            if (modFile[4] == '/' || modFile[4] == '\\')
                            {
                                desModFile = Path.Combine(destpathMod, modFile.Substring(5).TrimStart('/', '\\').Replace('/', '\\'));
                            }
                            else
                            {
                                desModFile = Path.Combine(destpathMod, modFile.Replace('/', '\\'));
                            }
                        }
                        else
                        {
                            desModFile = Path.Combine(destpathMod, modFile.Replace('/', '\\'));
                        }
                        log.LogWrite(string.Format(StringsLocale.InstLog_From, (chosedFile.source ?? chosedFile.filename) + "|" + modFile));
                        // A destination that resolves outside the Mods folder, for example through
                        // .. segments, is refused, and its temp copy is deleted.
                        if (!IsPathInFolder(desModFile, destpathMod))
                        {
                            File.Delete(copiedModFile);
                            log.LogWrite(string.Format(StringsLocale.InstLog_Error_CopyFileFailed, modFile));
                            continue;
                        }
                        // An existing mod is never replaced; the temp copy is left in place and
                        // the skip is logged.
                        if (!File.Exists(desModFile))
                        {
                            if (!Directory.Exists(Path.GetDirectoryName(desModFile)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(desModFile));
                            }
                            try
                            {
                                File.Move(copiedModFile, desModFile);
                            }
                            catch
                            {
                                File.Delete(copiedModFile);
                            }
                            modsTotalCount++;
                            log.LogWrite(string.Format(StringsLocale.InstLog_To, desModFile));
                        }
                        else
                        {
                            log.LogWrite(string.Format(StringsLocale.InstLog_FileExists, desModFile));
                        }
                    }
                    catch
                    {
                        log.LogWrite(string.Format(StringsLocale.InstLog_Error_FileNotFound, Path.GetFileName(modFile)));
                    }
                }
            }

            //
            // Process Metastore files
            //
            if (metastoreFiles.Length > 0)
            {
                int metaCount = 0;

                // Load CC info from metastore
                CCXmlStore store = null;
                // If CCXmlStore.Default fails, metastore processing is skipped entirely. Otherwise
                // each temp XML is loaded, merged and deleted, even when loading fails, and the
                // store is saved once at the end if merging changed it.
                try
                {
                    store = CCXmlStore.Default;
                }
                catch { }
                if (store != null)
                {
                    foreach (string copyFile in metastoreFiles)
                    {
                        try
                        {
                            string copiedFile = streamFiles[copyFile];

                            CCXmlStore tmpStore = null;
                            try
                            {
                                tmpStore = CCXmlStore.Load(copiedFile, "metastore");
                                store.MergeStore(tmpStore);
                            }
                            catch { }
                            metaCount++;
                            File.Delete(copiedFile);
                        }
                        catch
                        {
                        }
                    }
                    if (store.IsDirty)
                    {
                        store.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Installs files from an archive in non-solid form.
        /// </summary>
        /// <param name="archiveFile">An SharpCompress instance of an archive.</param>
        /// <param name="importItems">A list of ImportItem objects</param>
        /// <param name="destpath">Game install directory</param>
        /// <param name="log">File log</param>
        /// <param name="totalcount">Total files count extracted from archive</param>
        private void InstallFromStandardArchive(ArchiveFile archiveFile, List<ImportItem> importItems, string destpath, LogWriter log, ref int totalcount)
        {
            // Entries can be opened one by one here, so each needed file streams straight from the
            // archive to its destination, with no temp files. Tray files replace existing ones,
            // mods never do, and metastore XML is merged from the entry streams into the default
            // CC store.
            List<string> allFiles;
            Dictionary<ImportItem, string[]> itemFiles;
            string[] modFiles;
            string[] metastoreFiles;
            this.GetFilesToExtract(archiveFile.Archive, importItems, out itemFiles, out modFiles, out metastoreFiles, out allFiles);

            FileLink chosedFile = archiveFile.FileSource;

            //
            // Install the tray item files
            //
            string destpathPNG = System.IO.Path.Combine(destpath, "Tray");
            if (!Directory.Exists(destpathPNG)) Directory.CreateDirectory(destpathPNG);
            foreach (KeyValuePair<ImportItem, string[]> itemAndFiles in itemFiles)
            {
                ImportItem item = itemAndFiles.Key;
                int iteminstalledcount = 0;
                log.LogWrite(string.Format(StringsLocale.InstLog_Install2, "0x" + item.Id.ToString("X16"), item.TrayItem.Metadata.Name));

                foreach (string copyFile in itemAndFiles.Value)
                {
                    string destFile = Path.Combine(destpathPNG, Path.GetFileName(copyFile));

                    try
                    {
                        log.LogWrite(string.Format(StringsLocale.InstLog_From, (chosedFile.source ?? chosedFile.filename) + "|" + copyFile));

                        IArchiveEntry file = SharpCompressHelper.GetEntry(archiveFile.Archive, copyFile, true);
                        // A null entry means the key wasn't found. Only then, and only for keys
                        // containing '/', is a second lookup made; an entry still not found is
                        // logged as not found.
                        if (file == null && copyFile.Contains('/'))
                        {
                            // Retry with backslash separators.
                            file = SharpCompressHelper.GetEntry(archiveFile.Archive, copyFile.Replace('/', '\\'), true);
                        }

                        if (file != null)
                        {
                            // Both counts rise before writing, so a copy that throws below still
                            // counts for the item and for the total.
                            iteminstalledcount++;
                            totalcount++;
                            {
                                bool overwriting = File.Exists(destFile);

                                using (FileStream stream = File.Create(destFile))
                                {
                                    using (Stream entry = SharpCompressHelper.Open(file))
                                    {
                                        entry.CopyTo(stream);
                                    }

                                    if (overwriting)
                                    {
                                        // Cut out any trailing data when overwriting.
                                        stream.SetLength(stream.Position);
                                    }
                                }
                            }
                            log.LogWrite(string.Format(StringsLocale.InstLog_To, destFile));

                            try
                            {
                                if (file.LastModifiedTime.HasValue)
                                {
                                    FileInfo finfo = new FileInfo(destFile);
                                    finfo.LastWriteTime = ((IEntry)file).LastModifiedTime.Value;
                                }
                                log.LogWrite(StringsLocale.InstLog_FileAttrDone);
                            }
                            catch
                            {
                                log.LogWrite(StringsLocale.InstLog_Error_FileAttr);
                            }
                        }
                        else
                        {
                            log.LogWrite(string.Format(StringsLocale.InstLog_Error_FileNotFound, copyFile));
                        }
                    }
                    catch
                    {
                        log.LogWrite(string.Format(StringsLocale.InstLog_Error_CopyFileFailed, copyFile));
                    }
                }

                if (iteminstalledcount > 0)
                {
                    this.installedContents.Add(item.TrayItem.Metadata.Id);
                    this.recentItems.Add(item.TrayItem.Metadata.Id);
                }

                log.LogWrite(string.Format(StringsLocale.InstLog_Count, iteminstalledcount));
            }

            //
            // Install mods
            //
            if (modFiles.Length > 0)
            {
                int modsTotalCount = 0;
                string destpathMod = Path.Combine(destpath, "Mods");
                if (!Directory.Exists(destpathMod))
                {
                    Directory.CreateDirectory(destpathMod);
                }
                foreach (string modFile in modFiles)
                {
                    try
                    {
                        IArchiveEntry modEntry = SharpCompressHelper.GetEntry(archiveFile.Archive, modFile, true);
                        string desModFile;
                        if (modFile.StartsWith("Mods", StringComparison.InvariantCultureIgnoreCase) && modFile.Length > 4)
                        {
                            if (modFile[4] == '/' || modFile[4] == '\\')
                            {
                                desModFile = Path.Combine(destpathMod, modFile.Substring(5).TrimStart('/', '\\').Replace('/', '\\'));
                            }
                            else
                            {
                                desModFile = Path.Combine(destpathMod, modFile.Replace('/', '\\'));
                            }
                        }
                        else
                        {
                            desModFile = Path.Combine(destpathMod, modFile.Replace('/', '\\'));
                        }
                        log.LogWrite(string.Format(StringsLocale.InstLog_From, (chosedFile.source ?? chosedFile.filename) + "|" + modFile));
                        // This is the same Mods containment check as on the solid path. Nothing
                        // has been written yet here, so the entry is only logged and skipped.
                        if (!IsPathInFolder(desModFile, destpathMod))
                        {
                            log.LogWrite(string.Format(StringsLocale.InstLog_Error_CopyFileFailed, modFile));
                            continue;
                        }
                        try
                        {
                            // An existing mod is left untouched, and the skip is logged.
                            if (!File.Exists(desModFile))
                            {
                                if (!Directory.Exists(Path.GetDirectoryName(desModFile)))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(desModFile));
                                }
                                modsTotalCount++;
                                using (FileStream stream = File.Create(desModFile))
                                {
                                    using (Stream entry = SharpCompressHelper.Open(modEntry))
                                    {
                                        entry.CopyTo(stream);
                                    }
                                    stream.Flush();
                                }
                                log.LogWrite(string.Format(StringsLocale.InstLog_To, desModFile));
                                try
                                {
                                    FileInfo finfo = new FileInfo(desModFile);
                                    if (modEntry.LastModifiedTime.HasValue)
                                    {
                                        finfo.LastWriteTime = ((IEntry)modEntry).LastModifiedTime.Value;
                                    }
                                    log.LogWrite(StringsLocale.InstLog_FileAttrDone);
                                }
                                catch
                                {
                                    log.LogWrite(StringsLocale.InstLog_Error_FileAttr);
                                }
                            }
                            else
                            {
                                log.LogWrite(string.Format(StringsLocale.InstLog_FileExists, desModFile));
                            }
                        }
                        catch
                        {
                            log.LogWrite(string.Format(StringsLocale.InstLog_Error_CopyFileFailed, modFile));
                        }
                    }
                    catch
                    {
                    }
                }
            }

            //
            // Process Metastore files
            //
            if (metastoreFiles.Length > 0)
            {
                int metaCount = 0;

                // Load CC info from metastore
                CCXmlStore store = null;
                try
                {
                    store = CCXmlStore.Default;
                }
                catch { }
                if (store != null)
                {
                    foreach (string copyFile in metastoreFiles)
                    {
                        try
                        {
                            IArchiveEntry file = SharpCompressHelper.GetEntry(archiveFile.Archive, copyFile, true);
                            CCXmlStore tmpStore = null;
                            try
                            {
                                // Metastore XML is parsed straight from the entry stream. A parse
                                // failure skips that file only.
                                tmpStore = CCXmlStore.Load(file.OpenEntryStream(), "metastore");
                                store.MergeStore(tmpStore);
                            }
                            catch { }
                            metaCount++;
                        }
                        catch
                        {
                        }
                    }
                    if (store.IsDirty)
                    {
                        store.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the bare names from TrayItem.GetFilesWithoutPath into archive keys. Each name is
        /// prefixed with the tray item's folder inside the archive, using the separator that
        /// follows that folder in the item's own key; for example, '/' for folder/0x...trayitem.
        /// Household items (Residential, or GalleryLot with household metadata) first try to swap
        /// each .hhi name for a real archive entry ending in 02 or 03, !0x and the item id, matched
        /// by the last 25 characters so the leading digits may differ.
        /// </summary>
        private string[] GetItemFiles(ImportItem importItem, IArchive archive)
        {
            string filedir = Path.GetDirectoryName(importItem.FileSource.filename);
            char separator = filedir.Length > 0 ? importItem.FileSource.filename[filedir.Length] : Path.DirectorySeparatorChar;
            bool hasDir = !string.IsNullOrWhiteSpace(filedir);
            string[] itemFiles = importItem.TrayItem.GetFilesWithoutPath();
            int filesCount = itemFiles.Length;
            if (importItem.TrayItem.Metadata.Type == ExchangeItemTypes.Residential || importItem.TrayItem.Metadata.Type == ExchangeItemTypes.GalleryLot && importItem.TrayItem.Metadata.Metadata.HhMetadata != null)
            {
                //
                // Identify hhi files by finding files that match the "0x<6 hex digits>02!0x<itemID>.hhi" pattern
                //
                string filepattern = "0x[0-9a-fA-F]{6}0[2-3]!0x" + importItem.TrayItem.Metadata.Id.ToString("x16") + "\\.hhi";
                List<string> itematchEntries = new List<string>(this.FindFileInArchive(archive, filedir, filepattern, true));
                for (int i = 0; i < filesCount; i++)
                {
                    bool matchFound = false;
                    for (int n = 0; n < itematchEntries.Count; n++)
                    {
                        if (itemFiles[i].EndsWith(".hhi", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The last 33 characters form a full 0x????????!0x<16 digits>.hhi
                            // name, and the last 25 start at the 02/03 pair; for example,
                            // 0x12345602!0x0123456789abcdef.hhi ends in 02!0x0123456789abcdef.hhi.
                            // A match also needs the five characters after 0x to differ from
                            // 00000, and each archive entry is used only once.
                            string hhifilename1 = itemFiles[i].Substring(itemFiles[i].Length - 33);
                            string hhifilename2 = itematchEntries[n].Substring(itematchEntries[n].Length - 25);
                            if (hhifilename1.Substring(2, 5) != "00000" && hhifilename1.EndsWith(hhifilename2, StringComparison.InvariantCultureIgnoreCase))
                            {
                                itemFiles[i] = itematchEntries[n];
                                itematchEntries.RemoveAt(n);
                                if (n > 0)
                                {
                                    n--;
                                }
                                matchFound = true;
                                break;
                            }
                        }
                    }

                    // Names with no archive match fall back to the folder prefix, as do all names
                    // of non-household items. At the archive root they stay bare.
                    if (!matchFound)
                    {
                        if (hasDir)
                        {
                            itemFiles[i] = filedir + separator.ToString() + itemFiles[i];
                        }
                    }
                }
            }
            else if (hasDir)
            {
                for (int i = 0; i < filesCount; i++)
                {
                    itemFiles[i] = filedir + separator.ToString() + itemFiles[i];
                }
            }
            return itemFiles;
        }

        /// <summary>
        /// Returns the full keys of file entries ending in .package or .ts4script, ignoring case,
        /// so the mod installers can rebuild each folder path.
        /// </summary>
        private string[] GetModFiles(IArchive archive)
        {
            return archive.Entries.Where(k => !k.IsDirectory && (".package".Equals(Path.GetExtension(k.Key), StringComparison.InvariantCultureIgnoreCase)
                                                                 || ".ts4script".Equals(Path.GetExtension(k.Key), StringComparison.InvariantCultureIgnoreCase)))
                                 .Select(k => k.Key).ToArray();
        }
        /// <summary>
        /// Returns every file entry whose key ends with _metastore.xml, in any folder.
        /// </summary>
        private string[] GetMetastoreFiles(IArchive archive)
        {
            return archive.Entries.Where(k => !k.IsDirectory && k.Key.EndsWith("_metastore.xml", StringComparison.InvariantCultureIgnoreCase)).Select(k => k.Key).ToArray();
        }

        /// <summary>
        /// Both paths are normalized with GetFullPath, which resolves '..'. The folder gets exactly
        /// one trailing separator, so a sibling such as Mods2 isn't taken as inside Mods. For
        /// example, Mods\..\x.package resolves beside Mods and fails the check.
        /// </summary>
        private static bool IsPathInFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Opens the log through the shell when it exists under the common app data path.
        /// </summary>
        private void linkShowInstallLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string filename = System.IO.Path.Combine(ApplicationHelper.CommonAppDataPath, "installContent_log.txt");
            if (System.IO.File.Exists(filename))
            {
                Process.Start(new ProcessStartInfo(filename) { UseShellExecute = true });
            }
        }

        private void cbSortBy_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The owning dialog: source of FileNames and receiver of installed ids.
        /// </summary>
        private ImportItemsDialog dialog;
        private DragFileHelper dragHelper;
        /// <summary>
        /// Ids installed from this form, handed to the dialog after each install; the list can
        /// contain repeats.
        /// </summary>
        private List<ulong> recentItems;
        /// <summary>
        /// Ids already present in the game's Tray folder, used to hide rows. The install routines
        /// append to it as they go.
        /// </summary>
        private List<ulong> installedContents;
        /// <summary>
        /// Rows prebuilt by CacheVirtualItems, with firstItem as the index of element 0. Set to
        /// null whenever the displayed list changes.
        /// </summary>
        private ListViewItem[] lvcontentCache;
        private int firstItem;
        /// <summary>
        /// Type icons indexed by numeric item type; OnLoad fills slots 1 to 4.
        /// </summary>
        private Image[] itemTypeImageCache;
        private Image imageBroken;
        /// <summary>
        /// The code page 437 encoding and zip options, created on first need and reused for later
        /// archives.
        /// </summary>
        private Encoding zipReaderEncoding;
        private ReaderOptions zipReaderOptions;
        /// <summary>
        /// The rows shown in the list: either the same object as loadedItemCache or a filtered copy
        /// made by HideInstalledContents.
        /// </summary>
        private List<ImportItem> displayedItemCache = new List<ImportItem>();
        /// <summary>
        /// Every item LoadContent read, sorted newest first.
        /// </summary>
        private List<ImportItem> loadedItemCache = new List<ImportItem>();
        /// <summary>
        /// Thumbnails from solid archives, keyed by entry key and archive path; GetImage reads them
        /// for items with UseCaching.
        /// </summary>
        private Dictionary<FileLink, Image> thumbnailCache = new Dictionary<FileLink, Image>();
    }
}
