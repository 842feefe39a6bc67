/*
 * A panel that creates a WebView2 browser on demand. The first time it becomes visible at runtime,
 * it creates the control and a CoreWebView2 environment on the controller's storage path, then
 * sorts the outcome into an InitResult. On success it pushes the flag-backed browser options into
 * CoreWebView2 and raises InitializationCompleted. On failure it shows a link label and raises
 * InitializationFailed. One browser can be moved between placeholders or reused through
 * RecycleOrInitializeView, so several placeholders may refer to the same view.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Sims4TrayImporter.Themes;

namespace Sims4TrayImporter.Controls
{
    internal sealed class WebControlPlaceholder : Panel
    {
        /// <summary>
        /// Set by CreateWebControlInternal, or on the receiving placeholder by MoveHostedViewTo.
        /// The sender keeps its reference after a move, so this can point at a control now parented
        /// elsewhere.
        /// </summary>
        private Control _hostedWebControl;

        [Browsable(false)]
        public Control HostedWebControl => _hostedWebControl;



        /// <summary>
        /// This becomes true after the first attempt whether it succeeded or not, so a failed
        /// initialization is not retried on later visibility changes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInitialized { get; private set; } = false;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInitializing { get; private set; } = false;

        /// <summary>
        /// This holds the last result, including Success after a successful start.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InitResult InitializationError { get; private set; }

        public event EventHandler InitializationCompleted;

        public event EventHandler InitializationFailed;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PropertyBags Properties
        {
            get => _properties;
            set => _properties = value;
        }
        /// <summary>
        /// Every Browser* property reads and writes bits of this one value, and assigning
        /// Properties replaces them all at once. Changes reach the browser only when
        /// UpdateProperties runs.
        /// </summary>
        private PropertyBags _properties = 0;

        [DefaultValue(false)]
        public bool BrowserAllowNavigation
        {
            get => HasPropertiesFlags(PropertyBags.AllowNavigation);
            set => SetPropertiesFlags(PropertyBags.AllowNavigation, value);
        }

        [DefaultValue(false)]
        public bool BrowserAllowDrop
        {
            get => HasPropertiesFlags(PropertyBags.AllowDrop);
            set => SetPropertiesFlags(PropertyBags.AllowDrop, value);
        }

        [DefaultValue(false)]
        public bool BrowserContextMenuEnabled
        {
            get => HasPropertiesFlags(PropertyBags.ContextMenuEnabled);
            set => SetPropertiesFlags(PropertyBags.ContextMenuEnabled, value);
        }

        [DefaultValue(false)]
        public bool BrowserSuppressScriptErrors
        {
            get => HasPropertiesFlags(PropertyBags.SuppressScriptErrors);
            set => SetPropertiesFlags(PropertyBags.SuppressScriptErrors, value);
        }

        [DefaultValue(false)]
        public bool BrowserHideScrollBars
        {
            get => HasPropertiesFlags(PropertyBags.HideScrollBars);
            set => SetPropertiesFlags(PropertyBags.HideScrollBars, value);
        }

        [DefaultValue(false)]
        public bool BrowserNavigationCommandsEnabled
        {
            get => HasPropertiesFlags(PropertyBags.NavigationCommandsEnabled);
            set => SetPropertiesFlags(PropertyBags.NavigationCommandsEnabled, value);
        }

        [DefaultValue(false)]
        public bool BrowserZoomCommandsEnabled
        {
            get => HasPropertiesFlags(PropertyBags.ZoomCommandsEnabled);
            set => SetPropertiesFlags(PropertyBags.ZoomCommandsEnabled, value);
        }

        [DefaultValue(false)]
        public bool BrowserStatusBarEnabled
        {
            get => HasPropertiesFlags(PropertyBags.StatusBarEnabled);
            set => SetPropertiesFlags(PropertyBags.StatusBarEnabled, value);
        }

        [DefaultValue(false)]
        public bool BrowserDevToolsEnabled
        {
            get => HasPropertiesFlags(PropertyBags.DevToolsEnabled);
            set => SetPropertiesFlags(PropertyBags.DevToolsEnabled, value);
        }




        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool HasPropertiesFlags(PropertyBags value)
        {
            // True only when every bit of value is set, which makes None always true. For example,
            // with _properties = AllowDrop|DevToolsEnabled = 2|256 = 258, asking for AllowDrop
            // gives 258 & 2 = 2, so the result is true.
            return (_properties & value) == value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void SetPropertiesFlags(PropertyBags value, bool enabled = true)
        {
            // Only the given bits change. For example, clearing AllowDrop from 258 gives 258 & ~2
            // = 256.
            if (enabled)
                _properties |= value;
            else
                _properties &= ~value;
        }



        /// <summary>
        /// While the await yields to the message loop, the IsInitializing guard stops another
        /// visibility change from starting a second attempt. ConfigureAwait(true) resumes on the UI
        /// thread, which the following control and event code needs. On the first run,
        /// base.OnVisibleChanged is called only after initialization finishes.
        /// </summary>
        protected override async void OnVisibleChanged(EventArgs e)
        {
            if (DesignMode)
                return;

            if (Visible && !IsInitializing && !IsInitialized)
            {
                IsInitializing = true;

                var task = EnsureWebControlAsync();
                var r = await task.ConfigureAwait(true);
                IsInitialized = true;
                IsInitializing = false;

                if (r == InitResult.Success && !task.IsFaulted)
                {
                    InitializationError = r;
                    OnInitializationComplete(EventArgs.Empty);
                }
                else
                {
                    // A Success result with a faulted task is stored as Error, so a failure is
                    // never recorded as Success.
                    InitializationError = r == InitResult.Success ? InitResult.Error : r;
                    OnInitializationFailed(EventArgs.Empty);
                }
            }

            base.OnVisibleChanged(e);
        }

        private void OnInitializationComplete(EventArgs e)
        {
            if (DesignMode)
                return;

            UpdateProperties();

            InitializationCompleted?.Invoke(this, e);
        }

        private void OnInitializationFailed(EventArgs e)
        {
            if (DesignMode)
                return;

            // Error, ErrorNoRuntime and ErrorFileNotFound are all at least Error, so each of them
            // shows the label.
            ShowNotInstalled(InitializationError >= InitResult.Error);

            InitializationFailed?.Invoke(this, e);
        }



        /// <summary>
        /// Runs the environment and browser setup and maps its outcome to an InitResult. It returns
        /// ErrorNoRuntime off Windows. A missing runtime or a missing file gets its own code, while
        /// any other exception, an empty browser version string or a missing browser falls through
        /// to Error.
        /// </summary>
        private async Task<InitResult> EnsureWebControlAsync()
        {
            // The WebView2 runtime exists only on Windows (elsewhere its control cannot even paint).
            if (!SeldaZa.SeldaZaEnvironment.OSVersion.IsRunningOnWindows)
                return InitResult.ErrorNoRuntime;
            try
            {
                var controller = new WebViewController();
                controller.TryCleanStorageFolder();

                // The timestamp setting is recorded before creation, and a failure to store it
                // does not stop initialization.
                try { Sims4TrayImporter.Properties.Settings.Default.wv_timestamp = DateTime.UtcNow; }
                catch { }

                // CreateWebControl can decline, in safe mode or when a browser already exists. The
                // current _hostedWebControl is then used, and if it is null the type test fails
                // and Error is returned.
                CreateWebControl();
                var c = _hostedWebControl;
                if (c is WebView2 browser)
                {
                    try
                    {
                        var storagePath = controller.GetStoragePath();
                        // Passing null keeps the default runtime lookup, and the controller's
                        // storage path becomes the user data folder.
                        var environmentTask = CoreWebView2Environment.CreateAsync(null, storagePath);
                        var environment = await environmentTask.ConfigureAwait(true);
                        if (!environmentTask.IsFaulted && environment.BrowserVersionString != "")
                        {
                            var coreWebViewTask = browser.EnsureCoreWebView2Async(environment);
                            await coreWebViewTask.ConfigureAwait(true);
                            if (coreWebViewTask.IsFaulted)
                            {
                                if (coreWebViewTask.Exception != null)
                                {
                                    if (coreWebViewTask.Exception.InnerException is WebView2RuntimeNotFoundException)
                                        return InitResult.ErrorNoRuntime;
                                    else if (coreWebViewTask.Exception.InnerException is FileNotFoundException)
                                        return InitResult.ErrorFileNotFound;
                                }
                            }
                            else
                            {
                                return InitResult.Success;
                            }
                        }
                    }
                    catch (WebView2RuntimeNotFoundException)
                    {
                        // Exceptions thrown from the awaits land in these handlers. Any other
                        // exception type reaches the outer catch and ends as Error.
                        return InitResult.ErrorNoRuntime;
                    }
                    catch (FileNotFoundException)
                    {
                        return InitResult.ErrorFileNotFound;
                    }
                }
            }
            catch
            {
            }

            return InitResult.Error;
        }

        /// <summary>
        /// Returns true only when this call created the browser. It returns false in safe mode, off
        /// Windows, or when a browser is already held.
        /// </summary>
        public bool CreateWebControl()
        {
            if (AppSettings.Default.SafeMode || !SeldaZa.SeldaZaEnvironment.OSVersion.IsRunningOnWindows)
                return false;

            if (_hostedWebControl == null)
            {
                CreateWebControlInternal();
                return true;
            }
            else
                return false;
        }

        private bool CreateWebControlInternal()
        {
            if (DesignMode)
                return false;

            SuspendLayout();

            var browser = new WebView2();
            ((System.ComponentModel.ISupportInitialize)(browser)).BeginInit();
            browser.CreationProperties = null;
            browser.DefaultBackgroundColor = Color.White;
            browser.Dock = DockStyle.Fill;
            browser.Name = "webView";
            browser.ZoomFactor = 1.0;
            // The browser is configured between BeginInit and EndInit and added to Controls before
            // it is recorded as the hosted control.
            Controls.Add(browser);
            ((System.ComponentModel.ISupportInitialize)(browser)).EndInit();

            _hostedWebControl = browser;
            PerformLayout();
            ResumeLayout(false);

            return true;
        }

        public void UpdateProperties()
        {
            if (DesignMode)
                return;

            // This needs a hosted WebView2. The settings are applied only once its CoreWebView2
            // exists, so calling it earlier changes nothing.
            var c = _hostedWebControl as WebView2;

            if (c.CoreWebView2 != null)
            {
                AllowDrop = BrowserAllowDrop;
                ((Control)c).AllowDrop = BrowserAllowDrop;
                
                // External drop is set through reflection on WebView2's non-public controller
                // field, and only for assembly version 1.0.1018.0 or later. If the field is not
                // found, the null-conditional chain yields null and this step is skipped.
                if (Assembly.GetAssembly(typeof(WebView2)).GetName().Version >= new Version(1, 0, 1018, 0))
                {
                    var coreWebView2Control = typeof(WebView2)
                        .GetField("_coreWebView2Controller", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)?
                        .GetValue(c) as CoreWebView2Controller;
                    if (coreWebView2Control != null)
                        coreWebView2Control.AllowExternalDrop = BrowserAllowDrop;
                }

                // SuppressScriptErrors turns off two settings at once. The navigation flag drives
                // accelerator keys and swipe, and the zoom flag drives pinch and the zoom control.
                c.CoreWebView2.Settings.AreDefaultContextMenusEnabled = BrowserContextMenuEnabled;
                c.CoreWebView2.Settings.IsBuiltInErrorPageEnabled = !BrowserSuppressScriptErrors;
                c.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = !BrowserSuppressScriptErrors;
                c.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = BrowserNavigationCommandsEnabled;
                c.CoreWebView2.Settings.IsSwipeNavigationEnabled = BrowserNavigationCommandsEnabled;
                c.CoreWebView2.Settings.IsPinchZoomEnabled = BrowserZoomCommandsEnabled;
                c.CoreWebView2.Settings.IsZoomControlEnabled = BrowserZoomCommandsEnabled;
                c.CoreWebView2.Settings.IsStatusBarEnabled = BrowserStatusBarEnabled;
                c.CoreWebView2.Settings.AreDevToolsEnabled = BrowserDevToolsEnabled;
            }
        }

        /// <summary>
        /// Does nothing when there is no browser or in safe mode. It also refuses when the target
        /// holds a different browser, or already has this one as a child under its name. Otherwise
        /// the browser is hidden during the reparenting, recorded in the target, given the target's
        /// own flags, and then shown according to visible.
        /// </summary>
        public void MoveHostedViewTo(WebControlPlaceholder placeholder, bool visible = false)
        {
            if (_hostedWebControl == null || AppSettings.Default.SafeMode)
                return;

            if ((placeholder._hostedWebControl != null && placeholder._hostedWebControl != _hostedWebControl) ||
                (placeholder.Controls.ContainsKey(_hostedWebControl.Name) && placeholder.Controls[_hostedWebControl.Name] == _hostedWebControl))
                return;

            _hostedWebControl.Visible = false;
            Controls.Remove(_hostedWebControl);
            placeholder.Controls.Add(_hostedWebControl);
            placeholder._hostedWebControl = _hostedWebControl;
            placeholder.UpdateProperties();
            _hostedWebControl.Visible = visible;
        }

        public void RecycleOrInitializeView(WebControlPlaceholder otherPlaceholder)
        {
            // Acts only when this placeholder has no WebView2 child. It takes the other
            // placeholder's view, first resetting its content with NavigateToString, and shows it
            // here. If neither has one, it falls back to CreateWebControl with that method's
            // conditions.
            var c = Controls.OfType<WebView2>().FirstOrDefault();
            if (c == null)
            {
                var otherView = otherPlaceholder.Controls.OfType<WebView2>().FirstOrDefault();
                if (otherView != null)
                {
                    otherView.CoreWebView2?.NavigateToString("");
                    otherPlaceholder.MoveHostedViewTo(this, true);
                }
                else
                    CreateWebControl();
            }
        }



        public WebControlPlaceholder()
        {
        }




        public void ShowNotInstalled(bool visible)
        {
            if (visible)
                ShowWebControlNotInstalledInternal();
            else
                RemoveWebControlNotInstalledInternal();
        }

        private LinkLabel lbNotInstalled = null;
        
        private void ShowWebControlNotInstalledInternal()
        {
            // The label is shown only when no browser is hosted or the hosted one is not parented
            // to another control. A placeholder whose browser moved away therefore shows nothing.
            if (_hostedWebControl == null || (_hostedWebControl != null && (_hostedWebControl.Parent == null || _hostedWebControl.Parent == this)))
            {
                // The label is searched among the children first and then in the cached field.
                // RemoveByKey only detaches it, so later calls re-parent the cached instance
                // instead of building a new one.
                var c = Controls["lbNotInstalled"] as LinkLabel ?? lbNotInstalled;
                if (c == null)
                {
                    if (lbNotInstalled == null)
                    {
                        // The localized text takes WV2, WIN and WU as format arguments. Each link
                        // range is then found with LastIndexOf on the formatted text, so a
                        // translation must contain WV2 and WU word for word, and their last
                        // occurrences receive the links.
                        var str = string.Format(StringsLocale.wv2_notinstalled, WV2, WIN, WU);
                        c = new LinkLabel
                        {
                            Name = "lbNotInstalled",
                            Text = str,
                            LinkBehavior = LinkBehavior.NeverUnderline,
                            LinkColor = ControlColors.CommandNormal,
                            ActiveLinkColor = ControlColors.CommandHot,
                            VisitedLinkColor = ControlColors.CommandVisited,
                            DisabledLinkColor = ControlColors.CommandDisabled,
                            Dock = DockStyle.Fill,
                            // Mono's LinkLabel draws centred text out of its bounds: top-left there.
                            TextAlign = SeldaZa.SeldaZaEnvironment.OSVersion.IsRunningOnWindows ? ContentAlignment.MiddleCenter : ContentAlignment.TopLeft
                        };
                        c.Links.Add(str.LastIndexOf(WV2), WV2.Length, "https://developer.microsoft.com/microsoft-edge/webview2/");
                        c.Links.Add(str.LastIndexOf(WU), WU.Length, "ms-settings:windowsupdate");

                        // Label_LinkClicked dispatches on these names. Indexes 0 and 1 follow the
                        // order of the two Add calls.
                        c.Links[0].Name = WV2;
                        c.Links[0].Description = "https://developer.microsoft.com/microsoft-edge/webview2/";

                        c.Links[1].Name = WU;
                        c.Links[1].Description = "Open Windows Update";

                        c.LinkClicked += Label_LinkClicked;
                        c.Parent = this;

                        lbNotInstalled = c;
                    }
                    else
                        c.Parent = this;
                }
                else if (c.Parent == null)
                    c.Parent = this;

                c.BringToFront();
            }
        }

        private void RemoveWebControlNotInstalledInternal()
        {
            Controls.RemoveByKey("lbNotInstalled");
        }

        private const string WV2 = "WebView2 Runtime";
        private const string WIN = "Windows";
        private const string WU = "Windows Update";
        /// <summary>
        /// The WV2 link starts its LinkData through Process.Start. The WU link does the same on
        /// Windows 10 and later, but on lower major versions it opens the Windows Update applet
        /// through control.exe. Any other link is ignored, and launch errors are swallowed.
        /// </summary>
        private void Label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string target;
            string arguments = null;
            if (e.Link.Name == WV2)
            {
                target = e.Link.LinkData as string;
            }
            else if (e.Link.Name == WU)
            {
                target = e.Link.LinkData as string;
                if (Environment.OSVersion.Version.Major < 10)
                {
                    target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "control.exe");
                    arguments = "/name Microsoft.WindowsUpdate";
                }
            }
            else
                return;

            try { Process.Start(target, arguments); }
            catch { }
        }

        /// <summary>
        /// Each option takes its own bit so options combine in one value. The highest bit is 1
        /// &lt;&lt; 8 = 256.
        /// </summary>
        [Flags]
        public enum PropertyBags
        {
            None = 0,
            AllowNavigation = 1 << 0,
            AllowDrop = 1 << 1,
            ContextMenuEnabled = 1 << 2,
            SuppressScriptErrors = 1 << 3,
            HideScrollBars = 1 << 4,
            NavigationCommandsEnabled = 1 << 5,
            ZoomCommandsEnabled = 1 << 6,
            StatusBarEnabled = 1 << 7,
            DevToolsEnabled = 1 << 8,
        }

        /// <summary>
        /// ErrorNoRuntime = 3 and ErrorFileNotFound = 4 come after Error = 2. This lets
        /// OnInitializationFailed treat every value from Error upward as a failure.
        /// </summary>
        public enum InitResult
        {
            None = 0,
            Success = 1,
            Error = 2,
            ErrorNoRuntime = Error + 1,
            ErrorFileNotFound = ErrorNoRuntime + 1,
        }
    }
}
