/*
 * Runs the main form's sidebar navigation and the embedded web home page. Sidebar clicks call
 * SetDisplayPage, which swaps between the web placeholder and the parent of CurrentView, and
 * hovering a sidebar button shows a tooltip. When the placeholder reports that it is ready,
 * LoadWebView makes sure a WebLoader exists. Creating that loader shows a generated loading
 * spinner, and it wires the view's navigation and new-window handlers and a script bridge object
 * once. Web links are sent to the external browser rather than loaded in the view. CurrentView
 * must be set before SetDisplayPage or LoadWebView runs, because both read it without a null
 * check.
 */
namespace Sims4TrayImporter
{
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.WinForms;
    using Sims4.GameInfo;
    using Sims4.UserData;
    using Sims4TrayImporter.Controls;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using SeldaZa.IOShell;
    using SeldaZa.Windows.Forms;

    internal partial class MainForm : FormEx, IUpdateLocale
    {
        #region Web Browser
        /// <summary>
        /// Counts initialization results of the web placeholder, success and failure alike. The
        /// failure handler falls back to the library page only while this is still zero, that is,
        /// when the very first result is a failure.
        /// </summary>
        private int webViewLoadCounter;
        private int webLoaderLoadCounter;
        /// <summary>
        /// Created lazily by InitWebLoader or InitWebLoaderLite and then reused. Its HasJob and
        /// IsDocumentLoaded flags decide whether LoadWebView starts a new load.
        /// </summary>
        private WebLoader webLoader;
        /// <summary>
        /// Set by the first WebLoader_Setup call for the placeholder, so the navigation handlers
        /// and the script bridge are attached only one time.
        /// </summary>
        private bool isWebView1Initialized;
        private bool isWebView2Initialized;
        /// <summary>
        /// Bridge object shared with page script. It is created on the first setup and kept, and
        /// its CloseView and RefreshView events call back into this form.
        /// </summary>
        private WebObject webObj;

        #endregion

        #region General

        private Panel maskPanel;
        private bool STATE_IsReady;
        private DateTime lastCheck;
        private string username, userdata;

        #endregion

        #region UI Events

        /// <summary>
        /// The active library list control. SetDisplayPage treats its parent as the library page,
        /// and LoadWebView clears its selection.
        /// </summary>
        private ILbraryUIMultiselect CurrentView;
        private TabStripController tabStripController;
        private ToolStripDropDownItem tabStripExport;

        #endregion

        #region List cache

        private Task updateDisplayedItemsTask;
        private CancellationTokenSource updateDisplayedItemsToken;
        private ContentListCommonCache mCommonCache = new ContentListCommonCache();

        #endregion

        #region Locales

        private string lastLocaleFile = "";

        #endregion

        #region File Load

