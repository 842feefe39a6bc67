/*
 * Builds one tab button for each concrete SettingsPageView subclass in the assembly that carries a
 * SettingsPageAttribute, then creates each page view lazily and docks it into viewContainer when
 * its tab is first selected. A tab change flows from the tab controller's SelectedTabIndexChanged
 * event through SetViewSection, which maps the tab's tag name to _selectedPage, into UpdateView,
 * which loads, shows and activates that page and hides the rest. Dirty state is gathered from
 * every created view by ToggleSaveButton and written by SaveAll, called from the Save button and
 * from the close prompt. Values exchanged with the caller pass through the SettingsDialog given to
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SeldaZa.Drawing;

namespace Sims4TrayImporter.Dialogs
{
    internal partial class SettingsForm : Form
    {
        /// <summary>
        /// Order matters: InitializeComponent must create tabStrip before the controller wraps it,
        /// and the selection handler is attached only after LoadPages has inserted the tab buttons.
        /// </summary>
        public SettingsForm( SettingsDialog dialog )
        {
            // A null dialog throws ArgumentNullException before any control is created.
            _dlg = dialog ?? throw new ArgumentNullException( nameof( dialog ) );

            InitializeComponent();
            // Each built-in page id starts mapped to null. GetPageView fills an entry when it
            // creates the view, and ToggleSaveButton and SaveAll skip null entries.
            _pageViews = new Dictionary<SettingsPageId, SettingsPageView>
            {
                [ SettingsPageId.General ] = null,
                [ SettingsPageId.Game ] = null,
                [ SettingsPageId.Folders ] = null,
                [ SettingsPageId.Update ] = null,
                [ SettingsPageId.About ] = null,
            };

            tabStripController = new TabStripController( tabStrip );

            LoadPages();

            tabStripController.SelectedTabIndexChanged += TabStripController_SelectedTabIndexChanged;

            // Only the field is set here. Going through the AllowRestart setter would also write
            // the value back to the dialog.
            _allowRestart = _dlg.AllowRestart;
        }

        #region Controller
        private SettingsDialog _dlg;
        private TabStripController tabStripController;

        private Dictionary<SettingsPageId, SettingsPageView> _pageViews;
        private bool _isRestartRequired;
        /// <summary>
        /// Set in OnLoad and read in OnShown, so RunPlaceholder waits until the form is on screen.
        /// </summary>
        private bool _shouldRunPlaceholder;
        /// <summary>
        /// Keyed by PageId and filled by LoadPages. A duplicate PageId makes ToDictionary throw
        /// inside LoadPages' empty catch, so no tab buttons get inserted.
        /// </summary>
        private Dictionary<SettingsPageId, Tuple<SettingsPageAttribute, Type>> _pageTypes;

        /// <summary>
        /// Runs at the end of OnLoad. A later ToggleSaveButton that finds dirty pages replaces this
        /// title with a "*"-prefixed one.
        /// </summary>
        private void UpdateLocale()
        {
            Text = StringsLocale.Settings;

            btnStripSave.Text = StringsLocale.Dlg_BtnSave;
        }

        #endregion // Controller


        #region Property

        private bool _allowRestart = true;
        private SettingsPageId _selectedPage = SettingsPageId.General;

        [ DefaultValue( true ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool AllowRestart
        {
            get => _allowRestart;
            // A chained assignment keeps the form field and the dialog's value equal on every set.
            set => _dlg.AllowRestart = _allowRestart = value;
        }

        [ DefaultValue( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool IsRestartRequired
        {
            get => _isRestartRequired;
            // Mirrors the value into the dialog in the same way as AllowRestart.
            set => _dlg.IsRestartRequired = _isRestartRequired = value;
        }

        [ DefaultValue( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool IsDirty
        {
            // Only ToggleSaveButton assigns this. OnFormClosing reads it to decide whether to
            // prompt.
            get;
            private set;
        } = false;

        [ DefaultValue( SettingsPageId.General ) ]
        public SettingsPageId SelectedPage
        {
            // Read-only; it changes only through SetViewSection when the selected tab changes.
            get => _selectedPage;
        }

        #endregion Property


        #region Override

        /// <summary>
        /// Picks the starting tab from the dialog. Turning a checked item into a selection is left
        /// to the tab controller. When no matching tab exists, UpdateView is called directly so the
        /// container and tab commands still follow _selectedPage.
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            var initialPage = _dlg.InitialPage;
            var isInitialPageLocked = _dlg.IsInitialPageLocked;

            // None or an undefined value falls back to the first visible tab. Available, not
            // Visible: the form is not shown yet, so Visible is false for every item (Mono).
            if ( initialPage == SettingsPageId.None || !Enum.IsDefined( typeof( SettingsPageId ), initialPage ) )
            {
                var firstTabItem = tabStripController.TabItems
                    .FirstOrDefault( k => k.Available && ( k != null && tabStripController.ItemHasTag( k, "TAB" ) ) );

                if ( firstTabItem != null )
                {
                    firstTabItem.Checked = true;
                }
                else
                {
                    UpdateView();
                };
            }
            else
            {
                // Enum name to match against each tab's tag. LoadPages builds tags from the
                // attribute's Name, which defaults to PageId.ToString(), so "Folders" is looked up
                // for SettingsPageId.Folders.
                var tagName = initialPage.ToString();
                var tabItem = tabStripController.TabItems
                    .FirstOrDefault( k => k.Available && ( k != null && tabStripController.ItemHasTag( k, "TAB" ) ) &&

                    ( tabStripController.GetTagName( k.Tag as string ) == tagName ) );

                if ( tabItem != null )
                {
                    tabItem.Checked = true;
                    // This reads _selectedPage after the item was checked, so it depends on the
                    // selection change having already updated it.
                    _shouldRunPlaceholder = GetPageView( _selectedPage )?.IsPlaceholder == true;

                    // A locked start page hides every other item in TabItems, which leaves the
                    // user only the requested page.
                    if ( isInitialPageLocked )
                    {
                        for ( var i = 0; i < tabStripController.TabItems.Count; i++ )
                        {
                            if ( tabStripController.TabItems[ i ] != tabItem )
                            {
                                tabStripController.TabItems[ i ].Visible = false;
                            }
                        }
                    }
                }
                else
                {
                    UpdateView();
                }
            }

            UpdateLocale();
        }

        /// <summary>
        /// The placeholder check is repeated here because the view may have stopped being a
        /// placeholder between OnLoad and showing.
        /// </summary>
        protected override void OnShown( EventArgs e )
        {
            base.OnShown( e );

            if ( _shouldRunPlaceholder )
            {
                var pageView = GetPageView( _selectedPage );
                if ( pageView?.IsPlaceholder == true )
                {
                    pageView.RunPlaceholder( false );
                }
            }
        }

        /// <summary>
        /// Prompts only when the user or Application.Exit closes a dirty form and nothing has
        /// already cancelled the close. Yes saves and closes, No closes without saving, and Cancel
        /// keeps the form open.
        /// </summary>
        protected override void OnFormClosing( FormClosingEventArgs e )
        {
            if ( !e.Cancel )
            {
                if ( e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.ApplicationExitCall )
                {
                    if ( IsDirty )
                    {
                        var prompt = MessageBox.Show( this, StringsLocale.Settings_LeaveWarn,
                            Text, MessageBoxButtons.YesNoCancel );

                        if ( prompt == DialogResult.Yes )
                        {
                            SaveAll();
                        }
                        else if ( prompt == DialogResult.Cancel )
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }

            base.OnFormClosing( e );
        }

        protected override void OnFormClosed( FormClosedEventArgs e )
        {
            base.OnFormClosed( e );

            // Recorded after base processing so the dialog sees the final reason.
            _dlg.CloseReason = e.CloseReason;
        }

        /// <summary>
        /// Escape with no modifier keys goes through Close, so a dirty form still gets the save
        /// prompt from OnFormClosing.
        /// </summary>
        protected override bool ProcessDialogKey( Keys keyData )
        {
            if ( ModifierKeys == Keys.None && keyData == Keys.Escape )
            {
                Close();
                return true;
            }

            return base.ProcessDialogKey( keyData );
        }

        #endregion Override


        #region TabStrip

        /// <summary>
        /// Gives the tab controller the selected page view as its TabView. None, or a page whose
        /// view has not been created, leaves TabView null.
        /// </summary>
        private void SetTabStripCommands()
        {
            ITabStripControllerView view = null;

            switch ( _selectedPage )
            {
                case SettingsPageId.General:
                case SettingsPageId.Folders:
                case SettingsPageId.Game:
                case SettingsPageId.Update:
                case SettingsPageId.About:
                    if ( _pageViews.TryGetValue( _selectedPage, out SettingsPageView pageView ) )
                    {
                        view = pageView;
                    }
                    break;
            }

            tabStripController.TabView = view;
        }

        /// <summary>
        /// With no selected tab the section name "None" is passed, which leads to the enum parse in
        /// SetViewSection.
        /// </summary>
        private void TabStripController_SelectedTabIndexChanged( object sender, EventArgs e )
        {
            var selectedItem = ( sender as TabStripController ).SelectedTabItem;

            if ( selectedItem != null )
            {
                var tagName = tabStripController.GetTagName( selectedItem.Tag as string );

                SetViewSection( tagName );
            }
            else
            {
                SetViewSection( "None" );
            }
        }

        /// <summary>
        /// Built-in names map directly. Any other name is parsed as an enum name, where Custom
        /// becomes None and a failed parse leaves the enum's default value. UpdateView runs only
        /// when the page actually changes, so reselecting the current tab does nothing.
        /// </summary>
        private void SetViewSection( string sectionName )
        {
            var curPage = _selectedPage;

            switch ( sectionName )
            {
                case "General":
                    _selectedPage = SettingsPageId.General;
                    break;
                case "Game":
                    _selectedPage = SettingsPageId.Game;
                    break;
                case "Folders":
                    _selectedPage = SettingsPageId.Folders;
                    break;
                case "Update":
                    _selectedPage = SettingsPageId.Update;
                    break;
                case "About":
                    _selectedPage = SettingsPageId.About;
                    break;
                default:
                    {
                        _ = Enum.TryParse( sectionName, out _selectedPage );
                        if ( _selectedPage == SettingsPageId.Custom )
                        {
                            _selectedPage = SettingsPageId.None;
                        }
                    }
                    break;
            }

            if ( curPage != _selectedPage )
            {
                UpdateView();
            }
        }

        #endregion TabStrip


        #region Pages

        /// <summary>
        /// Removes existing tab buttons and the left separator that follows each one, then inserts
        /// fresh buttons from the attribute scan. Pages with a negative Index get no tab.
        /// </summary>
        private void LoadPages()
        {
            tabStripController.BeginUpdate();

            var tabItems = tabStrip.Items.OfType<ToolStripItem>()
                .Where( k => tabStripController.ItemHasTag( k, "TAB" ) )
                .ToArray();

            for ( var i = 0; i < tabItems.Length; i++ )
            {
                var index = tabStrip.Items.IndexOf( tabItems[ i ] );
                tabStrip.Items.RemoveAt( index );
                // After RemoveAt, index points at the item that followed the removed tab.
                if ( tabStrip.Items[ index ] is ToolStripSeparator && tabStripController.ItemHasTag( tabStrip.Items[ index ], "LEFT" ) )
                {
                    tabStrip.Items.RemoveAt( index );
                }
            }

            var pageTypes = typeof( SettingsPageView ).Assembly.GetTypes()
                .Where( t => t.IsSubclassOf( typeof( SettingsPageView ) ) && !t.IsAbstract )
                .Where( t => Attribute.IsDefined( t, typeof( SettingsPageAttribute ), false ) );

            try
            {
                var attrPages = pageTypes.Select( k => new Tuple<SettingsPageAttribute, Type>
                    ( SettingsPageAttribute.ReadAttribute( k ), k ) )
                    .Where( k => k.Item1.Index >= 0 )
                    .OrderBy( k => k.Item1.Index )
                    .ToArray();

                _pageTypes = attrPages.ToDictionary( k => k.Item1.PageId, v => v );

                // Inserting at position 0 in reverse Index order leaves the tabs in ascending
                // order. For pages A, B and C the strip goes C, then B|C, then A|B|C, with a
                // separator between each pair.
                for ( var i = attrPages.Length - 1; i >= 0; i-- )
                {
                    var attr = attrPages[ i ].Item1;
                    if ( i < attrPages.Length - 1 )
                    {
                        // The separator sits right after button i and takes that page's
                        // visibility.
                        tabStrip.Items.Insert( 0, new ToolStripSeparator()
                        {
                            Name = "tabStripSeparator" + i,
                            Margin = new Padding(-1, 0, 0, 0 ),
                            Overflow = ToolStripItemOverflow.Never,
                            Padding = new Padding( 0, 1, 0, 1 ),
                            Tag = "LEFT",
                            Visible = attr.IsVisible
                        } );
                    }

                    // The tag layout "LEFT|TAB|Name:<name>" is what ItemHasTag and GetTagName are
                    // used on elsewhere in this form.
                    tabStrip.Items.Insert( 0, new ToolStripButton( attr.DisplayName )
                    {
                        Name = "tabStrip" + attr.Name,
                        AutoToolTip = false,
                        DisplayStyle = ToolStripItemDisplayStyle.Text,
                        Margin = Padding.Empty,
                        Overflow = ToolStripItemOverflow.Never,
                        Padding = new Padding( 4, 3, 4, 6 ),
                        Visible = attr.IsVisible,
                        Tag = "LEFT|TAB|Name:" + attr.Name,
                    } );
                }
            }
            catch { }

            // Runs after the try, so the update is closed even when discovery throws.
            tabStripController.EndUpdate();
        }

        /// <summary>
        /// Returns the cached view or creates it on first use. A type with a constructor taking a
        /// SettingsForm receives this form. Otherwise the parameterless constructor is used and
        /// ParentView is set afterwards. A failure returns null and caches nothing.
        /// </summary>
        private SettingsPageView GetPageView( SettingsPageId pageId )
        {
            if ( pageId == SettingsPageId.None ) return null;

            if ( !_pageViews.TryGetValue( pageId, out SettingsPageView pageView ) || pageView == null )
            {
                var pageTypes = typeof( SettingsPageView ).Assembly.GetTypes()
                    .Where( t => t.IsSubclassOf( typeof( SettingsPageView ) ) && !t.IsAbstract )
                    .Where( t => Attribute.IsDefined( t, typeof( SettingsPageAttribute ), false ) );

                try
                {
                    // Takes the first type whose attribute has this PageId.
                    var pageType = pageTypes.FirstOrDefault( t => pageId == SettingsPageAttribute.ReadAttribute( t )?.PageId );

                    if ( pageType != null )
                    {
                        if ( pageType.GetConstructor( new Type[] { typeof( SettingsForm ) } ) == null )
                        {
                            pageView = (SettingsPageView)Activator.CreateInstance( pageType );
                            pageView.ParentView = this;
                        }
                        else
                        {
                            pageView = (SettingsPageView)Activator.CreateInstance( pageType, new object[] { this } );
                        }
                        // Also adds ids that were not pre-seeded in the constructor.
                        _pageViews[ pageId ] = pageView;
                    }
                }
                catch { }
            }

            return pageView;
        }

        /// <summary>
        /// Shows the selected page and hides every other ITabStripControllerView in the container.
        /// When no view can be obtained, all of them are hidden.
        /// </summary>
        private void UpdateView()
        {
            var pageView = GetPageView( _selectedPage );

            if ( pageView != null )
            {
                if ( pageView.ParentView == null )
                {
                    pageView.ParentView = this;
                }

                // A view with neither flag set is on its first visit: it is loaded, docked and
                // marked Loaded. Any later visit only makes it visible again, so LoadData runs
                // once per view.
                const SettingsPageViewState flags = SettingsPageViewState.Loading | SettingsPageViewState.Loaded;
                if ( ( pageView.States & flags ) == 0 )
                {
                    pageView.States |= SettingsPageViewState.Loading;

                    pageView.LoadData( false );

                    if ( pageView.Parent == null )
                    {
                        pageView.Dock = DockStyle.Fill;
                        pageView.Parent = viewContainer;
                    }

                    pageView.Visible = true;

                    pageView.States &= ~SettingsPageViewState.Loading;
                    pageView.States |= SettingsPageViewState.Loaded;
                }
                else
                {
                    pageView.Visible = true;
                }

                // Re-evaluates dirty state each time a page is shown.
                ToggleSaveButton();
                pageView.OnActivate();
            }

            foreach ( var ctrl in viewContainer.Controls.OfType<ITabStripControllerView>() )
            {
                if ( ctrl != pageView ) ctrl.Visible = false;
            }

            SetTabStripCommands();
        }

        #endregion Pages


        #region Save

        /// <summary>
        /// All three animations share the flashed gate. Once any of them runs, the others are
        /// ignored until SaveAll clears it. animProgress carries over from the previous animation.
        /// </summary>
        public void ShowSaving()
        {
            if ( flashed ) return;
            flashed = true;
            animRuns = 0;

            animColors = new Color[]
            {
                tabStrip.BackColor,
                tabStrip.ForeColor,
            };

            // The previous timer is stopped so only the new one drives the animation.
            animTimer?.Stop();
            animTimer = new System.Windows.Forms.Timer()
            {
                Interval = 100,
            };
            animTimer.Tick += Timer_Tick;

            lbStripState.Text = StringsLocale.Settings_Saving;
            animTimer.Start();
            lbStripState.ForeColor = ColorMixer.Mix( animColors[ 0 ], animColors[ 1 ], animProgress );
            lbStripState.Visible = true;
        }

        public void ShowSaved()
        {
            if ( flashed ) return;
            flashed = true;
            animRuns = 0;

            animColors = new Color[]
            {
                tabStrip.BackColor,
                tabStrip.ForeColor,
            };

            animTimer?.Stop();
            animTimer = new System.Windows.Forms.Timer()
            {
                Interval = 100,
            };
            animTimer.Tick += Timer_Tick;

            lbStripState.Text = StringsLocale.Settings_Saved;
            animTimer.Start();
            lbStripState.ForeColor = ColorMixer.Mix( animColors[ 0 ], animColors[ 1 ], animProgress );
            lbStripState.Visible = true;
        }

        /// <summary>
        /// The third color, WhiteSmoke, is the target for the button background. Foreground blends
        /// from the strip background toward the strip foreground.
        /// </summary>
        public void BlendButton()
        {
            if ( flashed ) return;
            flashed = true;
            animRuns = 0;

            animColors = new Color[]
            {
                tabStrip.BackColor,
                tabStrip.ForeColor,
                Color.WhiteSmoke
            };

            animTimer?.Stop();
            animTimer = new System.Windows.Forms.Timer()
            {
                Interval = 100,
            };
            animTimer.Tick += Timer_Tick2;

            animTimer.Start();
            btnStripSave.BackColor = ColorMixer.Mix( animColors[ 0 ], animColors[ 2 ], animProgress );
            btnStripSave.ForeColor = ColorMixer.Mix( animColors[ 0 ], animColors[ 1 ], animProgress );
        }

        /// <summary>
        /// Cycles from 0.2 up in 0.1 steps. After exceeding 1 it wraps back to 0.2 and counts one
        /// run, and the tick handlers stop the timer after two runs.
        /// </summary>
        float animProgress = MIN_progress;
        int animRuns = 0;
        private const float MAX_progress = 1f;
        private const float MIN_progress = 0.2f;
        private const float STEP_progress = 0.1f;
        private System.Windows.Forms.Timer animTimer;
        private Color[] animColors;

        private bool flashed = false;

        /// <summary>
        /// Pulses the state label's text color between the strip's background and foreground
        /// colors, every 100 ms.
        /// </summary>
        private void Timer_Tick( object sender, EventArgs e )
        {
            try
            {
                animProgress += STEP_progress;
                if ( animProgress > MAX_progress )
                {
                    animProgress = MIN_progress;
                    animRuns++;
                }
                if ( animRuns < 2 )
                {
                    var color = ColorMixer.Mix( animColors[ 0 ], animColors[ 1 ], animProgress );
                    lbStripState.ForeColor = color;
                }
                else
                {
                    ( sender as System.Windows.Forms.Timer ).Stop();
                }
            }
            catch { }
        }
        /// <summary>
        /// Same cycle as Timer_Tick, applied to the Save button. The background is only blended
        /// when a third color was supplied.
        /// </summary>
        private void Timer_Tick2( object sender, EventArgs e )
        {
            try
            {
                animProgress += STEP_progress;
                if ( animProgress > MAX_progress )
                {
                    animProgress = MIN_progress;
                    animRuns++;
                }
                if ( animRuns < 2 )
                {
                    if ( animColors.Length > 2 )
                    {
                        btnStripSave.BackColor = ColorMixer.Mix( animColors[ 0 ], animColors[ 2 ], animProgress );
                    }
                    btnStripSave.ForeColor = ColorMixer.Mix( animColors[ 0 ], animColors[ 1 ], animProgress );
                }
                else
                {
                    ( sender as System.Windows.Forms.Timer ).Stop();
                }
            }
            catch { }
        }

        [ DefaultValue( false ) ]
        public bool AutoSaveEnabled { get; set; }

        /// <summary>
        /// Every created view counts, whether it is shown or hidden. The result sets IsDirty and
        /// the Save button, and a dirty form gets a "*" title and the button animation.
        /// </summary>
        public bool ToggleSaveButton()
        {
            bool dirty = false;
            foreach ( var kv in _pageViews )
            {
                var pageView = kv.Value;
                // Every created view counts, whether it is shown or hidden.
                if ( pageView != null && pageView.IsDirty )
                {
                    dirty = true;
                    break;
                }
            }
            btnStripSave.Enabled = IsDirty = dirty;

            if ( dirty )
            {
                Text = "*" + StringsLocale.Settings;
                BlendButton();
            }

            return dirty;
        }

        private void BtnStripSave_Click( object sender, EventArgs e )
        {
            SaveAll();
        }

        /// <summary>
        /// Saves each dirty created view with SaveData(true), then clears flashed so the next
        /// animation can run.
        /// </summary>
        private void SaveAll()
        {
            // Save all dirty page views
            foreach ( var kv in _pageViews )
            {
                var pageView = kv.Value;
                // This uses the same rule as ToggleSaveButton, so every dirty page is saved.
                if ( pageView != null && pageView.IsDirty )
                {
                    pageView.SaveData( true );
                }
            }

            flashed = false;
        }

        #endregion Save


        #region Footer

        /// <summary>
        /// Items[0] is the single status label. A state of 0 gives an orange bar and any other
        /// value gives a blue one.
        /// </summary>
        public void SetStatusMessage( bool show, string message = null, int state = 0 )
        {
            statusStrip.Visible = show;
            statusStrip.Items[ 0 ].Text = message;
            statusStrip.BackColor = state == 0 ? Color.Orange : Color.DodgerBlue;
        }

        #endregion Footer
    }
}
