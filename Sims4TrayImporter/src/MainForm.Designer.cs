using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sims4TrayImporter.Controls;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter
{
	internal partial class MainForm : FormEx, IUpdateLocale
	{
		/// <summary>
		/// Builds the main window; child views start hidden and menu item Index values follow
		/// AddRange order.
		/// </summary>
		private void InitializeComponent()
{
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));

    this.libTileContainer = new Panel();
    this.libUITile = new LibraryUITile();

    this.libClassicViewsContainer = new Panel();
    this.libUIClassic = new LibraryUIList();

    this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
    this.sidebarTooltip = new System.Windows.Forms.ToolTip(this.components);

    this.viewContainer = new System.Windows.Forms.Panel();
    this.viewPanel = new System.Windows.Forms.Panel();
    this.generalView = new Sims4TrayImporter.Controls.GeneralViewAlt();
    this.dumpView1 = new Sims4TrayImporter.Controls.DumpView();
    this.fileView = new Sims4TrayImporter.Controls.FileView();
    this.ccFileView = new Sims4TrayImporter.Controls.CCFileView();
    this.tabStrip1 = new System.Windows.Forms.ToolStrip();
    this.tabStripClose = new System.Windows.Forms.ToolStripButton();
    this.tabStripOverflow = new System.Windows.Forms.ToolStripDropDownButton();
    this.tabStripIcon = new System.Windows.Forms.ToolStripLabel();
    this.tabStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
    this.tabStripGeneral = new System.Windows.Forms.ToolStripButton();
    this.tabStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
    this.tabStripFiles = new System.Windows.Forms.ToolStripButton();
    this.tabStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
    this.tabStripCCFiles = new System.Windows.Forms.ToolStripButton();
    this.tabStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
    this.tabStripDebug = new System.Windows.Forms.ToolStripButton();
    this.toolStripStretcher1 = new System.Windows.Forms.ToolStripLabel();
    this.tabStripExport1 = new System.Windows.Forms.ToolStripSplitButton();
    this.tabStripExportNoCC = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripExportWithCC = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripExportImagesSeparator = new System.Windows.Forms.ToolStripSeparator();
    this.tabStripExportImages = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripExportImagesAndTraits = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripExport2 = new System.Windows.Forms.ToolStripDropDownButton();
    this.tabStripShare = new System.Windows.Forms.ToolStripDropDownButton();
    this.tabStripGalleryOpen = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripGalleryCopy = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripCreatorSeparator = new System.Windows.Forms.ToolStripSeparator();
    this.tabStripCreator = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripCreatorOpen = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripCreatorCopyUrl = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripCreatorCopyName = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripOCreatorSeparator = new System.Windows.Forms.ToolStripSeparator();
    this.tabStripOCreator = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripOCreatorOpen = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripOCreatorCopyUrl = new System.Windows.Forms.ToolStripMenuItem();
    this.tabStripOCreatorCopyName = new System.Windows.Forms.ToolStripMenuItem();
    this.contentSizeFixer = new System.Windows.Forms.ImageList(this.components);
    this.filelistSizeFixer = new System.Windows.Forms.ImageList(this.components);
    this.imageList1 = new System.Windows.Forms.ImageList(this.components);
    this.imageList2 = new System.Windows.Forms.ImageList(this.components);
    this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
    this.miFile = new System.Windows.Forms.MenuItem();
    this.miHello = new System.Windows.Forms.MenuItem();
    this.miHelloSep = new System.Windows.Forms.MenuItem();
    this.miImport = new System.Windows.Forms.MenuItem();
    this.miExport = new System.Windows.Forms.MenuItem();
    this.miExportWithCC = new System.Windows.Forms.MenuItem();
    this.miFileReloadSeparator = new System.Windows.Forms.MenuItem();
    this.miReload = new System.Windows.Forms.MenuItem();
    this.miFileSettingsSeparator = new System.Windows.Forms.MenuItem();
    this.miSettings = new System.Windows.Forms.MenuItem();
    this.miAppReports = new System.Windows.Forms.MenuItem();
    this.miFileExitSeparator = new System.Windows.Forms.MenuItem();
    this.miExit = new System.Windows.Forms.MenuItem();
    this.miEdit = new System.Windows.Forms.MenuItem();
    this.miItemEdit = new System.Windows.Forms.MenuItem();
    this.miItemChangeImages = new System.Windows.Forms.MenuItem();
    this.miEditPathsSeparator = new System.Windows.Forms.MenuItem();
    this.miItemBrowseFiles = new System.Windows.Forms.MenuItem();
    this.miItemCopyPaths = new System.Windows.Forms.MenuItem();
    this.miEditUrlsSeparator = new System.Windows.Forms.MenuItem();
    this.miItemOpenGalleryUrl = new System.Windows.Forms.MenuItem();
    this.miItemCopyGalleryUrl = new System.Windows.Forms.MenuItem();
    this.miEditDeleteSeparator = new System.Windows.Forms.MenuItem();
    this.miItemDelete = new System.Windows.Forms.MenuItem();
    this.miView = new System.Windows.Forms.MenuItem();
    this.miRefreshView = new System.Windows.Forms.MenuItem();
    this.miAppearanceSep = new System.Windows.Forms.MenuItem();
    this.miAppearance = new System.Windows.Forms.MenuItem();
    this.miAppearanceDefault = new System.Windows.Forms.MenuItem();
    this.miAppearanceLibrary = new System.Windows.Forms.MenuItem();
    this.miDebugSep = new System.Windows.Forms.MenuItem();
    this.miStartPage = new System.Windows.Forms.MenuItem();
    this.miLibrary = new System.Windows.Forms.MenuItem();
    this.miDebug = new System.Windows.Forms.MenuItem();
    this.miUseOldParser = new System.Windows.Forms.MenuItem();
    this.miHideContentsSep = new System.Windows.Forms.MenuItem();
    this.miHideContents = new System.Windows.Forms.MenuItem();
    this.miHideContentsAll = new System.Windows.Forms.MenuItem();
    this.miHiddenContentSeparator = new System.Windows.Forms.MenuItem();
    this.miHideContentsHidden = new System.Windows.Forms.MenuItem();
    this.miHideContentsReported = new System.Windows.Forms.MenuItem();
    this.miHideContentsCleared = new System.Windows.Forms.MenuItem();
    this.miShowNonOwnedContentSeparator = new System.Windows.Forms.MenuItem();
    this.miShowNonOwnedContent = new System.Windows.Forms.MenuItem();
    this.miTools = new System.Windows.Forms.MenuItem();
    this.miUseDemoMode = new System.Windows.Forms.MenuItem();
    this.miImportFromDemoSep = new System.Windows.Forms.MenuItem();
    this.miImportFromDemo = new System.Windows.Forms.MenuItem();
    this.miCanIRunThisSeparator = new System.Windows.Forms.MenuItem();
    this.miCanIRunThis = new System.Windows.Forms.MenuItem();
    this.miRebuildIndex = new System.Windows.Forms.MenuItem();
    this.miMergeIndex = new System.Windows.Forms.MenuItem();
    this.miIndexManager = new System.Windows.Forms.MenuItem();
    this.miCreatePackageSep = new System.Windows.Forms.MenuItem();
    this.miCreatePackage = new System.Windows.Forms.MenuItem();
    this.miUniPluginSeparator = new System.Windows.Forms.MenuItem();
    this.miUniPlugin = new System.Windows.Forms.MenuItem();
    this.miFindPackage = new System.Windows.Forms.MenuItem();
    this.miFindConflicts = new System.Windows.Forms.MenuItem();
    this.miPPUsages = new System.Windows.Forms.MenuItem();
    this.miOptions = new System.Windows.Forms.MenuItem();
    this.miLanguages = new System.Windows.Forms.MenuItem();
    this.miLangAuto = new System.Windows.Forms.MenuItem();
    this.miLangAutoSeparator = new System.Windows.Forms.MenuItem();
    this.miLanDefault = new System.Windows.Forms.MenuItem();
    this.miLangAddSeparator = new System.Windows.Forms.MenuItem();
    this.miLangAdd = new System.Windows.Forms.MenuItem();
    this.miLangMore = new System.Windows.Forms.MenuItem();
    this.miLangTool = new System.Windows.Forms.MenuItem();
    this.miLangNew = new System.Windows.Forms.MenuItem();
    this.miTranslationToolSep = new System.Windows.Forms.MenuItem();
    this.miLangManage = new System.Windows.Forms.MenuItem();
    this.miLangReload = new System.Windows.Forms.MenuItem();
    this.miChangeUserNameSeparator = new System.Windows.Forms.MenuItem();
    this.miChangeUserName = new System.Windows.Forms.MenuItem();
    this.miHelp = new System.Windows.Forms.MenuItem();
    this.miAbout = new System.Windows.Forms.MenuItem();
    this.miChangeLog = new System.Windows.Forms.MenuItem();
    this.miAboutSeparator = new System.Windows.Forms.MenuItem();
    this.miGameInfos = new System.Windows.Forms.MenuItem();
    this.miGameCheck = new System.Windows.Forms.MenuItem();
    this.miShowInstallLog = new System.Windows.Forms.MenuItem();
    this.miCheckUpdateSep = new System.Windows.Forms.MenuItem();
    this.miCheckUpdate = new System.Windows.Forms.MenuItem();
    this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
    this.miGalleryOpen = new System.Windows.Forms.ToolStripMenuItem();
    this.miGalleryCopy = new System.Windows.Forms.ToolStripMenuItem();
    this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
    this.imageList3 = new System.Windows.Forms.ImageList(this.components);
    this.statusStrip1 = new System.Windows.Forms.StatusStrip();
    this.statusListBtn = new SeldaZa.Windows.Forms.StatusStripButton();
    this.statusTileBtn = new SeldaZa.Windows.Forms.StatusStripButton();
    this.statusItemCount = new System.Windows.Forms.ToolStripStatusLabel();
    this.statusNotifyIcon = new System.Windows.Forms.ToolStripStatusLabel();
    this.statusNotifyText = new System.Windows.Forms.ToolStripStatusLabel();
    this.statusNotifyLink = new System.Windows.Forms.ToolStripStatusLabel();
    this.selectFolderDialog1 = new SeldaZa.Windows.Forms.SelectFolderDialog();
    this.libClassicContainer = new System.Windows.Forms.Panel();
    this.sidebar = new System.Windows.Forms.ToolStrip();
    this.homeButton = new System.Windows.Forms.ToolStripButton();
    this.libButton = new System.Windows.Forms.ToolStripButton();
    this.settingsButton = new System.Windows.Forms.ToolStripButton();
    this.newExportDropDown = new System.Windows.Forms.ToolStripDropDown();
    this.ckIncludeCC = new Sims4TrayImporter.Controls.TabStripCheckButton();
    this.btnSaveItem = new Sims4TrayImporter.Controls.TabStripPrimaryButton();
    this.tabStripSeparator5 = new Sims4TrayImporter.Controls.TabStripSeparator();
    this.btnSavePortraits = new Sims4TrayImporter.Controls.TabStripSecondaryButton();
    this.webControlPlaceholder = new Sims4TrayImporter.Controls.WebControlPlaceholder();
    this.viewContainer.SuspendLayout();
    this.viewPanel.SuspendLayout();
    this.tabStrip1.SuspendLayout();
    this.statusStrip1.SuspendLayout();
    this.libClassicContainer.SuspendLayout();
    this.libClassicViewsContainer.SuspendLayout();
    this.libTileContainer.SuspendLayout();
    this.sidebar.SuspendLayout();
    this.newExportDropDown.SuspendLayout();
    this.SuspendLayout();

    this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miFile,
    this.miEdit,
    this.miView,
    this.miTools,
    this.miOptions,
    this.miHelp});

    this.miFile.Index = 0;
    this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miHello,
    this.miHelloSep,
    this.miImport,
    this.miExport,
    this.miExportWithCC,
    this.miFileReloadSeparator,
    this.miReload,
    this.miFileSettingsSeparator,
    this.miSettings,
    this.miAppReports,
    this.miFileExitSeparator,
    this.miExit});
    this.miFile.Text = "FILE";
    this.miFile.Popup += new System.EventHandler(this.miFiles_Popup);

    this.miHello.Enabled = false;
    this.miHello.Index = 0;
    this.miHello.ShowShortcut = false;
    this.miHello.Text = "Hello ...";
    this.miHello.Visible = false;

    this.miHelloSep.Index = 1;
    this.miHelloSep.Text = "-";
    this.miHelloSep.Visible = false;

    this.miImport.Enabled = false;
    this.miImport.Index = 2;
    this.miImport.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
    this.miImport.Text = "Import";
    this.miImport.Click += new System.EventHandler(this.miImport_Click);

    this.miExport.Enabled = false;
    this.miExport.Index = 3;
    this.miExport.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
    this.miExport.Text = "Export";
    this.miExport.Click += new System.EventHandler(this.btnExportMulti_Click);

    this.miExportWithCC.Enabled = false;
    this.miExportWithCC.Index = 4;
    this.miExportWithCC.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
    this.miExportWithCC.Text = "Export with CC";
    this.miExportWithCC.Click += new System.EventHandler(this.btnExportWithCC_Click);

    this.miFileReloadSeparator.Index = 5;
    this.miFileReloadSeparator.Text = "-";

    this.miReload.Index = 6;
    this.miReload.Text = "Reload";
    this.miReload.Click += new System.EventHandler(this.miReload_Click);

    this.miFileSettingsSeparator.Index = 7;
    this.miFileSettingsSeparator.Text = "-";

    this.miSettings.Index = 8;
    this.miSettings.Text = "Settings ...";
    this.miSettings.Click += new System.EventHandler(this.miSettings_Click);

    this.miAppReports.Index = 9;
    this.miAppReports.Text = "App Report";
    this.miAppReports.Click += new System.EventHandler(this.miGameCheck_Click);

    this.miFileExitSeparator.Index = 10;
    this.miFileExitSeparator.Text = "-";

    this.miExit.Index = 11;
    this.miExit.Text = "Exit";
    this.miExit.Click += new System.EventHandler(this.miExit_Click);

    this.miEdit.Enabled = false;
    this.miEdit.Index = 1;
    this.miEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miItemEdit,
    this.miItemChangeImages,
    this.miEditPathsSeparator,
    this.miItemBrowseFiles,
    this.miItemCopyPaths,
    this.miEditUrlsSeparator,
    this.miItemOpenGalleryUrl,
    this.miItemCopyGalleryUrl,
    this.miEditDeleteSeparator,
    this.miItemDelete});
    this.miEdit.Text = "EDIT";
    this.miEdit.Popup += new System.EventHandler(this.miEdit_Popup);

    this.miItemEdit.Index = 0;
    this.miItemEdit.Text = "Properties";
    this.miItemEdit.Click += new System.EventHandler(this.miItemEdit_Click);

    this.miItemChangeImages.Index = 1;
    this.miItemChangeImages.Text = "Replace Images";
    this.miItemChangeImages.Click += new System.EventHandler(this.miItemChangeImages_Click);

    this.miEditPathsSeparator.Index = 2;
    this.miEditPathsSeparator.Text = "-";

    this.miItemBrowseFiles.Index = 3;
    this.miItemBrowseFiles.Tag = "BrowseFiles";
    this.miItemBrowseFiles.Text = "Browse Files";
    this.miItemBrowseFiles.Click += new System.EventHandler(this.miItemBrowseFiles_Click);

    this.miItemCopyPaths.Index = 4;
    this.miItemCopyPaths.Tag = "CopyPaths";
    this.miItemCopyPaths.Text = "Copy Paths";
    this.miItemCopyPaths.Click += new System.EventHandler(this.miItemCopyPaths_Click);

    this.miEditUrlsSeparator.Index = 5;
    this.miEditUrlsSeparator.Text = "-";

    this.miItemOpenGalleryUrl.Index = 6;
    this.miItemOpenGalleryUrl.Tag = "OpenGallery";
    this.miItemOpenGalleryUrl.Text = "Open in Gallery";
    this.miItemOpenGalleryUrl.Click += new System.EventHandler(this.miItemOpenGalleryUrl_Click);

    this.miItemCopyGalleryUrl.Index = 7;
    this.miItemCopyGalleryUrl.Tag = "CopyGalleryUrl";
    this.miItemCopyGalleryUrl.Text = "Copy Gallery Url";
    this.miItemCopyGalleryUrl.Click += new System.EventHandler(this.miItemCopyGalleryUrl_Click);

    this.miEditDeleteSeparator.Index = 8;
    this.miEditDeleteSeparator.Text = "-";

    this.miItemDelete.Index = 9;
    this.miItemDelete.Text = "Delete";
    this.miItemDelete.Click += new System.EventHandler(this.miItemDelete_Click);

    this.miView.Index = 2;
    this.miView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miRefreshView,
    this.miAppearanceSep,
    this.miAppearance,
    this.miDebugSep,
    this.miStartPage,
    this.miLibrary,
    this.miDebug,
    this.miUseOldParser,
    this.miHideContentsSep,
    this.miHideContents,
    this.miShowNonOwnedContentSeparator,
    this.miShowNonOwnedContent});
    this.miView.Text = "VIEW";
    this.miView.Popup += new System.EventHandler(this.miView_Popup);

    this.miRefreshView.Enabled = false;
    this.miRefreshView.Index = 0;
    this.miRefreshView.Shortcut = System.Windows.Forms.Shortcut.F5;
    this.miRefreshView.Text = "Refresh";
    this.miRefreshView.Click += new System.EventHandler(this.miRefreshView_Click);

    this.miAppearanceSep.Index = 1;
    this.miAppearanceSep.Text = "-";

    this.miAppearance.Index = 2;
    this.miAppearance.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miAppearanceDefault,
    this.miAppearanceLibrary});
    this.miAppearance.Text = "Appearance";

    this.miAppearanceDefault.Checked = true;
    this.miAppearanceDefault.Index = 0;
    this.miAppearanceDefault.RadioCheck = true;
    this.miAppearanceDefault.Text = "List (default)";
    this.miAppearanceDefault.Click += new System.EventHandler(this.miAppearences_Click);

    this.miAppearanceLibrary.Index = 1;
    this.miAppearanceLibrary.RadioCheck = true;
    this.miAppearanceLibrary.Text = "Large Icons";
    this.miAppearanceLibrary.Click += new System.EventHandler(this.miAppearences_Click);

    this.miDebugSep.Index = 3;
    this.miDebugSep.Text = "-";

    this.miStartPage.Index = 4;
    this.miStartPage.Text = "Home";
    this.miStartPage.Click += new System.EventHandler(this.miStartPage_Click);

    this.miLibrary.Index = 5;
    this.miLibrary.Text = "Library";
    this.miLibrary.Click += new System.EventHandler(this.miLibrary_Click);

    this.miDebug.Index = 6;
    this.miDebug.Text = "Debug";
    this.miDebug.Click += new System.EventHandler(this.miDebug_Click);

    this.miUseOldParser.Enabled = false;
    this.miUseOldParser.Index = 7;
    this.miUseOldParser.Text = "Use old output";
    this.miUseOldParser.Visible = false;

    this.miHideContentsSep.Index = 8;
    this.miHideContentsSep.Text = "-";

    this.miHideContents.Index = 9;
    this.miHideContents.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miHideContentsAll,
    this.miHiddenContentSeparator,
    this.miHideContentsHidden,
    this.miHideContentsReported,
    this.miHideContentsCleared});
    this.miHideContents.Text = "Hide Contents";

    this.miHideContentsAll.Checked = true;
    this.miHideContentsAll.Index = 0;
    this.miHideContentsAll.Text = "All";
    this.miHideContentsAll.Click += new System.EventHandler(this.miHideContentsAll_Click);

    this.miHiddenContentSeparator.Index = 1;
    this.miHiddenContentSeparator.Text = "-";

    this.miHideContentsHidden.Checked = true;
    this.miHideContentsHidden.Index = 2;
    this.miHideContentsHidden.Text = "Hidden";
    this.miHideContentsHidden.Click += new System.EventHandler(this.miHideContentsHidden_Click);

    this.miHideContentsReported.Checked = true;
    this.miHideContentsReported.Index = 3;
    this.miHideContentsReported.Text = "Reported";
    this.miHideContentsReported.Click += new System.EventHandler(this.miHideContentsReported_Click);

    this.miHideContentsCleared.Checked = true;
    this.miHideContentsCleared.Index = 4;
    this.miHideContentsCleared.Text = "Cleared";
    this.miHideContentsCleared.Visible = false;
    this.miHideContentsCleared.Click += new System.EventHandler(this.miHideContentsCleared_Click);

    this.miShowNonOwnedContentSeparator.Index = 10;
    this.miShowNonOwnedContentSeparator.Text = "-";
    this.miShowNonOwnedContentSeparator.Visible = false;

    this.miShowNonOwnedContent.Checked = true;
    this.miShowNonOwnedContent.Enabled = false;
    this.miShowNonOwnedContent.Index = 11;
    this.miShowNonOwnedContent.Text = "Include unowned content";
    this.miShowNonOwnedContent.Visible = false;

    this.miTools.Index = 3;
    this.miTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miUseDemoMode,
    this.miImportFromDemoSep,
    this.miImportFromDemo,
    this.miCanIRunThisSeparator,
    this.miCanIRunThis,
    this.miRebuildIndex,
    this.miMergeIndex,
    this.miIndexManager,
    this.miCreatePackageSep,
    this.miCreatePackage,
    this.miUniPluginSeparator,
    this.miUniPlugin,
    this.miFindPackage,
    this.miFindConflicts,
    this.miPPUsages});
    this.miTools.Text = "TOOLS";
    this.miTools.Popup += new System.EventHandler(this.miTools_Popup);

    this.miUseDemoMode.Enabled = false;
    this.miUseDemoMode.Index = 0;
    this.miUseDemoMode.Text = "Use Demo Mode";
    this.miUseDemoMode.Visible = false;

    this.miImportFromDemoSep.Index = 1;
    this.miImportFromDemoSep.Text = "-";
    this.miImportFromDemoSep.Visible = false;

    this.miImportFromDemo.Index = 2;
    this.miImportFromDemo.Text = "Import from Demo";
    this.miImportFromDemo.Click += new System.EventHandler(this.miImportFromDemo_Click);

    this.miCanIRunThisSeparator.Index = 3;
    this.miCanIRunThisSeparator.Text = "-";

    this.miCanIRunThis.Enabled = false;
    this.miCanIRunThis.Index = 4;
    this.miCanIRunThis.Text = "Can I Run This ?";
    this.miCanIRunThis.Click += new System.EventHandler(this.miCanIRunThis_Click);

    this.miRebuildIndex.Enabled = false;
    this.miRebuildIndex.Index = 5;
    this.miRebuildIndex.Text = "Rebuild Index";
    this.miRebuildIndex.Visible = false;
    this.miRebuildIndex.Click += new System.EventHandler(this.miRebuildIndex_Click);

    this.miMergeIndex.Enabled = false;
    this.miMergeIndex.Index = 6;
    this.miMergeIndex.Text = "Merge Index";
    this.miMergeIndex.Visible = false;
    this.miMergeIndex.Click += new System.EventHandler(this.miMergeIndex_Click);

    this.miIndexManager.Enabled = false;
    this.miIndexManager.Index = 7;
    this.miIndexManager.Text = "Content Index Manager";
    this.miIndexManager.Visible = false;
    this.miIndexManager.Click += new System.EventHandler(this.miIndexManager_Click);

    this.miCreatePackageSep.Index = 8;
    this.miCreatePackageSep.Text = "-";

    this.miCreatePackage.Enabled = false;
    this.miCreatePackage.Index = 9;
    this.miCreatePackage.Text = "Package It";
    this.miCreatePackage.Click += new System.EventHandler(this.miCreatePackage_Click);

    this.miUniPluginSeparator.Index = 10;
    this.miUniPluginSeparator.Text = "-";
    this.miUniPluginSeparator.Visible = false;

    this.miUniPlugin.Index = 11;
    this.miUniPlugin.Text = "UniPlugin";
    this.miUniPlugin.Visible = false;
    this.miUniPlugin.Click += new System.EventHandler(this.miUniPlugin_Click);

    this.miFindPackage.Index = 12;
    this.miFindPackage.Text = "Find Package (External)";
    this.miFindPackage.Click += new System.EventHandler(this.miFindPackage_Click);

    this.miFindConflicts.Index = 13;
    this.miFindConflicts.Text = "Find Conflicts";
    this.miFindConflicts.Click += new System.EventHandler(this.miFindConflicts_Click);

    this.miPPUsages.Index = 14;
    this.miPPUsages.Text = "Package Usages";
    this.miPPUsages.Click += new System.EventHandler(this.miPPUsages_Click);

    this.miOptions.Index = 4;
    this.miOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miLanguages,
    this.miChangeUserNameSeparator,
    this.miChangeUserName});
    this.miOptions.Text = "OPTIONS";

    this.miLanguages.Enabled = false;
    this.miLanguages.Index = 0;
    this.miLanguages.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miLangAuto,
    this.miLangAutoSeparator,
    this.miLanDefault,
    this.miLangAddSeparator,
    this.miLangAdd,
    this.miLangMore});
    this.miLanguages.Text = "Language";

    this.miLangAuto.Checked = true;
    this.miLangAuto.Index = 0;
    this.miLangAuto.Text = "Auto\t" + "(English US)";
    this.miLangAuto.Click += new System.EventHandler(this.miLangAuto_Click);

    this.miLangAutoSeparator.Index = 1;
    this.miLangAutoSeparator.Text = "-";

    this.miLanDefault.Checked = true;
    this.miLanDefault.Index = 2;
    this.miLanDefault.RadioCheck = true;
    this.miLanDefault.Tag = "en";
    this.miLanDefault.Text = "English";
    this.miLanDefault.Click += new System.EventHandler(this.miLanguageX_Click);

    this.miLangAddSeparator.Index = 3;
    this.miLangAddSeparator.Text = "-";
    this.miLangAddSeparator.Visible = false;

    this.miLangAdd.Enabled = false;
    this.miLangAdd.Index = 4;
    this.miLangAdd.Text = "Add Language";
    this.miLangAdd.Visible = false;
    this.miLangAdd.Click += new System.EventHandler(this.miLangAdd_Click);

    this.miLangMore.Enabled = false;
    this.miLangMore.Index = 5;
    this.miLangMore.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miLangTool,
    this.miLangNew,
    this.miTranslationToolSep,
    this.miLangManage,
    this.miLangReload});
    this.miLangMore.Text = "More";
    this.miLangMore.Visible = false;

    this.miLangTool.Index = 0;
    this.miLangTool.Text = "Open Translation Tool - " + "(External)";
    this.miLangTool.Click += new System.EventHandler(this.miLangTool_Click);

    this.miLangNew.Index = 1;
    this.miLangNew.Text = "New";
    this.miLangNew.Click += new System.EventHandler(this.miLangNew_Click);

    this.miTranslationToolSep.Index = 2;
    this.miTranslationToolSep.Text = "-";

    this.miLangManage.Index = 3;
    this.miLangManage.Text = "Manage";
    this.miLangManage.Click += new System.EventHandler(this.miLangManage_Click);

    this.miLangReload.Index = 4;
    this.miLangReload.Text = "Reload";
    this.miLangReload.Click += new System.EventHandler(this.miLangReload_Click);

    this.miChangeUserNameSeparator.Index = 1;
    this.miChangeUserNameSeparator.Text = "-";

    this.miChangeUserName.Index = 2;
    this.miChangeUserName.Text = "Changer user name";
    this.miChangeUserName.Click += new System.EventHandler(this.miChangeUserName_Click);

    this.miHelp.Index = 5;
    this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
    this.miAbout,
    this.miChangeLog,
    this.miAboutSeparator,
    this.miGameInfos,
    this.miGameCheck,
    this.miShowInstallLog,
    this.miCheckUpdateSep,
    this.miCheckUpdate});
    this.miHelp.Text = "HELP";

    this.miAbout.Index = 0;
    this.miAbout.Text = "About";
    this.miAbout.Click += new System.EventHandler(this.miAbout_Click);

    this.miChangeLog.Index = 1;
    this.miChangeLog.Text = "ChangeLog";
    this.miChangeLog.Click += new System.EventHandler(this.miChangeLog_Click);

    this.miAboutSeparator.Index = 2;
    this.miAboutSeparator.Text = "-";

    this.miGameInfos.Index = 3;
    this.miGameInfos.Text = "Game infos";
    this.miGameInfos.Visible = false;
    this.miGameInfos.Click += new System.EventHandler(this.miGameInfos_Click);

    this.miGameCheck.Index = 4;
    this.miGameCheck.Text = "Game Info Debugging";
    this.miGameCheck.Click += new System.EventHandler(this.miGameCheck_Click);

    this.miShowInstallLog.Index = 5;
    this.miShowInstallLog.Text = "Install Log";
    this.miShowInstallLog.Click += new System.EventHandler(this.miShowInstallLog_Click);

    this.miCheckUpdateSep.Index = 6;
    this.miCheckUpdateSep.Text = "-";

    this.miCheckUpdate.Index = 7;
    this.miCheckUpdate.Text = "Check for Update";
    this.miCheckUpdate.Click += new System.EventHandler(this.miCheckUpdate_Click);

    // 
    // contentSizeFixer
    // 
    this.contentSizeFixer.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
    this.contentSizeFixer.ImageSize = new System.Drawing.Size(1, 60);
    this.contentSizeFixer.TransparentColor = System.Drawing.Color.Transparent;
    // 
    // filelistSizeFixer
    // 
    this.filelistSizeFixer.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
    this.filelistSizeFixer.ImageSize = new System.Drawing.Size(1, 20);
    this.filelistSizeFixer.TransparentColor = System.Drawing.Color.Transparent;
    // 
    // imageList1
    // 
    this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
    this.imageList1.ImageSize = new System.Drawing.Size(100, 100);
    this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
    // 
    // openFileDialog1
    // 
    this.openFileDialog1.Filter = "All supported formats|*.trayitem;*.ts4content;*.zip;*.7z;*.rar";
    this.openFileDialog1.Multiselect = true;
    // 
    // imageList2
    // 
    this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
    this.imageList2.ImageSize = new System.Drawing.Size(12, 121);
    this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
    // 
    // miGalleryOpen
    // 
    this.miGalleryOpen.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
    this.miGalleryOpen.Name = "miGalleryOpen";
    this.miGalleryOpen.ShortcutKeyDisplayString = "   ";
    this.miGalleryOpen.Size = new System.Drawing.Size(250, 22);
    this.miGalleryOpen.Tag = "OpenGallery";
    this.miGalleryOpen.Text = "Open in Gallery (thesims.com)";
    // 
    // miGalleryCopy
    // 
    this.miGalleryCopy.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
    this.miGalleryCopy.Name = "miGalleryCopy";
    this.miGalleryCopy.ShortcutKeyDisplayString = "   ";
    this.miGalleryCopy.Size = new System.Drawing.Size(250, 22);
    this.miGalleryCopy.Tag = "CopyGalleryUrl";
    this.miGalleryCopy.Text = "Copy URL";
    // 
    // toolStripSeparator1
    // 
    this.toolStripSeparator1.Name = "toolStripSeparator1";
    this.toolStripSeparator1.Size = new System.Drawing.Size(247, 6);
    // 
    // viewContainer
    // 
    this.viewContainer.Controls.Add(this.viewPanel);
    this.viewContainer.Controls.Add(this.tabStrip1);
    this.viewContainer.Dock = System.Windows.Forms.DockStyle.Fill;
    this.viewContainer.Location = new System.Drawing.Point(6, 0);
    this.viewContainer.Name = "viewContainer";
    this.viewContainer.Size = new System.Drawing.Size(602, 546);
    this.viewContainer.TabIndex = 0;
    // 
    // viewPanel
    // 
    this.viewPanel.Controls.Add(this.generalView);
    this.viewPanel.Controls.Add(this.dumpView1);
    this.viewPanel.Controls.Add(this.fileView);
    this.viewPanel.Controls.Add(this.ccFileView);
    this.viewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
    this.viewPanel.Location = new System.Drawing.Point(0, 33);
    this.viewPanel.Name = "viewPanel";
    this.viewPanel.Padding = new System.Windows.Forms.Padding(4, 4, 0, 4);
    this.viewPanel.Size = new System.Drawing.Size(602, 513);
    this.viewPanel.TabIndex = 1;
    // 
    // generalView
    // 
    this.generalView.Controller = null;
    this.generalView.Dock = System.Windows.Forms.DockStyle.Fill;
    this.generalView.Location = new System.Drawing.Point(4, 4);
    this.generalView.Margin = new System.Windows.Forms.Padding(0);
    this.generalView.Name = "generalView";
    this.generalView.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
    this.generalView.Size = new System.Drawing.Size(598, 505);
    this.generalView.TabIndex = 0;
    this.generalView.Visible = false;
    // 
    // dumpView1
    // 
    this.dumpView1.Controller = null;
    this.dumpView1.Dock = System.Windows.Forms.DockStyle.Fill;
    this.dumpView1.Location = new System.Drawing.Point(4, 4);
    this.dumpView1.Name = "dumpView1";
    this.dumpView1.SelectedItem = null;
    this.dumpView1.Size = new System.Drawing.Size(598, 505);
    this.dumpView1.TabIndex = 1;
    this.dumpView1.Visible = false;
    // 
    // fileView
    // 
    this.fileView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    this.fileView.Controller = null;
    this.fileView.Dock = System.Windows.Forms.DockStyle.Fill;
    this.fileView.Location = new System.Drawing.Point(4, 4);
    this.fileView.Name = "fileView";
    this.fileView.Size = new System.Drawing.Size(598, 505);
    this.fileView.TabIndex = 0;
    this.fileView.Visible = false;
    // 
    // ccFileView
    // 
    this.ccFileView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    this.ccFileView.Controller = null;
    this.ccFileView.Dock = System.Windows.Forms.DockStyle.Fill;
    this.ccFileView.Location = new System.Drawing.Point(4, 4);
    this.ccFileView.Name = "ccFileView";
    this.ccFileView.Size = new System.Drawing.Size(598, 505);
    this.ccFileView.TabIndex = 0;
    this.ccFileView.Visible = false;
    // 
    // tabStrip1
    // 
    this.tabStrip1.BackColor = System.Drawing.Color.White;
    this.tabStrip1.CanOverflow = false;
    this.tabStrip1.GripMargin = new System.Windows.Forms.Padding(0);
    this.tabStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
    this.tabStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
    this.tabStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.tabStripClose,
    this.tabStripOverflow,
    this.tabStripIcon,
    this.tabStripSeparator1,
    this.tabStripGeneral,
    this.tabStripSeparator2,
    this.tabStripFiles,
    this.tabStripSeparator3,
    this.tabStripCCFiles,
    this.tabStripSeparator4,
    this.tabStripDebug,
    this.toolStripStretcher1,
    this.tabStripExport1,
    this.tabStripExport2,
    this.tabStripShare});
    this.tabStrip1.Location = new System.Drawing.Point(0, 0);
    this.tabStrip1.Name = "tabStrip1";
    this.tabStrip1.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
    this.tabStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
    this.tabStrip1.Size = new System.Drawing.Size(602, 33);
    this.tabStrip1.TabIndex = 0;
    // 
    // tabStripClose
    // 
    this.tabStripClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
    this.tabStripClose.AutoToolTip = false;
    this.tabStripClose.BackColor = System.Drawing.Color.Gainsboro;
    this.tabStripClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.tabStripClose.Image = global::Sims4TrayImporter.Properties.Resources.Close_Black5;
    this.tabStripClose.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.tabStripClose.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripClose.Name = "tabStripClose";
    this.tabStripClose.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripClose.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
    this.tabStripClose.Size = new System.Drawing.Size(32, 33);
    this.tabStripClose.Tag = "CLOSE|FIXED";
    this.tabStripClose.Text = "Close";
    this.tabStripClose.Visible = false;
    this.tabStripClose.Click += new System.EventHandler(this.btnCloseView_Click);
    // 
    // tabStripOverflow
    // 
    this.tabStripOverflow.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
    this.tabStripOverflow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.tabStripOverflow.Image = global::Sims4TrayImporter.Properties.Resources.ham2;
    this.tabStripOverflow.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.tabStripOverflow.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripOverflow.Name = "tabStripOverflow";
    this.tabStripOverflow.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripOverflow.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
    this.tabStripOverflow.ShowDropDownArrow = false;
    this.tabStripOverflow.Size = new System.Drawing.Size(38, 33);
    this.tabStripOverflow.Tag = "OVERFLOWMENU|FIXED";
    // 
    // tabStripIcon
    // 
    this.tabStripIcon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.tabStripIcon.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripIcon.Name = "tabStripIcon";
    this.tabStripIcon.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripIcon.Padding = new System.Windows.Forms.Padding(9, 0, 9, 0);
    this.tabStripIcon.Size = new System.Drawing.Size(18, 33);
    this.tabStripIcon.Tag = "LEFT";
    this.tabStripIcon.Visible = false;
    // 
    // tabStripSeparator1
    // 
    this.tabStripSeparator1.Margin = new System.Windows.Forms.Padding(-1, 0, 0, 0);
    this.tabStripSeparator1.Name = "tabStripSeparator1";
    this.tabStripSeparator1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripSeparator1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
    this.tabStripSeparator1.Size = new System.Drawing.Size(6, 33);
    this.tabStripSeparator1.Tag = "LEFT";
    this.tabStripSeparator1.Visible = false;
    // 
    // tabStripGeneral
    // 
    this.tabStripGeneral.AutoToolTip = false;
    this.tabStripGeneral.Checked = true;
    this.tabStripGeneral.CheckState = System.Windows.Forms.CheckState.Checked;
    this.tabStripGeneral.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.tabStripGeneral.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripGeneral.Name = "tabStripGeneral";
    this.tabStripGeneral.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripGeneral.Padding = new System.Windows.Forms.Padding(4, 3, 4, 6);
    this.tabStripGeneral.Size = new System.Drawing.Size(59, 33);
    this.tabStripGeneral.Tag = "LEFT|TAB|Name:General";
    this.tabStripGeneral.Text = "General";
    // 
    // tabStripSeparator2
    // 
    this.tabStripSeparator2.Margin = new System.Windows.Forms.Padding(-1, 0, 0, 0);
    this.tabStripSeparator2.Name = "tabStripSeparator2";
    this.tabStripSeparator2.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripSeparator2.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
    this.tabStripSeparator2.Size = new System.Drawing.Size(6, 33);
    this.tabStripSeparator2.Tag = "LEFT";
    // 
    // tabStripFiles
    // 
    this.tabStripFiles.AutoToolTip = false;
    this.tabStripFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.tabStripFiles.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripFiles.Name = "tabStripFiles";
    this.tabStripFiles.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripFiles.Padding = new System.Windows.Forms.Padding(4, 3, 4, 6);
    this.tabStripFiles.Size = new System.Drawing.Size(42, 33);
    this.tabStripFiles.Tag = "LEFT|TAB|Name:Files";
    this.tabStripFiles.Text = "Files";
    // 
    // tabStripSeparator3
    // 
    this.tabStripSeparator3.Margin = new System.Windows.Forms.Padding(-1, 0, 0, 0);
    this.tabStripSeparator3.Name = "tabStripSeparator3";
    this.tabStripSeparator3.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripSeparator3.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
    this.tabStripSeparator3.Size = new System.Drawing.Size(6, 33);
    this.tabStripSeparator3.Tag = "LEFT";
    // 
    // tabStripCCFiles
    // 
    this.tabStripCCFiles.AutoToolTip = false;
    this.tabStripCCFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.tabStripCCFiles.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripCCFiles.Name = "tabStripCCFiles";
    this.tabStripCCFiles.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripCCFiles.Padding = new System.Windows.Forms.Padding(4, 3, 4, 6);
    this.tabStripCCFiles.Size = new System.Drawing.Size(35, 33);
    this.tabStripCCFiles.Tag = "LEFT|TAB|Name:CCFiles";
    this.tabStripCCFiles.Text = "CC";
    // 
    // tabStripSeparator4
    // 
    this.tabStripSeparator4.Margin = new System.Windows.Forms.Padding(-1, 0, 0, 0);
    this.tabStripSeparator4.Name = "tabStripSeparator4";
    this.tabStripSeparator4.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.tabStripSeparator4.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
    this.tabStripSeparator4.Size = new System.Drawing.Size(6, 33);
    this.tabStripSeparator4.Tag = "LEFT";
    this.tabStripSeparator4.Visible = false;
    // 
    // tabStripDebug
    // 
    this.tabStripDebug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.tabStripDebug.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.tabStripDebug.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripDebug.Name = "tabStripDebug";
    this.tabStripDebug.Padding = new System.Windows.Forms.Padding(4, 3, 4, 6);
    this.tabStripDebug.Size = new System.Drawing.Size(54, 33);
    this.tabStripDebug.Tag = "LEFT|TAB|Name:Debug";
    this.tabStripDebug.Text = "Debug";
    this.tabStripDebug.Visible = false;
    // 
    // toolStripStretcher1
    // 
    this.toolStripStretcher1.AutoSize = false;
    this.toolStripStretcher1.Enabled = false;
    this.toolStripStretcher1.Margin = new System.Windows.Forms.Padding(0);
    this.toolStripStretcher1.Name = "toolStripStretcher1";
    this.toolStripStretcher1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
    this.toolStripStretcher1.Size = new System.Drawing.Size(0, 33);
    this.toolStripStretcher1.Tag = "STRETCH";
    // 
    // tabStripExport1
    // 
    this.tabStripExport1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.tabStripExport1.DropDownButtonWidth = 20;
    this.tabStripExport1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.tabStripExportNoCC,
    this.tabStripExportWithCC,
    this.tabStripExportImagesSeparator,
    this.tabStripExportImages,
    this.tabStripExportImagesAndTraits});
    this.tabStripExport1.Enabled = false;
    this.tabStripExport1.Image = global::Sims4TrayImporter.Properties.Resources.Save_x48;
    this.tabStripExport1.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.tabStripExport1.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripExport1.Name = "tabStripExport1";
    this.tabStripExport1.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
    this.tabStripExport1.Size = new System.Drawing.Size(59, 33);
    this.tabStripExport1.Tag = "RIGHT|name:Export|HIDE";
    this.tabStripExport1.Text = "Export";
    this.tabStripExport1.Visible = false;
    this.tabStripExport1.ButtonClick += new System.EventHandler(this.btnExport_Click);
    // 
    // tabStripExportNoCC
    // 
    this.tabStripExportNoCC.Name = "tabStripExportNoCC";
    this.tabStripExportNoCC.Size = new System.Drawing.Size(180, 22);
    this.tabStripExportNoCC.Tag = "NoCC";
    this.tabStripExportNoCC.Text = "Export";
    this.tabStripExportNoCC.Click += new System.EventHandler(this.btnExport_Click);
    // 
    // tabStripExportWithCC
    // 
    this.tabStripExportWithCC.Name = "tabStripExportWithCC";
    this.tabStripExportWithCC.Size = new System.Drawing.Size(180, 22);
    this.tabStripExportWithCC.Tag = "WithCC";
    this.tabStripExportWithCC.Text = "Export with CC";
    this.tabStripExportWithCC.Click += new System.EventHandler(this.btnExportWithCC_Click);
    // 
    // tabStripExportImagesSeparator
    // 
    this.tabStripExportImagesSeparator.Name = "tabStripExportImagesSeparator";
    this.tabStripExportImagesSeparator.Size = new System.Drawing.Size(177, 6);
    // 
    // tabStripExportImages
    // 
    this.tabStripExportImages.Name = "tabStripExportImages";
    this.tabStripExportImages.Size = new System.Drawing.Size(180, 22);
    this.tabStripExportImages.Text = "Save Images";
    this.tabStripExportImages.Click += new System.EventHandler(this.tabStripExportImages_Click);
    // 
    // tabStripExportImagesAndTraits
    // 
    this.tabStripExportImagesAndTraits.Enabled = false;
    this.tabStripExportImagesAndTraits.Name = "tabStripExportImagesAndTraits";
    this.tabStripExportImagesAndTraits.Size = new System.Drawing.Size(180, 22);
    this.tabStripExportImagesAndTraits.Text = "Save Images + Traits";
    this.tabStripExportImagesAndTraits.Visible = false;
    // 
    // tabStripExport2
    // 
    this.tabStripExport2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.tabStripExport2.Enabled = false;
    this.tabStripExport2.Image = global::Sims4TrayImporter.Properties.Resources.Save_x48;
    this.tabStripExport2.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.tabStripExport2.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripExport2.Name = "tabStripExport2";
    this.tabStripExport2.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
    this.tabStripExport2.ShowDropDownArrow = false;
    this.tabStripExport2.Size = new System.Drawing.Size(38, 33);
    this.tabStripExport2.Tag = "RIGHT|name:Export";
    this.tabStripExport2.Text = "Export";
    // 
    // tabStripShare
    // 
    this.tabStripShare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.tabStripShare.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.tabStripGalleryOpen,
    this.tabStripGalleryCopy,
    this.tabStripCreatorSeparator,
    this.tabStripCreator,
    this.tabStripCreatorOpen,
    this.tabStripCreatorCopyUrl,
    this.tabStripCreatorCopyName,
    this.tabStripOCreatorSeparator,
    this.tabStripOCreator,
    this.tabStripOCreatorOpen,
    this.tabStripOCreatorCopyUrl,
    this.tabStripOCreatorCopyName});
    this.tabStripShare.Enabled = false;
    this.tabStripShare.Image = global::Sims4TrayImporter.Properties.Resources.Cloud_x48_2;
    this.tabStripShare.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.tabStripShare.Margin = new System.Windows.Forms.Padding(0);
    this.tabStripShare.Name = "tabStripShare";
    this.tabStripShare.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
    this.tabStripShare.ShowDropDownArrow = false;
    this.tabStripShare.Size = new System.Drawing.Size(38, 33);
    this.tabStripShare.Tag = "RIGHT|name:Share";
    this.tabStripShare.Text = "Share";
    this.tabStripShare.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tabStripShare_DropDownItemClicked);
    // 
    // tabStripGalleryOpen
    // 
    this.tabStripGalleryOpen.Name = "tabStripGalleryOpen";
    this.tabStripGalleryOpen.Size = new System.Drawing.Size(240, 22);
    this.tabStripGalleryOpen.Tag = "OpenGallery";
    this.tabStripGalleryOpen.Text = "Open in Gallery (thesims.com)";
    // 
    // tabStripGalleryCopy
    // 
    this.tabStripGalleryCopy.Name = "tabStripGalleryCopy";
    this.tabStripGalleryCopy.Size = new System.Drawing.Size(240, 22);
    this.tabStripGalleryCopy.Tag = "CopyGalleryUrl";
    this.tabStripGalleryCopy.Text = "Copy URL";
    // 
    // tabStripCreatorSeparator
    // 
    this.tabStripCreatorSeparator.Name = "tabStripCreatorSeparator";
    this.tabStripCreatorSeparator.Size = new System.Drawing.Size(237, 6);
    // 
    // tabStripCreator
    // 
    this.tabStripCreator.Enabled = false;
    this.tabStripCreator.Name = "tabStripCreator";
    this.tabStripCreator.Size = new System.Drawing.Size(240, 22);
    this.tabStripCreator.Text = "Creator";
    // 
    // tabStripCreatorOpen
    // 
    this.tabStripCreatorOpen.Name = "tabStripCreatorOpen";
    this.tabStripCreatorOpen.Size = new System.Drawing.Size(240, 22);
    this.tabStripCreatorOpen.Tag = "SearchCreatorInGallery";
    this.tabStripCreatorOpen.Text = "Search in Gallery (thesims.com)";
    // 
    // tabStripCreatorCopyUrl
    // 
    this.tabStripCreatorCopyUrl.Enabled = false;
    this.tabStripCreatorCopyUrl.Name = "tabStripCreatorCopyUrl";
    this.tabStripCreatorCopyUrl.Size = new System.Drawing.Size(240, 22);
    this.tabStripCreatorCopyUrl.Tag = "CopyCreatorGalleryUrl";
    this.tabStripCreatorCopyUrl.Text = "Copy URL";
    this.tabStripCreatorCopyUrl.Visible = false;
    // 
    // tabStripCreatorCopyName
    // 
    this.tabStripCreatorCopyName.Name = "tabStripCreatorCopyName";
    this.tabStripCreatorCopyName.Size = new System.Drawing.Size(240, 22);
    this.tabStripCreatorCopyName.Tag = "CopyCreatorName";
    this.tabStripCreatorCopyName.Text = "Copy Name";
    // 
    // tabStripOCreatorSeparator
    // 
    this.tabStripOCreatorSeparator.Name = "tabStripOCreatorSeparator";
    this.tabStripOCreatorSeparator.Size = new System.Drawing.Size(237, 6);
    this.tabStripOCreatorSeparator.Visible = false;
    // 
    // tabStripOCreator
    // 
    this.tabStripOCreator.Enabled = false;
    this.tabStripOCreator.Name = "tabStripOCreator";
    this.tabStripOCreator.Size = new System.Drawing.Size(240, 22);
    this.tabStripOCreator.Text = "Original Creator";
    this.tabStripOCreator.Visible = false;
    // 
    // tabStripOCreatorOpen
    // 
    this.tabStripOCreatorOpen.Name = "tabStripOCreatorOpen";
    this.tabStripOCreatorOpen.Size = new System.Drawing.Size(240, 22);
    this.tabStripOCreatorOpen.Tag = "SearchOCreatorInGallery";
    this.tabStripOCreatorOpen.Text = "Search in Gallery (thesims.com)";
    this.tabStripOCreatorOpen.Visible = false;
    // 
    // tabStripOCreatorCopyUrl
    // 
    this.tabStripOCreatorCopyUrl.Enabled = false;
    this.tabStripOCreatorCopyUrl.Name = "tabStripOCreatorCopyUrl";
    this.tabStripOCreatorCopyUrl.Size = new System.Drawing.Size(240, 22);
    this.tabStripOCreatorCopyUrl.Tag = "CopyOCreatorGalleryUrl";
    this.tabStripOCreatorCopyUrl.Text = "Copy URL";
    this.tabStripOCreatorCopyUrl.Visible = false;
    // 
    // tabStripOCreatorCopyName
    // 
    this.tabStripOCreatorCopyName.Name = "tabStripOCreatorCopyName";
    this.tabStripOCreatorCopyName.Size = new System.Drawing.Size(240, 22);
    this.tabStripOCreatorCopyName.Tag = "CopyOCreatorName";
    this.tabStripOCreatorCopyName.Text = "Copy Name";
    this.tabStripOCreatorCopyName.Visible = false;
    // 
    // imageList3
    // 
    this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
    this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
    this.imageList3.Images.SetKeyName(0, "Close_Black2.png");
    this.imageList3.Images.SetKeyName(1, "Close_Gray2.png");
    this.imageList3.Images.SetKeyName(2, "Close_White2.png");
    // 
    // statusStrip1
    // 
    this.statusStrip1.AutoSize = false;
    this.statusStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
    this.statusStrip1.GripMargin = new System.Windows.Forms.Padding(0);
    this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.statusListBtn,
    this.statusTileBtn,
    this.statusItemCount,
    this.statusNotifyIcon,
    this.statusNotifyText,
    this.statusNotifyLink});
    this.statusStrip1.Location = new System.Drawing.Point(48, 532);
    this.statusStrip1.Name = "statusStrip1";
    this.statusStrip1.ShowItemToolTips = true;
    this.statusStrip1.Size = new System.Drawing.Size(896, 29);
    this.statusStrip1.SizingGrip = false;
    this.statusStrip1.TabIndex = 1;
    this.statusStrip1.Visible = false;
    // 
    // statusListBtn
    // 
    this.statusListBtn.Checked = true;
    this.statusListBtn.CheckState = System.Windows.Forms.CheckState.Checked;
    this.statusListBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.statusListBtn.Image = global::Sims4TrayImporter.Properties.Resources.TileModeIcons_Gray2a;
    this.statusListBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.statusListBtn.Margin = new System.Windows.Forms.Padding(12, 3, 0, 2);
    this.statusListBtn.Name = "statusListBtn";
    this.statusListBtn.Size = new System.Drawing.Size(23, 24);
    this.statusListBtn.ToolTipText = "Display items as list with details on right side. (Ctrl+Shift+1)";
    this.statusListBtn.Click += new System.EventHandler(this.statusListBtn_Click);
    // 
    // statusTileBtn
    // 
    this.statusTileBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.statusTileBtn.Image = global::Sims4TrayImporter.Properties.Resources.TileModeIcons_Gray1;
    this.statusTileBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.statusTileBtn.Margin = new System.Windows.Forms.Padding(0, 3, 9, 2);
    this.statusTileBtn.Name = "statusTileBtn";
    this.statusTileBtn.Size = new System.Drawing.Size(23, 24);
    this.statusTileBtn.ToolTipText = "Display items as large thumbnails. (Ctrl+Shift+2)";
    this.statusTileBtn.Click += new System.EventHandler(this.statusTileBtn_Click);
    // 
    // statusItemCount
    // 
    this.statusItemCount.ForeColor = System.Drawing.Color.DimGray;
    this.statusItemCount.Name = "statusItemCount";
    this.statusItemCount.Size = new System.Drawing.Size(584, 24);
    this.statusItemCount.Spring = true;
    this.statusItemCount.Text = "0 item(s) found";
    // 
    // statusNotifyIcon
    // 
    this.statusNotifyIcon.ForeColor = System.Drawing.Color.DimGray;
    this.statusNotifyIcon.Image = global::Sims4TrayImporter.Properties.Resources.download;
    this.statusNotifyIcon.Name = "statusNotifyIcon";
    this.statusNotifyIcon.Padding = new System.Windows.Forms.Padding(3, 0, 1, 0);
    this.statusNotifyIcon.Size = new System.Drawing.Size(20, 24);
    this.statusNotifyIcon.Visible = false;
    // 
    // statusNotifyText
    // 
    this.statusNotifyText.ForeColor = System.Drawing.Color.DimGray;
    this.statusNotifyText.Name = "statusNotifyText";
    this.statusNotifyText.Size = new System.Drawing.Size(158, 24);
    this.statusNotifyText.Text = "New content ready to install.";
    this.statusNotifyText.Visible = false;
    // 
    // statusNotifyLink
    // 
    this.statusNotifyLink.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
    this.statusNotifyLink.IsLink = true;
    this.statusNotifyLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
    this.statusNotifyLink.LinkColor = System.Drawing.SystemColors.HotTrack;
    this.statusNotifyLink.Margin = new System.Windows.Forms.Padding(-5, 3, -2, 2);
    this.statusNotifyLink.Name = "statusNotifyLink";
    this.statusNotifyLink.Size = new System.Drawing.Size(59, 24);
    this.statusNotifyLink.Text = "Click here";
    this.statusNotifyLink.Visible = false;
    this.statusNotifyLink.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
    this.statusNotifyLink.Click += new System.EventHandler(this.statusNotifyLink_Click);
    // 
    // libClassicContainer
    // 
    this.libClassicContainer.Controls.Add(this.libClassicViewsContainer);
    this.libClassicContainer.Controls.Add(this.libUIClassic);
    this.libClassicContainer.Dock = System.Windows.Forms.DockStyle.Fill;
    this.libClassicContainer.Location = new System.Drawing.Point(48, 0);
    this.libClassicContainer.Name = "libClassicContainer";
    this.libClassicContainer.Padding = new System.Windows.Forms.Padding(12, 12, 12, 3);
    this.libClassicContainer.Size = new System.Drawing.Size(896, 561);
    this.libClassicContainer.TabIndex = 0;
    this.libClassicContainer.Visible = false;
    // 
    // libClassicViewsContainer
    //
    this.libClassicViewsContainer.Controls.Add(this.viewContainer);
    this.libClassicViewsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
    this.libClassicViewsContainer.Location = new System.Drawing.Point(276, 12);
    this.libClassicViewsContainer.Name = "libClassicViewsContainer";
    this.libClassicViewsContainer.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
    this.libClassicViewsContainer.Size = new System.Drawing.Size(608, 546);
    this.libClassicViewsContainer.TabIndex = 1;
    // 
    // libUIClassic
    // 
    this.libUIClassic.Dock = System.Windows.Forms.DockStyle.Left;
    this.libUIClassic.IsMultiselectEnabled = false;
    this.libUIClassic.Location = new System.Drawing.Point(12, 12);
    this.libUIClassic.Name = "libUIClassic";
    this.libUIClassic.Size = new System.Drawing.Size(264, 546);
    this.libUIClassic.TabIndex = 0;
    // 
    // libTileContainer
    // 
    this.libTileContainer.Controls.Add(this.libUITile);
    this.libTileContainer.Dock = System.Windows.Forms.DockStyle.Fill;
    this.libTileContainer.Location = new System.Drawing.Point(48, 0);
    this.libTileContainer.Name = "libTileContainer";
    this.libTileContainer.Size = new System.Drawing.Size(896, 561);
    this.libTileContainer.TabIndex = 0;
    this.libTileContainer.Visible = false;
    // 
    // libUITile
    // 
    this.libUITile.Dock = System.Windows.Forms.DockStyle.Fill;
    this.libUITile.IsMultiselectEnabled = false;
    this.libUITile.Location = new System.Drawing.Point(0, 0);
    this.libUITile.Name = "libUITile";
    this.libUITile.Size = new System.Drawing.Size(896, 561);
    this.libUITile.TabIndex = 0;
    // 
    // sidebar
    // 
    this.sidebar.AutoSize = false;
    this.sidebar.CanOverflow = false;
    this.sidebar.Dock = System.Windows.Forms.DockStyle.Left;
    this.sidebar.GripMargin = new System.Windows.Forms.Padding(0);
    this.sidebar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
    this.sidebar.ImageScalingSize = new System.Drawing.Size(24, 24);
    this.sidebar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.homeButton,
    this.libButton,
    this.settingsButton});
    this.sidebar.Location = new System.Drawing.Point(0, 0);
    this.sidebar.Name = "sidebar";
    this.sidebar.Padding = new System.Windows.Forms.Padding(4);
    this.sidebar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
    this.sidebar.ShowItemToolTips = false;
    this.sidebar.Size = new System.Drawing.Size(48, 561);
    this.sidebar.TabIndex = 2;
    // 
    // homeButton
    // 
    this.homeButton.AutoSize = false;
    this.homeButton.Checked = true;
    this.homeButton.CheckState = System.Windows.Forms.CheckState.Checked;
    this.homeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.homeButton.Image = global::Sims4TrayImporter.Properties.Resources.ic_fluent_home_48_filled_black;
    this.homeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.homeButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
    this.homeButton.Name = "homeButton";
    this.homeButton.Size = new System.Drawing.Size(40, 40);
    this.homeButton.Text = "Home";
    // 
    // libButton
    // 
    this.libButton.AutoSize = false;
    this.libButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.libButton.Image = global::Sims4TrayImporter.Properties.Resources.ic_fluent_library_48_filled_black;
    this.libButton.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.libButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
    this.libButton.Name = "libButton";
    this.libButton.Size = new System.Drawing.Size(40, 40);
    this.libButton.Text = "Library";
    // 
    // settingsButton
    // 
    this.settingsButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
    this.settingsButton.AutoSize = false;
    this.settingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
    this.settingsButton.Image = global::Sims4TrayImporter.Properties.Resources.ic_fluent_settings_48_filled_black;
    this.settingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.settingsButton.Margin = new System.Windows.Forms.Padding(0);
    this.settingsButton.Name = "settingsButton";
    this.settingsButton.Size = new System.Drawing.Size(40, 40);
    this.settingsButton.Text = "Settings";
    // 
    // newExportDropDown
    // 
    this.newExportDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.ckIncludeCC,
    this.btnSaveItem,
    this.tabStripSeparator5,
    this.btnSavePortraits});
    this.newExportDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
    this.newExportDropDown.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
    this.newExportDropDown.MinimumSize = new System.Drawing.Size(220, 0);
    this.newExportDropDown.Name = "toolStripDropDown1";
    this.newExportDropDown.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
    this.newExportDropDown.Size = new System.Drawing.Size(220, 139);
    // 
    // ckIncludeCC
    // 
    this.ckIncludeCC.Name = "ckIncludeCC";
    this.ckIncludeCC.Size = new System.Drawing.Size(85, 19);
    this.ckIncludeCC.Text = "Include CC";
    this.ckIncludeCC.CheckedChanged += new System.EventHandler(this.tabStripCheckButton1_CheckedChanged);
    // 
    // btnSaveItem
    // 
    this.btnSaveItem.Name = "btnSaveItem";
    this.btnSaveItem.Size = new System.Drawing.Size(60, 31);
    this.btnSaveItem.Text = "Save...";
    this.btnSaveItem.Click += new System.EventHandler(this.btnExportAutoCC_Click);
    // 
    // tabStripSeparator5
    // 
    this.tabStripSeparator5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
    this.tabStripSeparator5.Name = "tabStripSeparator5";
    this.tabStripSeparator5.Size = new System.Drawing.Size(23, 6);
    // 
    // btnSavePortraits
    // 
    this.btnSavePortraits.Name = "btnSavePortraits";
    this.btnSavePortraits.Size = new System.Drawing.Size(107, 31);
    this.btnSavePortraits.Text = "Save Portraits...";
    this.btnSavePortraits.Click += new System.EventHandler(this.tabStripExportImages_Click);
    // 
    // webControlPlaceholder
    // 
    this.webControlPlaceholder.Dock = System.Windows.Forms.DockStyle.Fill;
    this.webControlPlaceholder.Location = new System.Drawing.Point(48, 0);
    this.webControlPlaceholder.Name = "webControlPlaceholder";
    this.webControlPlaceholder.Size = new System.Drawing.Size(896, 561);
    this.webControlPlaceholder.TabIndex = 0;
    this.webControlPlaceholder.Visible = false;
    // 
    // MainForm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.BackColor = System.Drawing.Color.White;
    this.ClientSize = new System.Drawing.Size(944, 561);
    this.Controls.Add(this.webControlPlaceholder);
    this.Controls.Add(this.libClassicContainer);
    this.Controls.Add(this.statusStrip1);
    this.Controls.Add(this.libTileContainer);
    this.Controls.Add(this.sidebar);
    this.KeyPreview = true;
    this.Menu = this.mainMenu;
    this.MinimumSize = new System.Drawing.Size(800, 600);
    this.Name = "MainForm";
    this.viewContainer.ResumeLayout(false);
    this.viewContainer.PerformLayout();
    this.viewPanel.ResumeLayout(false);
    this.tabStrip1.ResumeLayout(false);
    this.tabStrip1.PerformLayout();
    this.statusStrip1.ResumeLayout(false);
    this.statusStrip1.PerformLayout();
    this.libClassicContainer.ResumeLayout(false);
    this.libClassicViewsContainer.ResumeLayout(false);
    this.libTileContainer.ResumeLayout(false);
    this.sidebar.ResumeLayout(false);
    this.sidebar.PerformLayout();
    this.newExportDropDown.ResumeLayout(false);
    this.ResumeLayout(false);
}
    }
}
