/*
 * Builds and wires up the main window, then drives its startup and shutdown. The constructor
 * prepares the browser and manager helpers, creates the menus and tab strip, localizes their text,
 * and shares one content cache between the list and tile views so both react to the same
 * selection. OnLoad checks the OS and restores the view mode and window position. OnShown then
 * checks the game setup, loads content, runs the optional demo import, gallery and update checks,
 * and picks the first page. Closing saves the window position, then the settings. Safe mode skips
 * the demo import, gallery, locale and update steps.
 */
using System;
using System.Collections.Generic;
using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Dialogs;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.Localization;
using Sims4TrayImporter.Properties;
using Sims4TrayImporter.Themes;
using SeldaZa.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;

namespace Sims4TrayImporter
{
    internal partial class MainForm
    {
        #region Data
        /// <summary>
        /// Chooses which tab view SetTabStripCommands gives to the tab strip controller; it starts
        /// on the general section.
        /// </summary>
        private ViewSection selectedViewSection = ViewSection.General;
        /// <summary>
        /// -1 means no saved selection; ToggleWebViewLite restores the view's selection only when
        /// this is not -1.
        /// </summary>
        private int _selectedIndex = -1;
        #endregion

        /// <summary>
        /// The order matters: the browser and manager helpers run before InitializeComponent
        /// creates any controls, and the shared cache exists before the views receive it.
        /// </summary>
        public MainForm()
        {
            // Any failure here is swallowed so the window still opens.
            try
            {
                WebBrowserHelper.SetCommonBrowserFeatureControls();
            }
            catch { }

            try
            {
                MCManagerInternal.Init();
            }
            catch { }

            InitializeComponent();
            // From here on, tabStripExport refers to the second export item, so every later use
            // (text, enabling, drop-down) applies to that control.
            tabStripExport = tabStripExport2;
            if (Menu == null) Menu = mainMenu;

            AttacheSidebar();
            AttacheSidebarEvents();

            miPPUsages.Enabled = false;
            tabStripController = new TabStripController(tabStrip1);
            tabStripController.SelectedTabIndexChanged += TabStripController_SelectedTabIndexChanged;
            // Both creator items are forced to bold, but only when their font is not bold already,
            // so no new Font is created without need.
            if (!tabStripCreator.Font.Bold)
            {
                tabStripCreator.Font = new System.Drawing.Font(tabStripCreator.Font, tabStripCreator.Font.Style | System.Drawing.FontStyle.Bold);
            }
            if (!tabStripOCreator.Font.Bold)
            {
                tabStripOCreator.Font = new System.Drawing.Font(tabStripCreator.Font, tabStripOCreator.Font.Style | System.Drawing.FontStyle.Bold);
            }

            // Starts in the classic list view. Export and share stay disabled until content allows
            // them.
            CurrentView = libUIClassic;
            miDebug.Visible = false;
            miExport.Enabled = false;
            miExportWithCC.Enabled = false;
            tabStripExport.Enabled = false;
            tabStripShare.Enabled = false;


            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // Adds one menu item per available language under miLanguages. The result says whether
            // that worked, and it decides whether the Auto and Default entries can be used.
            bool ok = Sims4TrayImporter.Localization.LocaleManager.Default.GenerateMenuItems(miLanguages, miLanDefault, 3, miLanguageX_Click);


            miLanguages.Enabled = true;
            miLangAuto.Enabled = ok;
            miLanDefault.Enabled = ok;

            // Checks the "default" entry when the locale follows the system; otherwise it checks
            // the current locale's entry.
            SetLanguageMenu(LocaleManager.Default.IsAuto ? "default" : LocaleManager.Default.Current, true);
            try
            {
                miDebug.Visible = false;
                miUseOldParser.Visible = false;
            }
            catch { }

            // Text is set here, before mCommonCache exists, so InitializeControlText sees a null
            // cache and shows a count of 0.
            SetAppTitle();
            InitializeMenuText();
            InitializeControlText();

            if (statusStrip1.Font != this.Font) statusStrip1.Font = this.Font;

            // A single cache backs both the list and tile views. Its selection event can switch
            // the view mode.
            mCommonCache = new Sims4TrayImporter.Controls.ContentListCommonCache();
            mCommonCache.SelectedIndexChanged += CommonCache_SelectedIndexChanged;

            libUIClassic.CommonCache = mCommonCache;
            libUITile.CommonCache = mCommonCache;

            CurrentView.SetFocusedPart(Sims4TrayImporter.Controls.ContentListFocusedPart.Items);

            // With no game installed, the status area is put into its problem state at once.
            if (!Sims4.GameInfo.GameInstallation.IsInstalled)
            {
                SetStatusState(true);
            }

            // Recolors the whole control tree after all controls and texts exist, so every control
            // gets the theme colors.
            ControlColors.ReplaceAllControlsColors(this, true);

            InitTabStrip();

            // Both content views are registered last, after they received the cache and focus.
            MCManagerInternal.RegisterControl(libUIClassic);
            MCManagerInternal.RegisterControl(libUITile);
        }

