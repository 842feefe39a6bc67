/*
 * Runs the main window's menu, tab and window-level handlers. At startup it checks the OS version
 * and game setup. When the window is activated it reloads tray content if the tray folder changed.
 * Drops and the import dialog both go to OpenFiles. Item commands cover edit, browse, copy paths,
 * delete, gallery links and packaging. View, language and hide-filter toggles keep related menu
 * checks in step and then refresh the displayed items. Tab handlers read a section name from a
 * control's Tag and pass it to SetViewSection, which redraws only when the section really changes.
 * State shared across these handlers includes lastCheck, mCommonCache, selectedViewSection and
 * CurrentView.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;

using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;

using Sims4;
using Sims4.GameData.IO;
using static Sims4.GameData.Package;
using Sims4.GameInfo;
using Sims4.UserData;

using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Dialogs;
using Sims4TrayImporter.Enums;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.IO;
using Sims4TrayImporter.Localization;
using Sims4TrayImporter.Properties;

using SeldaZa;
using SeldaZa.IO;
using SeldaZa.IOShell;
using SeldaZa.Windows.Forms;

using D = System.Diagnostics.Debug;
using T = Sims4TrayImporter.Standard.NativeMethods.User32;

namespace Sims4TrayImporter
{
    partial class MainForm : FormEx
        , IUpdateLocale
    {
        #region Tests

        /// <summary>
        /// Returns false only when running on Windows older than Vista and the user does not
        /// confirm the warning. Every other OS or version returns true without asking.
        /// </summary>
        private bool CheckProperAppVersionForOS()
        {
            if (SeldaZaEnvironment.OSVersion.IsRunningOnWindows)
            {
                if (!SeldaZaEnvironment.OSVersion.IsVistaOrBetter)
                {
                    var warning = string.Format(StringsLocale.Msg_WarningOSCheck2, AppInfo.AppUri, StringsLocale.Msg_WarningOSCheck2Legacy);

                    // Any result other than Yes, including closing the box, counts as a refusal.
                    if (MessageBox.Show(this, warning, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// When the game is installed and its user data folder exists, it returns true with
        /// isReloading false and does nothing else. Otherwise it opens the Game settings page with
        /// restart disabled and stops with false if that dialog returns false. If the dialog
        /// succeeds, it re-applies the settings and reloads content. isReloading is set true so the
        /// caller knows content was already loaded here.
        /// </summary>
        private bool GameEnvironmentTest(out bool isReloading)
        {
            isReloading = false;
            if (!GameInstallation.IsInstalled || !Directory.Exists(GameInstallation.UserDataDir))
            {
                // If the environment is not properly setup, we won't continue
                if (!ShowSettings(SettingsPageId.Game, false))
                {
                    return false;
                }

                var gameSettings = Sims4TrayImporter.Properties.GameSettings.Default;
                var autoDetect = ApplicationSettingsExtensions.GetValueOrDefault<bool>(gameSettings, "AutoDetect", true);
                // When AutoDetect is on (the default is true), Documents stays null and that null
                // goes to both SetDocumentsDir and Setup. When it is off, the stored DocumentsPath
                // is used, or null if none is stored.
                var Documents = autoDetect ? null : ApplicationSettingsExtensions.GetValueOrDefault<string>(gameSettings, "DocumentsPath", null);

                GameInstallation.SetDocumentsDir(Documents);

                Sims4.GameEnvironment.Setup(new Sims4.GameEnvironment.SetupParams()
                {
                    Documents = Documents,
                });

                // The other game settings (game folder, edition, language, ...) are applied as at
                // start.
                Program.SetupGame();

                // Refreshed after SetupGame so that IsInstalled reflects the new settings before
                // the status check below.
                GameInstallation.Update();

                // If something is changed, lets update the status accordingly.
                if (GameInstallation.IsInstalled)
                {
                    // The status is only changed when an installation is now found; otherwise it
                    // is left as it was.
                    SetStatusState(false);
                }

                // Content is reloaded even if the game is still not detected.
                LoadContent(true);
                isReloading = true;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// On each activation, once the form is ready and the game is installed, it compares the
        /// tray folder's UTC write time with lastCheck and reloads only when they differ. If the
        /// folder is gone but the cache still holds items, it empties the list and its caches
        /// instead.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (!STATE_IsReady)
            {
                return;
            }

            if (!GameInstallation.IsInstalled)
            {
                return;
            }

            var userDataTrayDir = GameInstallation.UserDataTrayDir;
            if (Directory.Exists(userDataTrayDir))
            {
                var lastWriteTime = Directory.GetLastWriteTimeUtc(userDataTrayDir);
                // CompareTo differing from zero catches any change, including a write time older
                // than the stored one.
                if (lastWriteTime.CompareTo(lastCheck) != 0)
                {
                    // Stored before the reload, so another activation during the load does not
                    // trigger again for the same timestamp.
                    lastCheck = lastWriteTime;

                    LoadContent(true);
                    // Gallery sync is skipped in safe mode here, unlike the Reload menu command.
                    if (!AppSettings.Default.SafeMode)
                    {
                        // direct gallery sync
                        TestForArchiveInGallery(true);
                    }

                    CurrentView.RefreshItems();
                }
                return;
            }
            else if (mCommonCache?.Count > 0)
            {
                // Resetting to tick 0 makes the write time differ once the folder reappears, so
                // content is reloaded then.
                lastCheck = new DateTime(0);

                // BeginUpdate and EndUpdate bracket the clearing so the list redraws once, after
                // its virtual size is zero and every cache has been dropped.
                CurrentView.BeginUpdate();
                CurrentView.VirtualListSize = 0;
                mCommonCache.SelectedIndex = -1;
                mCommonCache.DisplayedItemsCache = null;
                mCommonCache.LoadedItemsCache = null;
                mCommonCache.ItemImageCacheNew = null;
                CurrentView.ResetContentCache();
                CurrentView.RefreshItems();
                CurrentView.EndUpdate();

                try
                {
                    // Locks redrawing of generalView while its selection is cleared. The finally
                    // block unlocks it with a null control even if UpdateView throws.
                    Sims4TrayImporter.Standard.NativeMethods.User32.LockWindowUpdate(generalView);

                    generalView.SelectedItem = null;
                    UpdateView();
                }
                finally
                {
                    Sims4TrayImporter.Standard.NativeMethods.User32.LockWindowUpdate(default(Control));
                }

                ToggleItemCommandsEnabled(true);
                UpdateItemCount();
            }
        }

        /// <summary>
        /// Shows the web view mask as soon as a drag enters. The effect stays None unless the form
        /// is visible and focusable, the data is a file drop and HasValidFiles accepts the paths,
        /// so other drops are refused.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            ShowWebViewMask();

            e.Effect = DragDropEffects.None;

            // Make sure that it is a user document import, not from the package installer, filter
            if (Visible && CanFocus && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop);

                if (FileSystem.HasValidFiles(files))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// The as-cast gives null rather than throwing when the data is not a string array.
        /// OpenFiles runs on a task so that the drop handler returns without waiting for the
        /// import.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            HideWebViewMask();

            string[] paths = e.Data.GetData(DataFormats.FileDrop) as string[];

            e.Effect = DragDropEffects.None;

            #region DRAG-DROP BEHAVIOUR

            Action action = () =>
            {
                OpenFiles(paths);
            };

            Task.Factory.StartNew(action);

            BringToFront();

            #endregion
        }

        #region Main Menus

        /// <summary>
        /// With two or more selected items, the Export label gets the count and the export-with-CC
        /// entry is disabled. For zero or one item, only the label is reset.
        /// </summary>
        private void miFiles_Popup(object sender, EventArgs e)
        {
            var items = CurrentView.SelectedIndices.Length;
            if (items > 1)
            {
                miExport.Text =
                    string.Format(StringsLocale.Cmd_Multi_NoPadding, StringsLocale.Cmd_Export, items);

                miExportWithCC.Enabled = false;
                return;
            }

            miExport.Text = StringsLocale.Cmd_Export;
        }

        /// <summary>
        /// Dropping is turned off while the file dialog is open and turned back on afterwards.
        /// </summary>
        private void miImport_Click(object sender, EventArgs e)
        {
            AllowDrop = false;

            // The first pattern lists every supported extension, for example {".a", ".b", ".c"}
            // gives "*.a;*.b;*.c". The second pattern uses only the second and third entries,
            // "*.b;*.c".
            openFileDialog1.Filter = string.Format(StringsLocale.ImportFilter,
                "*" + string.Join(";*", FileSystem.SupportedFileExtensions),
                "*" + string.Join(";*", FileSystem.SupportedFileExtensions.Skip(1).Take(2)),
                "*.7z", "*.rar",
                ".trayitem");

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                OpenFiles(openFileDialog1.FileNames);
            }

            AllowDrop = true;
        }

        /// <summary>
        /// Reloads and runs gallery sync without the safe-mode check that OnActivated applies.
        /// </summary>
        private void miReload_Click(object sender, EventArgs e)
        {
            LoadContent(true);
            // direct gallery sync
            TestForArchiveInGallery(true);
        }

        private void miSettings_Click(object sender, EventArgs e)
        {
            ShowSettings();
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            // Closing the main window ends the program like Application.Exit, and raises
            // FormClosed (which saves the settings) on Mono too.
            Close();
        }

        /// <summary>
        /// The gallery URL commands are enabled only when exactly one item is selected and it has a
        /// gallery URL. With more than one selected, the browse, copy and delete labels show the
        /// count.
        /// </summary>
        private void miEdit_Popup(object sender, EventArgs e)
        {
            var item = SelectedItem;
            var count = CurrentView.SelectedIndices.Length;

            #region Gallery Url

            if (count == 1 && item != null && HasGalleryUrl(item))
            {
                miItemCopyGalleryUrl.Enabled = true;
                miItemOpenGalleryUrl.Enabled = true;
            }
            else
            {
                miItemCopyGalleryUrl.Enabled = false;
                miItemOpenGalleryUrl.Enabled = false;
            }

            #endregion

            #region Multi/Single

            if (count > 1)
            {
                var multiFormat = StringsLocale.Cmd_Multi_Items;
                miItemBrowseFiles.Text = string.Format(multiFormat, StringsLocale.FileView_Context1, count);
                miItemCopyPaths.Text = string.Format(multiFormat, StringsLocale.CopyFileName, count);
                miItemDelete.Text = string.Format(multiFormat, StringsLocale.Delete, count);
            }
            else
            {
                miItemBrowseFiles.Text = StringsLocale.FileView_Context1;
                miItemCopyPaths.Text = StringsLocale.CopyFileName;
                miItemDelete.Text = StringsLocale.Delete;
            }

            #endregion
        }

        /// <summary>
        /// The menu's SelectedItem is copied into generalView first, so the edit applies to the
        /// item chosen in the list.
        /// </summary>
        private void miItemEdit_Click(object sender, EventArgs e)
        {
            if (!ReferenceEquals(generalView.SelectedItem, SelectedItem))
            {
                generalView.SelectedItem = SelectedItem;
            }
            generalView.EditItem();
        }

        private void miItemChangeImages_Click(object sender, EventArgs e)
        {
            if (!ReferenceEquals(generalView.SelectedItem, SelectedItem))
            {
                generalView.SelectedItem = SelectedItem;
            }
            generalView.ReplaceItemImages();
        }

        /// <summary>
        /// Browses every selected item when multiselect is on and at least one is selected.
        /// Otherwise it falls back to the single SelectedItem.
        /// </summary>
        private void miItemBrowseFiles_Click(object sender, EventArgs e)
        {
            if (CurrentView.IsMultiselectEnabled)
            {
                TrayItem[] items = CurrentView.SelectedItems;
                if (items.Length > 0)
                {
                    TrayFilesHelper.BrowseItems(items, true);
                    return;
                }
            }
            TrayFilesHelper.BrowseItem(SelectedItem, true);
        }

        /// <summary>
        /// Uses the multiselect selection, the single SelectedItem, or an empty array. It gathers
        /// the files of each item and joins them with newlines, trimming newline characters at both
        /// ends. The clipboard is left untouched when no files are found.
        /// </summary>
        private void miItemCopyPaths_Click(object sender, EventArgs e)
        {
            var items = CurrentView.IsMultiselectEnabled ? CurrentView.SelectedItems
                : SelectedItem != null ? new[] { SelectedItem } : new TrayItem[] { };

            var buff = new List<string>(5);

            foreach (var item in items)
            {
                buff.AddRange(item.GetFiles(null, out _, out _));
            }

            if (buff.Count > 0)
            {
                Clipboard.SetText(string.Join(Environment.NewLine, buff)
                    .Trim(Environment.NewLine.ToCharArray()));
            }
        }

        private void miItemOpenGalleryUrl_Click(object sender, EventArgs e)
        {
            GalleryShareActions(SelectedItem, "OpenGallery");
        }

        private void miItemCopyGalleryUrl_Click(object sender, EventArgs e)
        {
            GalleryShareActions(SelectedItem, "CopyGalleryUrl");
        }

        private void miItemDelete_Click(object sender, EventArgs e)
        {
            if (CurrentView.IsMultiselectEnabled)
            {
                DeleteItems(CurrentView.SelectedItems);
                return;
            }
            DeleteItem(SelectedItem);
        }

        /// <summary>
        /// Exactly one of the two entries is checked: Start Page while the web view is visible,
        /// Library otherwise.
        /// </summary>
        private void miView_Popup(object sender, EventArgs e)
        {
            miStartPage.Checked = CurrentWebView.Visible;
            miLibrary.Checked = !CurrentWebView.Visible;
        }

        private void miRefreshView_Click(object sender, EventArgs e)
        {
            ReadItem();
        }

        /// <summary>
        /// Shared by both appearance entries. A sender other than the Default entry is treated as
        /// Library, and no switch happens if the target entry is already checked.
        /// </summary>
        private void miAppearences_Click(object sender, EventArgs e)
        {
            if (ReferenceEquals(sender, miAppearanceDefault))
            {
                if (!miAppearanceDefault.Checked)
                {
                    SwitchViewModeLite((int)ViewMode.Default, false, true);
                }
            }
            else if (!miAppearanceLibrary.Checked)
            {
                SwitchViewModeLite((int)ViewMode.Library, false, true);
            }
        }

        private void miLangAuto_Click(object sender, EventArgs e)
        {
            UpdateLanguage(sender as MenuItem);
        }

        private void miLanguageX_Click(object sender, EventArgs e)
        {
            UpdateLanguage(sender as MenuItem);
        }

        private void miLangAdd_Click(object sender, EventArgs e)
        {
            AddLanguage();
        }

        private void miLangTool_Click(object sender, EventArgs e)
        {
            OpenLanguageTool();
        }

        private void miLangNew_Click(object sender, EventArgs e)
        {
            NewLanguage();
        }

        private void miLangReload_Click(object sender, EventArgs e)
        {
            ReloadLanguage();
        }

        /// <summary>
        /// The custom locale folder is created first so that the folder can be opened even on first
        /// use.
        /// </summary>
        private void miLangManage_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(LocaleManager.Default.CustomLocalePath))
            {
                Directory.CreateDirectory(LocaleManager.Default.CustomLocalePath);
            }
            Browse.OpenFolder(LocaleManager.Default.CustomLocalePath);
        }

        private void miStartPage_Click(object sender, EventArgs e)
        {
            SetDisplayPage(0);
        }

        private void miLibrary_Click(object sender, EventArgs e)
        {
            SetDisplayPage(1);
        }

        /// <summary>
        /// Flips the debug check, shows or hides the Debug tab and enables the old-parser option
        /// only while debug is shown. If Debug is hidden while it is the current section, General
        /// becomes selected. UpdateView runs in every case.
        /// </summary>
        private void miDebug_Click(object sender, EventArgs e)
        {
            var show = !miDebug.Checked;
            miDebug.Checked = show;
            var debugTabItem = tabStripController.GetTabItem(nameof(ViewSection.Debug));
            if (debugTabItem != null)
            {
                debugTabItem.Visible = show;
                debugTabItem.Checked = show;
            }
            miUseOldParser.Enabled = show;

            if (!show && selectedViewSection == ViewSection.Debug)
            {
                selectedViewSection = ViewSection.General;
                tabStripController.GetTabItem(nameof(ViewSection.General)).Checked = true;
            }
            UpdateView();
        }

        /// <summary>
        /// The comparison runs after SelectUserName has stored the new name, so the view refreshes
        /// only when the dialog was accepted and the name actually changed.
        /// </summary>
        private void miChangeUserName_Click(object sender, EventArgs e)
        {
            if (SelectUserName(out var oldUserName)
                && mCommonCache.FilterOptions.UserName != oldUserName)
            {
                UpdateDisplayedItems();
                CurrentView.RefreshItems();
            }
        }

        /// <summary>
        /// Sets all four hide entries to the inverted state of the All entry.
        /// </summary>
        private void miHideContentsAll_Click(object sender, EventArgs e)
        {
            var value = !miHideContentsAll.Checked;
            miHideContentsAll.Checked = value;
            miHideContentsHidden.Checked = value;
            miHideContentsReported.Checked = value;
            miHideContentsCleared.Checked = value;

            UpdateDisplayedItems();
        }

        /// <summary>
        /// Checking Hidden checks All only when Reported is checked and Cleared is either hidden or
        /// checked. Unchecking it always unchecks All. For example, Hidden and Reported checked
        /// with Cleared invisible leaves All checked.
        /// </summary>
        private void miHideContentsHidden_Click(object sender, EventArgs e)
        {
            var value = !miHideContentsHidden.Checked;
            miHideContentsHidden.Checked = value;
            if (value)
            {
                value = miHideContentsReported.Checked && (!miHideContentsCleared.Visible || miHideContentsCleared.Checked);
                miHideContentsAll.Checked = value;
            }
            else
            {
                miHideContentsAll.Checked = value;
            }
            UpdateDisplayedItems();
        }

        /// <summary>
        /// Same rule as Hidden, with Reported and Hidden swapping roles.
        /// </summary>
        private void miHideContentsReported_Click(object sender, EventArgs e)
        {
            var value = !miHideContentsReported.Checked;
            miHideContentsReported.Checked = value;
            if (value)
            {
                value = miHideContentsHidden.Checked && (!miHideContentsCleared.Visible || miHideContentsCleared.Checked);
                miHideContentsAll.Checked = value;
            }
            else
            {
                miHideContentsAll.Checked = value;
            }
            UpdateDisplayedItems();
        }

        /// <summary>
        /// Cleared has just been checked here, so only Hidden and Reported decide whether All is
        /// checked.
        /// </summary>
        private void miHideContentsCleared_Click(object sender, EventArgs e)
        {
            var value = !miHideContentsCleared.Checked;
            miHideContentsCleared.Checked = value;
            if (value)
            {
                value = miHideContentsHidden.Checked && miHideContentsReported.Checked;
                miHideContentsAll.Checked = value;
            }
            else
            {
                miHideContentsAll.Checked = value;
            }
            UpdateDisplayedItems();
        }

        private void miImportFromDemo_Click(object sender, EventArgs e)
        {
            ImportFromDemo(true);
        }

        /// <summary>
        /// Does nothing without a selection. IsCAS is set for Household or Both, and IsBB for Lot,
        /// Room or Both. The item's MtxIds are copied into a new list for the dialog.
        /// </summary>
        private void miCanIRunThis_Click(object sender, EventArgs e)
        {
            var item = SelectedItem;

            if (item != null)
            {
                var metadata = item.Metadata;
                var dialog = new RequiredPacksDialog
                {
                    IsCAS = (metadata.Type == ExchangeItemTypes.Both || metadata.Type == ExchangeItemTypes.Household)
                    ,
                    IsBB = (metadata.Type == ExchangeItemTypes.Both || metadata.Type == ExchangeItemTypes.Lot || metadata.Type == ExchangeItemTypes.Room)
                    ,
                    MtxIds = new List<ulong>(metadata.MtxIds),
                };
                dialog.ShowDialog(this);
            }
        }

        private void miRebuildIndex_Click(object sender, EventArgs e)
        {
            CatalogHelper.RebuildCatalog(this);
        }

        private void miMergeIndex_Click(object sender, EventArgs e)
        {
            CatalogHelper.MergeCatalogs(this);
        }

        private void miIndexManager_Click(object sender, EventArgs e)
        {
            CatalogHelper.OpenCatalogManager(this);
        }

        /// <summary>
        /// Packages generalView.SelectedItem, not the menu's SelectedItem, and refuses Room and
        /// Both types. The whole package is built in memory, and the file is created only after
        /// EndWrite. Any exception in the try, including one from the file dialog or the parsing
        /// below, shows one generic failure message.
        /// </summary>
        private void miCreatePackage_Click(object sender, EventArgs e)
        {
            var item = generalView.SelectedItem;
            if (item is null)
            {
                MessageBox.Show(this, StringsLocale.Oops_NoItemSelected, StringsLocale.Oops,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            try
            {
                if (item.Metadata.Type == ExchangeItemTypes.Room
                    || item.Metadata.Type == ExchangeItemTypes.Both)
                {
                    MessageBox.Show(this, StringsLocale.Oops_PackagingNotSupported, StringsLocale.Oops,
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // The name is built from the modifier name if it is not blank, otherwise the
                // creator name or empty, then the type's GetName, the item name and the Id as 16
                // lowercase hex digits. For example, "Bob", "Lot", "Cafe" and Id 26 give
                // "Bob_Lot_Cafe_0x000000000000001a".
                var defaultName = string.Format("{0}_{1}_{2}_0x{3:x16}", new object[]
                {
                    !string.IsNullOrWhiteSpace(item.Metadata.ModifierName)
                        ? item.Metadata.ModifierName
                        : item.Metadata.CreatorName ?? "",
                    item.Metadata.Type.GetName(), item.Metadata.Name,
                    item.Metadata.Id
                });

                using (var dialog = new SaveFileDialog
                {
                    Filter = "Sims 4 Package|*.package",
                    DefaultExt = "package",
                    FileName = defaultName
                })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        using (var stream = new MemoryStream())
                        {
                            using (var writer =
                                new PackageWriter(
                                    stream, 10, 0))
                            {
                                // One package: every entry is written between one BeginWrite
                                // and one EndWrite.
                                writer.BeginWrite();
                                foreach (var file in item.GetFiles(null))
                                {
                                    uint groupType;
                                    // The variable extension holds the whole file name, and its
                                    // extension, compared in lower case, picks the value for
                                    // groupType.
                                    var extension = Path.GetFileName(file);
                                    switch (Path.GetExtension(extension).ToLower())
                                    {
                                        // .sgi files and any extension not listed below are
                                        // skipped and never written.
                                        case ".sgi":
                                            continue;

                                        case ".trayitem":
                                            groupType = 713711138U;
                                            break;

                                        case ".blueprint":
                                            groupType = 958717478U;
                                            break;

                                        case ".room":
                                            groupType = 923729262U;
                                            break;

                                        case ".householdbinary":
                                            groupType = 3015981296U;
                                            break;

                                        case ".bpi":
                                            groupType = 3543935006U;
                                            break;

                                        case ".rmi":
                                            groupType = 14572229U;
                                            break;

                                        case ".hhi":
                                            groupType = 1003770887U;
                                            break;

                                        default:
                                            continue;
                                    }

                                    // The name without its extension is split on '!'. The first
                                    // part, minus its first two characters, is parsed as hex into
                                    // instId and the second into resourceId. For example,
                                    // "0x0000000A!0x00000000000000FF" gives 10 and 255. A name
                                    // without '!' or with non-hex text throws and ends in the
                                    // failure message.
                                    var values =
                                        new List<string>(
                                            Path.GetFileNameWithoutExtension(extension).Split('!'));
                                    var instId = uint.Parse(values[0].Substring(2),
                                        System.Globalization.NumberStyles.HexNumber);
                                    var resourceId =
                                        ulong.Parse(values[1].Substring(2),
                                            System.Globalization.NumberStyles.HexNumber);
                                    // Each source file is opened only for the time it takes to
                                    // write its own entry.
                                    using (var source = SafeFileAccess.OpenRead(file))
                                    {
                                        writer.WriteEntry(
                                            new PackageWriter.Entry(groupType, instId, resourceId,
                                                CompressionType.Zlib), source);
                                    }
                                }
                                // EndWrite completes the package in the memory stream before its
                                // bytes are copied out.
                                writer.EndWrite();

                                // File.Create replaces an existing file at the chosen path.
                                using (var dest = System.IO.File.Create(dialog.FileName))
                                {
                                    stream.WriteTo(dest);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(this, StringsLocale.Oops_PackagingFailed, StringsLocale.Oops,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void miConfig_Click(object sender, EventArgs e)
        {
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            using (var dialog = new AboutBox())
            using (new SnapController(dialog))
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Opens changelogs.txt from the startup folder with the shell's default handler. If it is
        /// missing, a not-found message is shown instead.
        /// </summary>
        private void miChangeLog_Click(object sender, EventArgs e)
        {
            var changeLogsFile = Path.Combine(Application.StartupPath, "changelogs.txt");
            if (File.Exists(changeLogsFile))
            {
                Process.Start(new ProcessStartInfo(changeLogsFile)
                {
                    UseShellExecute = true
                });
            }
            else
            {
                MessageBox.Show(this, string.Format(StringsLocale.Oops_ObjectNotFound, "changelogs.txt"), Text);
            }
        }

        private void miGameInfos_Click(object sender, EventArgs e)
        {
        }

        private void miGameCheck_Click(object sender, EventArgs e)
        {
            using (var dialog = new AppReportsForm())
            using (new SnapController(dialog))
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Does nothing when the install log does not exist.
        /// </summary>
        private void miShowInstallLog_Click(object sender, EventArgs e)
        {
            var filePath = Path.Combine(ApplicationHelper.CommonAppDataPath, "installContent_log.txt");

            if (File.Exists(filePath))
            {
                Process.Start(new ProcessStartInfo(filePath)
                {
                    UseShellExecute = true
                });
            }
        }

        private void miCheckUpdate_Click(object sender, EventArgs e)
        {
            using (var dialog = new CheckUpdateForm {ShownByUser = true})
            using (new SnapController(dialog))
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// oldUserName is always captured. The filter's user name is replaced only when the dialog
        /// returns true.
        /// </summary>
        private bool SelectUserName(out string oldUserName)
        {
            var dialog = new UserNameDialog
            {
                CommonCache = mCommonCache
            };
            oldUserName = mCommonCache.FilterOptions.UserName;
            if (dialog.ShowDialog(this))
            {
                mCommonCache.FilterOptions.UserName = dialog.UserName;
                return true;
            }
            return false;
        }

        private bool ShowSettings(SettingsPageId initialPage = SettingsPageId.None, bool allowRestart = true)
        {
            return SettingsDialog.ShowDialogAuto(this, initialPage: initialPage,
                allowRestart: allowRestart);
        }

        #endregion

        #region Tabs

        /// <summary>
        /// Tags look like "Key:Value|Name:Files". The first part starting with "Name:" is taken and
        /// the text after its last colon is used, here "Files". A null Tag or one without a Name
        /// part yields "", which SetViewSection maps to None.
        /// </summary>
        private void btnTabs_CheckedChanged(object sender, EventArgs e)
        {
            var sectionName = (((sender as RadioButton).Tag as string)
                ?.Split('|')
                    .FirstOrDefault(k => k.StartsWith("Name:"))
                        ?? "").Split(':').LastOrDefault();

            SetViewSection(sectionName);
        }

        /// <summary>
        /// Uses the same Tag parsing as the radio buttons. When no tab is selected, the section
        /// becomes None.
        /// </summary>
        private void TabStripController_SelectedTabIndexChanged(object sender, EventArgs e)
        {
            var selectedTab = (sender as TabStripController).SelectedTabItem;
            if (selectedTab != null)
            {
                var sectionName = (((selectedTab.Tag as string)
                    ?.Split('|').FirstOrDefault(k => k.StartsWith("Name:"))
                        ?? "").Split(':').LastOrDefault());
                SetViewSection(sectionName);
            }
            else
            {
                SetViewSection(nameof(ViewSection.None));
            }
        }

        /// <summary>
        /// Any unrecognised name maps to None. UpdateView runs only when the section differs from
        /// the previous one, so re-selecting the same tab does nothing.
        /// </summary>
        private void SetViewSection(string sectionName)
        {
            var tmp = selectedViewSection;
            switch (sectionName)
            {
                case nameof(ViewSection.General):
                    selectedViewSection = ViewSection.General;
                    break;

                case nameof(ViewSection.Files):
                    selectedViewSection = ViewSection.Files;
                    break;

                case nameof(ViewSection.CCFiles):
                    selectedViewSection = ViewSection.CCFiles;
                    break;

                case nameof(ViewSection.Debug):
                    selectedViewSection = ViewSection.Debug;
                    break;

                default:
                    selectedViewSection = ViewSection.None;
                    break;
            }

            if (tmp != selectedViewSection)
            {
                UpdateView();
            }
        }

        private void btnExport_Click(object sender, EventArgs e) => ExportProgressTest(false);

        /// <summary>
        /// Multi export runs only when multiselect is on and more than one index is selected;
        /// otherwise it exports a single item.
        /// </summary>
        private void btnExportMulti_Click(object sender, EventArgs e)
        {
            if (CurrentView.IsMultiselectEnabled && CurrentView.SelectedIndices.Length > 1)
            {
                ExportProgressTestMulti(false);
            }
            else
            {
                ExportProgressTest(false);
            }
        }

        /// <summary>
        /// Whether custom content is included follows the ckIncludeCC checkbox.
        /// </summary>
        private void btnExportAutoCC_Click(object sender, EventArgs e) => ExportProgressTest(ckIncludeCC.Checked);

        private void btnExportWithCC_Click(object sender, EventArgs e) => ExportProgressTest(true);

        #endregion

        /// <summary>
        /// Returns an empty array when custom search is off or any exception occurs. An entry is
        /// kept if it starts with "1|" or "1,", or has no '|' or ',' in its first two characters,
        /// and that prefix is removed. Results are sorted and duplicates dropped ignoring case. For
        /// example, {"1|D:\Mods", "0|E:\Old", "D:\CC"} gives {"D:\CC", "D:\Mods"}.
        /// </summary>
        private static string[] GetCustomFolders()
        {
            try
            {
                if (ApplicationSettingsExtensions.GetValueOrDefault<bool>(Properties.Settings.Default, "CustomSearchEnabled"))
                {
                    return Properties.Settings.Default.CustomSearchFolders?.Cast<string>()
                           .Where(k => k.StartsWith("1|") || k.StartsWith("1,")
                                   || k.IndexOf('|', 0, 2) == -1 &&  k.IndexOf(',', 0, 2) == -1)
                           .Select(k => k.StartsWith("1|") || k.StartsWith("1,") ? k.Substring(2) : k)
                           .OrderBy(k => k)
                           .Distinct(StringComparer.OrdinalIgnoreCase)
                           .ToArray()
                           ?? new string[] { };
                }
            }
            catch { }
            return new string[] { };
        }

        /// <summary>
        /// Null or empty input and strings with no invalid file-name characters are returned
        /// unchanged. Otherwise each invalid character is dropped; on Windows, "a:b?c" becomes
        /// "abc".
        /// </summary>
        private static string RemoveInvalidChars(string s)
        {
            if (s != null && s.Length > 0)
            {
                var invalidFilenameChars = Path.GetInvalidFileNameChars();
                if (s.IndexOfAny(invalidFilenameChars) != -1)
                {
                    var result = "";
                    for (int i = 0, l = s.Length; i < l; i++)
                    {
                        if (Array.IndexOf(invalidFilenameChars, s[i]) == -1)
                        {
                            result += s[i].ToString();
                        }
                    }
                    return result;
                }
                return s;
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// While a file exists at the candidate path, it tries " (n)" before the extension,
        /// starting at n = 2. For example, if "out\pack.package" and "out\pack (2).package" both
        /// exist, it returns "out\pack (3).package".
        /// </summary>
        private static string RenameFileOnCollision(string filename)
        {
            var path = Path.GetDirectoryName(filename);
            var file = Path.GetFileNameWithoutExtension(filename);
            var extn = Path.GetExtension(filename);
            var result = filename;
            var i = 2;

            while (File.Exists(result))
            {
                result = Path.Combine(path, $"{file} ({i++}){extn}");
            }

            return result;
        }
    }
}