        private TrayItem _selectedItem;
        #endregion

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu;
        private MenuItem miFile;
        private DumpView dumpView1;
        private MenuItem miImport;
        private MenuItem miExport;
        private MenuItem miFileReloadSeparator;
        private MenuItem miReload;
        private MenuItem miFileSettingsSeparator;
        private MenuItem miExit;
        private MenuItem miEdit;
        private MenuItem miView;
        private MenuItem miHelp;
        private MenuItem miAbout;
        private MenuItem miDebug;
        private MenuItem miRefreshView;
        private MenuItem miDebugSep;
        private MenuItem miUseOldParser;
        private System.Windows.Forms.ImageList contentSizeFixer;
        private System.Windows.Forms.ImageList filelistSizeFixer;
        private System.Windows.Forms.MenuItem miHello;
        private System.Windows.Forms.MenuItem miHelloSep;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.MenuItem miTools;
        private System.Windows.Forms.MenuItem miImportFromDemo;
        private System.Windows.Forms.MenuItem miShowNonOwnedContent;
        private System.Windows.Forms.MenuItem miShowNonOwnedContentSeparator;
        private System.Windows.Forms.MenuItem miUseDemoMode;
        private System.Windows.Forms.MenuItem miImportFromDemoSep;
        private System.Windows.Forms.ImageList imageList2;
        private SeldaZa.Windows.Forms.SelectFolderDialog selectFolderDialog1;
        private System.Windows.Forms.MenuItem miAppearanceSep;
        private System.Windows.Forms.MenuItem miAppearance;
        private System.Windows.Forms.MenuItem miAppearanceDefault;
        private System.Windows.Forms.MenuItem miAppearanceLibrary;
        private System.Windows.Forms.MenuItem miLanguages;
        private System.Windows.Forms.MenuItem miLanDefault;
        private ToolTip toolTip1;
        private MenuItem miLangAuto;
        private MenuItem miLangAutoSeparator;
        private MenuItem miAboutSeparator;
        private MenuItem miGameInfos;
        private MenuItem miGameCheck;
        private MenuItem miShowInstallLog;
        private MenuItem miCheckUpdateSep;
        private MenuItem miCheckUpdate;
        private System.Windows.Forms.ToolStripMenuItem miGalleryOpen;
        private System.Windows.Forms.ToolStripMenuItem miGalleryCopy;
        private FileView fileView;
        private GeneralViewAlt generalView;
        private CCFileView ccFileView;
        private MenuItem miChangeLog;
        private MenuItem miCanIRunThisSeparator;
        private MenuItem miCanIRunThis;
        private MenuItem miStartPage;
        private System.Windows.Forms.Panel viewContainer;
        private System.Windows.Forms.Panel viewPanel;
        private MenuItem miCreatePackage;
        private MenuItem miCreatePackageSep;
        private MenuItem miHideContents;
        private MenuItem miHideContentsAll;
        private MenuItem miHideContentsCleared;
        private MenuItem miHideContentsReported;
        private MenuItem miHideContentsHidden;
        private MenuItem miHiddenContentSeparator;
        private MenuItem miHideContentsSep;
        private MenuItem miItemEdit;
        private MenuItem miItemChangeImages;
        private MenuItem miEditPathsSeparator;
        private MenuItem miItemCopyPaths;
        private MenuItem miItemBrowseFiles;
        private MenuItem miEditUrlsSeparator;
        private MenuItem miItemCopyGalleryUrl;
        private MenuItem miItemOpenGalleryUrl;
        private MenuItem miEditDeleteSeparator;
        private MenuItem miItemDelete;
        private ToolStripSeparator toolStripSeparator1;
        private LibraryUITile libUITile;
        private System.Windows.Forms.MenuItem miSettings;
        private MenuItem miFileExitSeparator;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusItemCount;
        private ToolStripStatusLabel statusNotifyText;
        private ToolStripStatusLabel statusNotifyLink;
        private SeldaZa.Windows.Forms.StatusStripButton statusListBtn;
        private SeldaZa.Windows.Forms.StatusStripButton statusTileBtn;
        private ToolStripStatusLabel statusNotifyIcon;
        private ImageList imageList3;
        private LibraryUIList libUIClassic;
        private MenuItem miLangAddSeparator;
        private MenuItem miLangMore;
        private MenuItem miLangAdd;
        private MenuItem miLangNew;
        private MenuItem miLangManage;
        private MenuItem miLangReload;
        private MenuItem miRebuildIndex;
        private MenuItem miChangeUserName;
        private MenuItem miChangeUserNameSeparator;
        private System.Windows.Forms.MenuItem miUniPluginSeparator;
        private System.Windows.Forms.MenuItem miUniPlugin;
        private MenuItem miOptions;
        private Panel libClassicContainer;
        private Panel libTileContainer;
        private Panel libClassicViewsContainer;
        private ToolStrip tabStrip1;
        private ToolStripButton tabStripClose;
        private ToolStripDropDownButton tabStripOverflow;
        private ToolStripLabel tabStripIcon;
        private System.Windows.Forms.ToolStripSeparator tabStripSeparator1;
        private System.Windows.Forms.ToolStripButton tabStripGeneral;
        private System.Windows.Forms.ToolStripSeparator tabStripSeparator2;
        private System.Windows.Forms.ToolStripButton tabStripFiles;
        private System.Windows.Forms.ToolStripSeparator tabStripSeparator3;
        private System.Windows.Forms.ToolStripButton tabStripCCFiles;
        private ToolStripLabel toolStripStretcher1;
        private ToolStripSplitButton tabStripExport1;
        private ToolStripDropDownButton tabStripExport2;
        private System.Windows.Forms.ToolStripDropDownButton tabStripShare;
        private System.Windows.Forms.ToolStripSeparator tabStripSeparator4;
        private System.Windows.Forms.ToolStripButton tabStripDebug;
        private ToolStripMenuItem tabStripExportNoCC;
        private ToolStripMenuItem tabStripExportWithCC;
        private ToolStripMenuItem tabStripGalleryOpen;
        private ToolStripMenuItem tabStripGalleryCopy;
        private MenuItem miFindPackage;
        private ToolStripSeparator tabStripCreatorSeparator;
        private ToolStripMenuItem tabStripCreator;
        private ToolStripMenuItem tabStripCreatorOpen;
        private ToolStripMenuItem tabStripCreatorCopyUrl;
        private ToolStripMenuItem tabStripCreatorCopyName;
        private ToolStripSeparator tabStripOCreatorSeparator;
        private ToolStripMenuItem tabStripOCreator;
        private ToolStripMenuItem tabStripOCreatorOpen;
        private ToolStripMenuItem tabStripOCreatorCopyUrl;
        private ToolStripMenuItem tabStripOCreatorCopyName;
        private System.Windows.Forms.MenuItem miMergeIndex;
        private System.Windows.Forms.ToolStripSeparator tabStripExportImagesSeparator;
        private System.Windows.Forms.ToolStripMenuItem tabStripExportImages;
        private System.Windows.Forms.ToolStripMenuItem tabStripExportImagesAndTraits;
        private System.Windows.Forms.MenuItem miExportWithCC;
        private System.Windows.Forms.MenuItem miFindConflicts;
        private System.Windows.Forms.MenuItem miLangTool;
        private System.Windows.Forms.MenuItem miTranslationToolSep;
        private System.Windows.Forms.MenuItem miAppReports;
        private System.Windows.Forms.MenuItem miPPUsages;
        private ToolStrip sidebar;
        private System.Windows.Forms.ToolStripButton homeButton;
        private System.Windows.Forms.ToolStripButton libButton;
        private System.Windows.Forms.ToolStripButton settingsButton;
        private System.Windows.Forms.ToolTip sidebarTooltip;
        private WebControlPlaceholder webControlPlaceholder;
        private System.Windows.Forms.MenuItem miLibrary;
        private ToolStripDropDown newExportDropDown;
        private TabStripCheckButton ckIncludeCC;
        private TabStripPrimaryButton btnSaveItem;
        private TabStripSecondaryButton btnSavePortraits;
        private TabStripSeparator tabStripSeparator5;
        private System.Windows.Forms.MenuItem miIndexManager;