        /// <summary>
        /// Reacts to a selection change in the shared cache by switching to mode 0. A cleared
        /// selection (-1) is ignored. In tile view, a change without a selected item is ignored
        /// too.
        /// </summary>
        private void CommonCache_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mCommonCache.SelectedIndex == -1) return;
            if (CurrentView == libUITile && mCommonCache.SelectItem == null) return;
            SwitchViewModeLite(0, true, false);
        }

        /// <summary>
        /// Applies localized text to every menu and tab strip item. It reads the current
        /// StringsLocale values, so it can be called again after the language changes.
        /// </summary>
        private void InitializeMenuText()
        {
            miFile.Text = StringsLocale.Main_MenuFile;
            miEdit.Text = StringsLocale.Main_MenuEdit;
            miView.Text = StringsLocale.Main_MenuView;
            miTools.Text = StringsLocale.Main_MenuTools;
            miHelp.Text = StringsLocale.Main_MenuHelp;
            miImport.Text = StringsLocale.Main_MenuImport;
            miExport.Text = StringsLocale.Cmd_Export;
            miExportWithCC.Text = StringsLocale.Cmd_ExportWithCC;
            miReload.Text = StringsLocale.Main_MenuReload;
            miSettings.Text = StringsLocale.Cmd_MainSettings;
            miAppReports.Text = StringsLocale.AppReports;
            miExit.Text = StringsLocale.Main_MenuExit;
            miItemEdit.Text = StringsLocale.Cmd_Properties;
            miItemChangeImages.Text = StringsLocale.DlgImg_Title;
            miItemBrowseFiles.Text = StringsLocale.FileView_Context1;
            miItemCopyPaths.Text = StringsLocale.CopyFileName;
            miItemOpenGalleryUrl.Text = StringsLocale.Gallery_Open;
            miItemCopyGalleryUrl.Text = StringsLocale.Gallery_Copy;
            miItemDelete.Text = StringsLocale.Delete;
            miAppearance.Text = StringsLocale.Main_MenuAppearance;
            miAppearanceDefault.Text = StringsLocale.Main_MenuAppearanceList;
            miAppearanceLibrary.Text = StringsLocale.Main_MenuAppearanceTiles;
            miRefreshView.Text = StringsLocale.Cmd_Refresh;
            miStartPage.Text = StringsLocale.Home;
            miLibrary.Text = StringsLocale.Library;
            miDebug.Text = StringsLocale.Main_Debug;
            miShowNonOwnedContent.Text = StringsLocale.Main_MenuNonOwnedContent;
            miHideContents.Text = StringsLocale.Main_MenuHide2;
            miHideContentsAll.Text = StringsLocale.Main_MenuHideAll;
            miHideContentsHidden.Text = StringsLocale.Main_MenuHideHidden;
            miHideContentsReported.Text = StringsLocale.Main_MenuHideReported;
            miHideContentsCleared.Text = StringsLocale.Main_MenuHideCleared;
            miUseDemoMode.Text = StringsLocale.Main_MenuDemoMode;
            miImportFromDemo.Text = StringsLocale.Main_MenuImpDemo;
            miCanIRunThis.Text = StringsLocale.UsedPacksInfos;
            miRebuildIndex.Text = StringsLocale.Main_MenuRebuildIndex;
            miMergeIndex.Text = StringsLocale.Main_MenuMergeIndex;
            miIndexManager.Text = StringsLocale.Main_MenuIndexManager;
            miCreatePackage.Text = StringsLocale.Main_MenuPackageIt;
            miUniPlugin.Text = StringsLocale.UniPlugin;
            miFindPackage.Text = StringsLocale.FP_Plugin;
            miFindConflicts.Text = StringsLocale.FindConflicts;

            miOptions.Text = StringsLocale.Main_MenuOptions;
            miLanguages.Text = StringsLocale.Main_MenuLang;
            // Current language is not the system language -> append the system language's text
            if (!LocaleManager.Default.Current.StartsWith(CultureInfo.InstalledUICulture.TwoLetterISOLanguageName))
            {
                miLanguages.Text += "\t" + Strings.ResourceManager.GetString("Main_MenuLang", CultureInfo.InstalledUICulture);
            }
            // The resource holds a literal backslash-t, which becomes a real tab so the
            // capitalized native culture name lines up like a shortcut column.
            miLangAuto.Text = string.Format(StringsLocale.AutoLocale.Replace("\\t", "\t"), CultureInfo.InstalledUICulture.NativeName.FirstLetterToUpper());

            miLangAdd.Text = StringsLocale.Main_MenuLangAdd;
            miLangMore.Text = StringsLocale.Main_MenuLangMore;
            miLangTool.Text = StringsLocale.Main_MenuLangTool;
            miLangNew.Text = StringsLocale.Main_MenuLangNew;
            miLangReload.Text = StringsLocale.Main_MenuLangReload;
            miLangManage.Text = StringsLocale.Main_MenuLangManage;

            // The add and more-languages entries are always shown and enabled, whatever the
            // generated language list holds.
            miLangAddSeparator.Visible = true;
            miLangAdd.Visible = true; miLangAdd.Enabled = true;
            miLangMore.Visible = true; miLangMore.Enabled = true;

            miChangeUserName.Text = StringsLocale.ContentFilter_ChangeUserName;
            miAbout.Text = StringsLocale.Main_MenuAbout;
            miChangeLog.Text = StringsLocale.ChangeLog;
            miGameInfos.Text = StringsLocale.Main_MenuMyGames;
            miGameCheck.Text = StringsLocale.AppReports;
            miShowInstallLog.Text = StringsLocale.Main_MenuInstallLog;
            miCheckUpdate.Text = StringsLocale.Main_MenuCheckUpdate;

            miGalleryOpen.Text = StringsLocale.Gallery_Open;
            miGalleryCopy.Text = StringsLocale.Gallery_Copy;

            // tab strip
            tabStripGeneral.Text = StringsLocale.Main_General;
            tabStripFiles.Text = StringsLocale.Main_Files;
            tabStripCCFiles.Text = StringsLocale.Main_CC;
            tabStripDebug.Text = StringsLocale.Main_Debug;
            tabStripExport.Text = StringsLocale.Cmd_Save;
            tabStripShare.Text = StringsLocale.Cmd_Share;
            tabStripExportNoCC.Text = StringsLocale.Cmd_Export;
            tabStripExportWithCC.Text = StringsLocale.Cmd_ExportWithCC;
            ckIncludeCC.Text = StringsLocale.Cmd_IncludeCC;
            btnSaveItem.Text = StringsLocale.Cmd_Save;
            btnSavePortraits.Text = StringsLocale.Cmd_SavePortraits;
            tabStripExportImages.Text = StringsLocale.Cmd_SaveImages;
            tabStripExportImagesAndTraits.Text = StringsLocale.Cmd_SaveImagesTraitsPacks;
            tabStripGalleryOpen.Text = StringsLocale.Gallery_Open;
            tabStripGalleryCopy.Text = StringsLocale.Gallery_Copy;
            tabStripCreator.Text = StringsLocale.Creator;
            tabStripCreatorOpen.Text = StringsLocale.Menu_SearchCreatorOnline;
            tabStripCreatorCopyUrl.Text = StringsLocale.Gallery_Copy;
            tabStripCreatorCopyName.Text = StringsLocale.Menu_CopyName;
            tabStripOCreatorOpen.Text = StringsLocale.Menu_SearchCreatorOnline;
            tabStripOCreatorCopyUrl.Text = StringsLocale.Gallery_Copy;
            tabStripOCreatorCopyName.Text = StringsLocale.Menu_CopyName;
        }

        /// <summary>
        /// Sets the larger tab fonts, the status bar tooltips, the item count and the "new content"
        /// notice.
        /// </summary>
        private void InitializeControlText()
        {
            // The section tabs use the tab strip font scaled up by 1.2.
            var viewFont = SeldaZa.Drawing.FontHelper.Scale(tabStrip1.Font, 1.2f, true);
            tabStripGeneral.Font = viewFont;
            tabStripFiles.Font = viewFont;
            tabStripCCFiles.Font = viewFont;
            tabStripDebug.Font = viewFont;
            statusListBtn.ToolTipText = StringsLocale.DisplayMode1;
            statusTileBtn.ToolTipText = StringsLocale.DisplayMode2;
            int cnt = mCommonCache?.VisibleCount ?? 0;
            // Only a count above 1 uses the plural text, so both 0 and 1 use the singular.
            statusItemCount.Text = string.Format(cnt > 1 ? StringsLocale.ItemsFound : StringsLocale.ItemFound, cnt);

            // The notice text may have one tag-like part that becomes the link. For "New items
            // <a>Reload</a>", the text before '<' ("New items ") goes to statusNotifyText and the
            // text between the first '>' and the next '<' ("Reload") becomes the link text.
            var text = StringsLocale.Main_NewContent;
            var pos = text.IndexOf('<');
            if (pos != -1)
            {
                statusNotifyText.Text = text.Substring(0, pos);
                pos = text.IndexOf('>', pos);
                if (pos != -1)
                {
                    pos++;
                    var pos2 = text.IndexOf('<', pos);
                    // An empty tag content or a missing closing tag hides the link, leaving only
                    // the leading text.
                    if (pos2 != -1 && pos2 - pos > 0)
                    {
                        statusNotifyLink.Text = text.Substring(pos, pos2 - pos);
                    }
                    else
                    {
                        statusNotifyLink.Visible = false;
                    }
                }
                else
                {
                    statusNotifyLink.Visible = false;
                }
            }
            else
            {
                // Without any '<', the whole text is the notice and no link is shown.
                statusNotifyText.Text = text;
                statusNotifyLink.Visible = false;
            }
        }

        /// <summary>
        /// Creates the two icon-only task buttons (export and share) for the tab strip controller.
        /// They reuse the drop-downs of the export and share tab items, so the same menus appear in
        /// both places.
        /// </summary>
        private void InitTabStrip()
        {
            // set drop downs
            ToolStripDropDownItem[] items = new ToolStripDropDownItem[]
            {
                // NOTE: Name is defined in the Tag (name:Export | name:Share)

                new ToolStripDropDownButton(StringsLocale.Cmd_Export, Properties.Resources.Save_x48) { DisplayStyle = ToolStripItemDisplayStyle.Image, ShowDropDownArrow = false, Name = "mnSplitExport2", Padding = new Padding(7, 0, 7, 3), DropDownDirection = ToolStripDropDownDirection.BelowLeft, Tag = @"name:Export" },
                new ToolStripDropDownButton(StringsLocale.Main_Share, Properties.Resources.Cloud_x48_2) { DisplayStyle = ToolStripItemDisplayStyle.Image, Name= "mnButtonShare2", Padding = new Padding(7, 0, 7, 3), ShowDropDownArrow = false, DropDownDirection = ToolStripDropDownDirection.BelowLeft, Tag = @"name:Share" }
            };
            // A split button would route its main click to btnExport_Click. Other item types
            // except drop-down buttons would use Click. A drop-down button gets no handler,
            // because its click opens the drop-down. Removing before adding keeps a single
            // subscription.
            if (items[0] is ToolStripSplitButton splitButton0)
            {
                splitButton0.ButtonClick -= btnExport_Click;
                splitButton0.ButtonClick += btnExport_Click;
            }
            else if (!(items[0] is ToolStripDropDownButton))
            {
                items[0].Click -= btnExport_Click;
                items[0].Click += btnExport_Click;
            }

            // The export drop-down is replaced first, so items[0] shares the new menu.
            tabStripExport.DropDown = newExportDropDown;
            items[0].DropDown = tabStripExport.DropDown;
            items[1].DropDown = tabStripShare.DropDown;
            // Both drop-downs use the controller's renderer so they match the tab strip look.
            if (items[0].DropDown != null)
            {
                items[0].DropDown.Renderer = tabStripController.Renderer;
            }
            if (items[1].DropDown != null)
            {
                items[1].DropDown.Renderer = tabStripController.Renderer;
            }
            if (tabStripExport.DropDown is { } form)
            {
                form.Closing += TabStripExport_DropDown_Closing;
            }

            // The task items must be assigned before SetTabStripCommands chooses the active view.
            tabStripController.TaskItems = new List<ToolStripItem>(items);
            SetTabStripCommands();
        }

        /// <summary>
        /// Maps the selected section to the view the tab strip controller works on. Sections
        /// without a view (for example Debug) give null.
        /// </summary>
        private void SetTabStripCommands()
        {
            ITabStripControllerView view;
            switch (selectedViewSection)
            {
                case ViewSection.General: view = generalView; break;
                case ViewSection.Files: view = fileView; break;
                case ViewSection.CCFiles: view = ccFileView; break;
                default: view = null; break;
            }
            tabStripController.TabView = view;
        }

        /// <summary>
        /// Keeps the export drop-down open when the click came while its first item is pressed. It
        /// then closes on the next deactivation of the main window instead.
        /// </summary>
        private void TabStripExport_DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                if (tabStripExport.DropDown is { } dropDown && dropDown.Items[0].Pressed)
                {
                    e.Cancel = true;
                    // Removing before adding keeps a single Deactivate handler, however often the
                    // menu is kept open.
                    this.Deactivate -= MainForm_Deactivate;
                    this.Deactivate += MainForm_Deactivate;
                }
            }
        }

        /// <summary>
        /// Runs once: it unsubscribes itself before closing the held-open export drop-down.
        /// </summary>
        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            this.Deactivate -= MainForm_Deactivate;
            tabStripExport.DropDown?.Close();
        }

        private void SetAppTitle()
        {
            string title = AppInfo.Title;
            string sub = " v" + AppInfo.Version.ToString();
            if (AppInfo.Version.Revision >= 100)
            {
                if (AppInfo.Version.Revision < 1000)
                {
                    sub += " -BETA-";
                }
                else
                {
                    sub += " -RC-";
                }
            }
            else
            {
                int p = sub.LastIndexOf('.');
                // The character after the last '.' is checked, so only a version ending in a zero
                // part is trimmed.
                if (p != -1 && sub[p + 1] == '0')
                {
                    sub = sub.TrimEnd(new string[] { ",0", ".0" });
                }
            }
            sub += "  (trayimporter.example)";
            if (AppSettings.Default.SafeMode)
            {
                sub += " //" + StringsLocale.SafeMode.ToUpperInvariant() + "// ";
            }
            Text = title + sub;
        }
        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, so on an unsuitable OS the Load handlers never run and the
            // app exits.
            if (!CheckProperAppVersionForOS())
            {
                Application.Exit();
                return;
            }

            base.OnLoad(e);

            try
            {
                // Any saved view mode other than 0 opens the window in mode 1. Errors from a bad
                // saved value are ignored.
                if (Settings.Default.ViewMode != 0)
                {
                    SwitchViewModeLite(1, false, false);
                }
            }
            catch { }

            // initialize new Location/Size properties
            if (!FormStateHelper.PositionFromOtherProcess(this))
            {
                // Only used when no position came from another running process.
                FormStateHelper.PositionFromString(Settings.Default.FormPosition, this);
            }
        }
        protected override async void OnShown(EventArgs e)
        {
            // Read before anything else, so every step below sees the same safe-mode state.
            bool safeM = AppSettings.Default.SafeMode;

            base.OnShown(e);

            // A missing game or user data folder opens the Game settings first (which reload the
            // content); cancelling them ends the program.
            if (!GameEnvironmentTest(out var isReloading))
            {
                Close();
                return;
            }
            // When the settings dialog already triggered a reload, content is not loaded a second
            // time.
            if (!isReloading)
            {
                LoadContent(false);
            }
            if (Sims4.GameInfo.GameInstallation.IsInstalled)
            {
                // Drag and drop and importing are allowed only with an installed game.
                AllowDrop = true;
                if (!safeM)
                {
                    ImportFromDemo(false);
                }
                miImport.Enabled = true;
                if (!safeM)
                {
                    TestForArchiveInGallery(true);
                }
            }
            else
            {
                AllowDrop = false;
                miImport.Enabled = false;
            }
            // The form counts as ready only after content loading and the install-dependent setup.
            STATE_IsReady = true;

            // Briefly showing the hidden general view forces its handle to be created, which
            // SetDisplayPage below relies on.
            if (!generalView.IsHandleCreated)
            {
                generalView.Visible = true;
                generalView.Visible = false;
            }

            if (!safeM)
            {
                CheckLocale();
                // Update-Check
                try
                {
                    // 1 means the app was just updated; 2 means an update check is allowed and
                    // due. Either value opens the same update dialog, modal to this window. Any
                    // error is ignored.
                    int chkForUpdate = 0;
                    UpdateChecker updChk = new UpdateChecker();
                    if (updChk.AppUpdatedCheck())
                    {
                        chkForUpdate = 1;
                    }
                    else if (updChk.CanCheck() && updChk.ShouldCheck())
                    {
                        chkForUpdate = 2;
                    }
                    if (chkForUpdate > 0)
                    {
                        using (var frmCheckUpd = new CheckUpdateForm())
                        using (var controller = new Dialogs.SnapController(frmCheckUpd))
                        {
                            frmCheckUpd.ShowDialog(this);
                        }
                    }
                }
                catch { }
            }


            SetDisplayPage(safeM ? 1 : 0); // requires that generalView is shown (see generalView.Visible = true)
        }

        /// <summary>
        /// Saves the settings after the window has closed, including the position stored in
        /// OnFormClosing. Only configuration errors are caught and written to the console.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                Settings.Default.Save();
            }
            catch (System.Configuration.ConfigurationException ex)
            {
                Console.WriteLine("CreateConfigurationFile: {0}", ex.ToString());
            }
            base.OnFormClosed(e);
        }
        /// <summary>
        /// The base call runs first so that its handlers can cancel. The position is stored only
        /// when the close goes ahead.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel)
            {
                Settings.Default.FormPosition = FormStateHelper.PositionToString(this);
            }
        }
    }
}