        /// <summary>
        /// Gives the sidebar a borderless fluent renderer and the form's background colour, then
        /// fills in the localized button texts.
        /// </summary>
        private void AttacheSidebar()
        {
            var renderer = new ToolStripFluentRenderer();
            renderer.FlatAppearance.BorderSize = 0;
            this.sidebar.Renderer = renderer;
            this.sidebar.BackColor = this.BackColor;
            UpdateLocaleSidebar();
        }

        /// <summary>
        /// Hooks tooltip, click and web-initialization handlers. Each call adds the handlers again,
        /// so it is meant to run once.
        /// </summary>
        private void AttacheSidebarEvents()
        {
            // Starts unchecked so that the first SetDisplayPage(0) takes the branch that checks it
            // and unchecks the library button.
            this.homeButton.Checked = false;
            this.homeButton.MouseHover += SidebarItem_MouseHover;
            this.libButton.MouseHover += SidebarItem_MouseHover;
            this.settingsButton.MouseHover += SidebarItem_MouseHover;

            this.homeButton.MouseLeave += SidebarItem_MouseLeave;
            this.libButton.MouseLeave += SidebarItem_MouseLeave;
            this.settingsButton.MouseLeave += SidebarItem_MouseLeave;

            this.sidebar.ItemClicked += SidebarItem_Clicked;

            // Each initialization result of the web view arrives through these two events, which
            // either start the first page load or fall back to the library.
            this.webControlPlaceholder.InitializationCompleted += webControlPlaceholder_InitializationComplete;
            this.webControlPlaceholder.InitializationFailed += webControlPlaceholder_InitializationFailed;
        }

        /// <summary>
        /// Re-reads the three button captions from the localized strings, batching the changes
        /// between suspend and resume.
        /// </summary>
        private void UpdateLocaleSidebar()
        {
            sidebar.SuspendLayout();
            this.homeButton.Text = StringsLocale.Home;
            this.libButton.Text = StringsLocale.Library;
            this.settingsButton.Text = StringsLocale.Settings;

            // Passing false resumes without forcing an immediate layout pass, so the new texts are
            // measured on the next layout.
            sidebar.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the hovered button's text, or its tooltip text if the text is null, just right of
        /// the button and roughly centred on it. Any earlier tooltip is hidden first.
        /// </summary>
        private void SidebarItem_MouseHover(object sender, System.EventArgs e)
        {
            var item = sender as ToolStripButton;
            var bounds = item.Bounds;
            this.sidebarTooltip.Hide(this.sidebar);
            // With bounds Top 40, Height 32 and a FontHeight of 16, the tooltip appears at x =
            // Right + 4 and y = 40 + 16 - (8 + 4) = 44. FontHeight/2 uses integer division.
            this.sidebarTooltip.Show(item.Text ?? item.ToolTipText, this.sidebar, bounds.Right + 4, bounds.Top + (bounds.Height / 2) - (this.FontHeight/2 + 4), this.sidebarTooltip.AutoPopDelay);
        }

        /// <summary>
        /// Hides the tooltip as soon as the pointer leaves any sidebar button.
        /// </summary>
        private void SidebarItem_MouseLeave(object sender, System.EventArgs e)
        {
            this.sidebarTooltip.Hide(this.sidebar);
        }

        /// <summary>
        /// Routes sidebar clicks: home shows page 0, library shows page 1, settings opens the
        /// settings handler. Items that are not ToolStripButtons are ignored.
        /// </summary>
        public void SidebarItem_Clicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var button = e.ClickedItem as ToolStripButton;
            if (button != null)
            {
                if (button == this.homeButton)
                {
                    SetDisplayPage(0);
                }
                else if (button == this.libButton)
                {
                    SetDisplayPage(1);
                }
                else if (button == this.settingsButton)
                {
                    // Settings does not switch pages; it reuses the menu handler and passes the
                    // sidebar's event data through.
                    miSettings_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Page 0 is the web placeholder and page 1 is whatever control contains CurrentView. The
        /// method checks the matching button, hides the other page and, if the target page was
        /// hidden, shows it, brings it to the front and moves focus into it.
        /// </summary>
        private void SetDisplayPage(int pageIndex)
        {
            ToolStripButton checkButton,
                            uncheckButton;

            Control uncheckPage,
                checkPage;
            
            switch (pageIndex)
            {
                case 0:
                    checkButton = this.homeButton;
                    uncheckButton = this.libButton;
                    checkPage = this.webControlPlaceholder;
                    uncheckPage = (CurrentView as Control).Parent;
                    break;
                case 1:
                    checkButton = this.libButton;
                    uncheckButton = this.homeButton;
                    checkPage = (CurrentView as Control).Parent;
                    uncheckPage = this.webControlPlaceholder;
                    break;
                // Any other index returns here and leaves the buttons, pages and status strip
                // untouched.
                default: 
                    return;
            }

            // Only flips the pair when the target is not already checked, so clicking the current
            // button changes nothing.
            if (!checkButton.Checked)
            {
                checkButton.Checked = true;
                uncheckButton.Checked = false;
            }

            if (uncheckPage != null && uncheckPage.Visible)
            {
                uncheckPage.Visible = false;
            }

            // The status strip with item counts belongs to the library and is hidden on the home
            // page.
            this.statusStrip1.Visible = pageIndex == 1;

            if (checkPage != null)
            {
                // An already visible page is left as it is, so it is neither brought to the front
                // nor given focus again.
                if (!checkPage.Visible)
                {
                    checkPage.Visible = true;
                    Control next;
                    // A page whose name ends in "Container" is a wrapper, so focus goes to its
                    // first child implementing ILbraryUIMultiselect, or to the wrapper itself if
                    // there is none.
                    if (!checkPage.Name.EndsWith("Container"))
                    {
                        next = checkPage;
                    }
                    else
                    {
                        next = checkPage.Controls.OfType<ILbraryUIMultiselect>().FirstOrDefault() as Control ?? checkPage;
                    }

                    Control toFocus = next;
                    checkPage.BringToFront();

                    // Library lists get focus on their item area through SetFocusedPart; other
                    // controls use the plain Select and Focus pair.
                    if (toFocus is ILbraryUIMultiselect)
                    {
                        ((ILbraryUIMultiselect)toFocus).SetFocusedPart(ContentListFocusedPart.Items);
                    }
                    else
                    {
                        toFocus.Select();
                        toFocus.Focus();
                    }
                }
                
            }
        }

        /// <summary>
        /// The single web placeholder that every web method in this form goes through.
        /// </summary>
        private Sims4TrayImporter.Controls.WebControlPlaceholder CurrentWebView
        {
            get { return this.webControlPlaceholder; }
        }

        /// <summary>
        /// On each successful initialization this starts or keeps the page load, then counts the
        /// result.
        /// </summary>
        private void webControlPlaceholder_InitializationComplete(object sender, System.EventArgs e)
        {
            LoadWebView();
            webViewLoadCounter++;
        }

        /// <summary>
        /// Only a failure as the very first result switches to the library page. Later failures,
        /// even after a success, only raise the counter.
        /// </summary>
        private void webControlPlaceholder_InitializationFailed(object sender, System.EventArgs e)
        {
            if (webViewLoadCounter == 0)
            {
                SetDisplayPage(1);
            }
            webViewLoadCounter++;
        }

        private void InitWebViews()
        {
        }

        /// <summary>
        /// Clears the library selection, makes sure the loader exists, and starts loading the start
        /// address only when the loader is idle and nothing real is shown yet. The fromCache
        /// parameter is not read here.
        /// </summary>
        private void LoadWebView(bool appStarted = false, bool fromCache = false)
        {
            // An index of -1 leaves no library item selected while the web page is in use.
            CurrentView.SelectedIndex = -1;
            InitWebLoaderLite();

            // A loader that is still working is left alone, so repeated refresh requests do not
            // start overlapping loads.
            if (!this.webLoader.HasJob)
            {
                var wv2 = CurrentWebView.HostedWebControl as Microsoft.Web.WebView2.WinForms.WebView2;

                // Reloads when the loader reports no loaded document, or when the view's source is
                // null or about:blank, which is what the view shows after LoadDocumentText and on
                // a fresh start.
                if (!this.webLoader.IsDocumentLoaded ||
                    wv2.CoreWebView2.Source == null ||
                    wv2.CoreWebView2.Source == "about:blank")
                {
                    var url = "https://community.example/files/";
                    this.webLoader.AppStarted = appStarted;
                    this.webLoader.LoadDocument(url, null);
                }
            }
        }

        /// <summary>
        /// Does what InitWebLoaderLite does, but first asks the placeholder to create its hosted
        /// web control, so the cast below can find a view.
        /// </summary>
        private void InitWebLoader()
        {
            var placeholder = CurrentWebView;
            placeholder.CreateWebControl();
            var webView = CurrentWebView.HostedWebControl as Microsoft.Web.WebView2.WinForms.WebView2;

            // Only the first call shows the spinner and subscribes to the loader's events, so the
            // DocumentLoaded and DocumentCancelled handlers are never attached twice.
            if (this.webLoader == null)
            {
                if (webView != null)
                {
                    webView.CoreWebView2.NavigateToString(WebLoader_CreateLoadingRing());
                    WebLoader_Setup(placeholder, webView);
                }

                this.webLoader = new WebLoader();
                webLoader.DocumentLoaded += WebLoader_DocumentLoaded;
                webLoader.DocumentCancelled += WebLoader_DocumentCancelled;
            }
            else
            {
                // On later calls only the setup is retried; once the view is wired, the
                // initialized flag turns it into a no-op.
                if (webView != null)
                {
                    WebLoader_Setup(placeholder, webView);
                }
            }
        }

        /// <summary>
        /// Works with whatever control the placeholder already hosts. If the cast yields null, the
        /// spinner and setup are skipped, but the loader is still created.
        /// </summary>
        private void InitWebLoaderLite()
        {
            var placeholder = CurrentWebView;
            var webView = CurrentWebView.HostedWebControl as Microsoft.Web.WebView2.WinForms.WebView2;

            if (this.webLoader == null)
            {
                if (webView != null)
                {
                    webView.CoreWebView2.NavigateToString(WebLoader_CreateLoadingRing());
                    WebLoader_Setup(placeholder, webView);
                }

                this.webLoader = new WebLoader();
                webLoader.DocumentLoaded += WebLoader_DocumentLoaded;
                webLoader.DocumentCancelled += WebLoader_DocumentCancelled;
            }
            else
            {
                if (webView != null)
                {
                    WebLoader_Setup(placeholder, webView);
                }
            }
        }

        /// <summary>
        /// Builds a self-contained HTML page with a CSS spinner shown while the real page loads.
        /// The CSS is compacted, and then the colour is changed to gray and the sizes are halved:
        /// 80px becomes 40px, 64px becomes 32px and 8px becomes 4px.
        /// </summary>
        private string WebLoader_CreateLoadingRing()
        {
            // The replacements run in order to strip whitespace. For example, ".lds-ring {\r\n
            // display: inline-block;" becomes ".lds-ring {  display: …", then ".lds-ring {
            // display:inline-block;", and finally ".lds-ring{display:inline-block;". The ": " step
            // also turns "div: nth-child" into the selector "div:nth-child".
            string Css = new System.Text.StringBuilder()
            .Append(".lds-ring {\r\n  display: inline-block;\r\n  position: relative;\r\n  width: 80px;\r\n  height: 80px;\r\n}\r\n.lds-ring div {\r\n  box-sizing: border-box;\r\n  display: block;\r\n  position: absolute;\r\n  width: 64px;\r\n  height: 64px;\r\n  margin: 8px;\r\n  border: 8px solid #fff;\r\n  border-radius: 50%;\r\n  animation: lds-ring 1.2s cubic-bezier(0.5, 0, 0.5, 1) infinite;\r\n  border-color: #fff transparent transparent transparent;\r\n}\r\n.lds-ring div: nth-child(1) { animation-delay: -0.45s; }\r\n.lds-ring div: nth-child(2) { animation-delay: -0.3s; }\r\n.lds-ring div: nth-child(3) { animation-delay: -0.15s; }\r\n@keyframes lds-ring {\r\n  0%   { transform: rotate(0deg); }\r\n  100% { transform: rotate(360deg); }\r\n}")
            .Replace("\r\n", "")
            .Replace("  ", " ")
            .Replace(": ", ":")
            .Replace("{ ", "{")
            .Replace(" }", "}")
            .Replace(" {", "{")
            .Replace("} ", "}")
            .Replace(", ", ",")
            .Replace("#fff", "gray")
            .Replace("80px", "40px")
            .Replace("64px", "32px")
            .Replace("8px", "4px")
            .ToString();

            // The body fills the viewport and a one-cell table centres its content.
            // {$SpinnerStyle} receives the compacted CSS.
            var htmlTemplate = new System.Text.StringBuilder().Append("<!DOCTYPE html><html><head><meta http-equiv=\"content-type\" content=\"text/html; charset=UTF-8\"><style type='text/css'>body{margin:0;padding:0;position:absolute;top:0;bottom:0;left:0;right:0;height:100%;}{$SpinnerStyle}</style></head><body><table border=\"0\" style=\"width:100%;height:100%;\"><tr><td><center>{$Loading}</center></td></tr></table></body></html>")
                .Replace("{$SpinnerStyle}", Css);
            // Four empty child divs form the ring segments the CSS animates; the first three get
            // staggered animation delays.
            htmlTemplate.Replace("{$Loading}", "<div class=\"lds-ring\"><div></div><div></div><div></div><div></div></div>");

            return htmlTemplate.ToString();
        }

        /// <summary>
        /// Attaches navigation and new-window handlers to the placeholder's view and exposes the
        /// shared bridge object to page script under the name "bridge". The flag limits this to the
        /// first call.
        /// </summary>
        private void WebLoader_Setup(Sims4TrayImporter.Controls.WebControlPlaceholder placeholder, Microsoft.Web.WebView2.WinForms.WebView2 webView)
        {
            if (placeholder == this.webControlPlaceholder && !isWebView1Initialized)
            {
                
                if (placeholder == this.webControlPlaceholder)
                {
                    isWebView1Initialized = true;
                }

                // Removing each handler before adding it keeps a single subscription even if the
                // same view reaches here again.
                webView.CoreWebView2.NavigationStarting -= WebView_Navigating;
                webView.CoreWebView2.NavigationStarting += WebView_Navigating;
                webView.CoreWebView2.NewWindowRequested -= WebView_NewWindow;
                webView.CoreWebView2.NewWindowRequested += WebView_NewWindow;
                if (webObj == null)
                {
                    webObj = new WebObject();
                    webObj.CloseView += WebObj_CloseView;
                    webObj.RefreshView += WebObj_RefreshView;
                }

                // Page script can reach the object as the host object named "bridge", which is how
                // the page raises CloseView and RefreshView.
                webView.CoreWebView2.AddHostObjectToScript("bridge", webObj);
            }
        }

        /// <summary>
        /// Shows raw HTML in the placeholder's view. This does nothing while the view's core is not
        /// yet created.
        /// </summary>
        private void LoadDocumentText(string documentText)
        {
            var wv2 = CurrentWebView.HostedWebControl as Microsoft.Web.WebView2.WinForms.WebView2;
            if (wv2.CoreWebView2 != null)
            {
                if (wv2.CoreWebView2.Source == null || wv2.CoreWebView2.Source == "about:blank")
                {
                    wv2.NavigateToString(documentText);
                }
                else
                {
                    // When a page is already showing, the view first navigates to about:blank and
                    // then loads the string.
                    wv2.CoreWebView2.Navigate("about:blank");
                    wv2.CoreWebView2.NavigateToString(documentText);
                }
            }
        }

        /// <summary>
        /// Page script asked to close the web page; the view is toggled off with both flags false.
        /// </summary>
        private void WebObj_CloseView(object sender, System.EventArgs e)
        {
            ToggleWebViewLite(false, false);
        }

        /// <summary>
        /// Page script asked for a refresh, which goes through LoadWebView and so is skipped while
        /// the loader is busy.
        /// </summary>
        private void WebObj_RefreshView(object sender, System.EventArgs e)
        {
            LoadWebView();
        }

        /// <summary>
        /// Handles requests to open a new window. Data URIs keep the default behaviour; every other
        /// request is marked handled, so no new window opens.
        /// </summary>
        private void WebView_NewWindow(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NewWindowRequestedEventArgs e)
        {
            // Returning before setting Handled lets the view open data URIs in its usual way.
            if (e.Uri.StartsWith("data"))
            {
                return;
            }

            // Marking the request handled suppresses the new window; the only follow-up is the
            // external open below for the one matching host.
            e.Handled = true;
            System.Uri uri;
            if (System.Uri.TryCreate(e.Uri, System.UriKind.RelativeOrAbsolute, out uri))
            {
                // Prevent external Uris from being loaded inside the app.
                if (uri.Host == "community.example" && (uri.Scheme.StartsWith("http") || uri.Scheme.StartsWith("https")))
                {
                    SeldaZa.IOShell.Browse.OpenUrl(e.Uri, SeldaZa.IOShell.Browse.HandleError.Warn);
                }
            }
            else
            {
                // Strings that cannot be parsed as a URI are only logged.
                System.Console.WriteLine("Can't load uri: " + e.Uri);
            }
        }

        /// <summary>
        /// Keeps the view on about:blank and data pages and sends any http or https navigation to
        /// the external browser. Addresses with other schemes load in the view.
        /// </summary>
        private void WebView_Navigating(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs e)
        {
            if (!e.Uri.StartsWith("about:blank") &&
                !e.Uri.StartsWith("data")
            )
            {
                if (e.Uri.StartsWith("http://") ||
                    e.Uri.StartsWith("https://")
                    )
                {
                    // Cancelling stops the view from leaving its current page, and the address is
                    // then opened outside the app with a warning on error.
                    e.Cancel = true;
                    SeldaZa.IOShell.Browse.OpenUrl(e.Uri, SeldaZa.IOShell.Browse.HandleError.Warn);
                }
            }
        }
    }
}
