/*
 * Settings page for choosing the game edition, language, install folder, documents folder and save
 * folder. LoadData builds a GameSettingData model, which reads either detected defaults or stored
 * settings depending on the auto-detect flag, and copies it into the controls. From then on,
 * control events write into the model and the model's PropertyChanged writes back into the
 * controls; a nesting counter makes the control handlers ignore changes made by code. The nested
 * GameFinder looks for installs in registry entries, known program folders and whole fixed drives,
 * and tests each candidate by counting client package files. Failed checks are shown by
 * VisualErrors as coloured frames, plus an icon cell with an owner-drawn tooltip, and SaveData
 * writes the model back and can ask for a restart.
 */
using Microsoft.Win32;
using Sims4.GameSetup;
using Sims4.Localization;
using Sims4.UserData;
using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.Themes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml.Linq;
using SeldaZa.ComponentModel;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// The page's data lives in gameSettings, which stays null until LoadData runs, so the button
    /// and value handlers below depend on LoadData having been called before the user can interact.
    /// </summary>
    [SettingsPage(SettingsPageId.Game, 1)]
    internal class SettingsGameView : SettingsPageView
    {
        /// <summary>
        /// A new instance is created on every LoadData call, and the PropertyChanged handler is
        /// attached to that new instance.
        /// </summary>
        private GameSettingData gameSettings;
        /// <summary>
        /// Nesting depth of BeginNoEvents/EndNoEvents. While it is above zero,
        /// AutoDetect_ValueChanged and Editables_ValueChanged return at once, so control updates
        /// made by code are not written back into the model.
        /// </summary>
        private int STATE_noEventsCounter;
        /// <summary>
        /// Set once Save reports a changed stored value and never cleared in this class, so every
        /// later SaveData call also asks the parent for a restart.
        /// </summary>
        private bool STATE_valuesChanged;

        /// <summary>
        /// Created on first use by EnsureVisual and bound to layoutDialog, whose Paint event draws
        /// the error frames.
        /// </summary>
        private VisualErrors _visualErrors;
        /// <summary>
        /// Controls that EnabledEditableControls locks or unlocks with the auto-detect flag;
        /// GetErrorGravity also gives their errors High gravity, except the locale box, which gets
        /// Low.
        /// </summary>
        private List<Control> _editableControls;
        /// <summary>
        /// Controls that are validated but never unlocked for editing; GetErrorGravity gives their
        /// errors Low gravity.
        /// </summary>
        private List<Control> _checkableControls;
        /// <summary>
        /// Non-null exactly while a Find search is running; buttonFind_Click uses it to decide
        /// between starting a search and cancelling the running one.
        /// </summary>
        private CancellationTokenSource findGameSource;
        /// <summary>
        /// Last status shown for this page; null means the parent's status area is hidden. It is
        /// kept so OnActivate can show it again when the page is reselected.
        /// </summary>
        private StatusStateMessage _statusMessage;

        public SettingsGameView()
        {
            // Must run first, because the control lists and fonts set below refer to controls that
            // InitializeComponent creates.
            this.InitializeComponent();

            _editableControls = new List<Control>(4) { this.choicesLocale, this.textInstallDir, this.textUserPersonalDir };
            _checkableControls = new List<Control>() { this.textUserDataDir };


            // The edition radios are hidden in the designer and are shown here.
            this.panelGameEditions.Visible = true;
            // The radio for the edition suited to the running OS is bolded: Base on a 64-bit OS,
            // Legacy otherwise. The Legacy font is built from the Base radio's font.
            if (Environment.Is64BitOperatingSystem)
            {
                this.choiceGameEditionBase.Font = new System.Drawing.Font(this.choiceGameEditionBase.Font, System.Drawing.FontStyle.Bold);
            }
            else
            {
                this.choiceGameEditionLegacy.Font = new System.Drawing.Font(this.choiceGameEditionBase.Font, System.Drawing.FontStyle.Bold);
            }
        }
        /// <summary>
        /// ParentView must be set before Find or SaveData is used, since buttonFind_Click
        /// subscribes to ParentView.FormClosing and SaveData reads ParentView.AllowRestart without
        /// a null check; UpdateStatusMessage alone tolerates a null parent.
        /// </summary>
        public SettingsGameView(SettingsForm parentView) : this()
        {
            this.ParentView = parentView;
        }

        #region Event - Top Row

        /// <summary>
        /// Re-reads the detected defaults for the current edition through Reset, whatever the
        /// auto-detect flag is; the model's PropertyChanged then pushes the new paths into the text
        /// boxes.
        /// </summary>
        private void buttonAuto_Click(object sender, EventArgs e)
        {
            this.gameSettings.Reset();
        }

        /// <summary>
        /// One button both starts and cancels: a click while findGameSource is set cancels the
        /// running search instead of starting a second one.
        /// </summary>
        private async void buttonFind_Click( object sender, EventArgs e )
        {
            // Cancel branch: the button stays disabled until the running search's finally block
            // re-enables it, so repeated clicks cannot cancel twice or start a new search
            // meanwhile.
            if (findGameSource != null)
            {
                findGameSource.Cancel();
                this.buttonFind.Enabled = false;
                this._statusMessage = new StatusStateMessage(true, StringsLocale.Find_Cancelling);
                this.UpdateStatusMessage();

                return;
            }
            try
            {
                // UI is locked for the search; findEnabled is true so the Find button stays
                // clickable and can act as Cancel.
                this.checkAutoDetect.Enabled = false;
                this.EnabledEditableControls(false, true);
                this.States |= SettingsPageViewState.Busy;
                // Hiding the page or closing the dialog cancels the search through these handlers;
                // the finally block removes them on every exit path.
                this.VisibleChanged += SettingsGameView_VisibleChanged;
                this.ParentView.FormClosing += ParentView_FormClosing;


                // The folder already in the model is checked first. If it is a valid install, its
                // locale is applied and the user is asked whether to search anyway.
                string installDir = this.gameSettings.GameFolder;
                GameFinder detector = new GameFinder();
                if (detector.CheckPath(installDir))
                {
                    string locale = detector.GetLocale(installDir, "en_US");
                    if (locale != this.gameSettings.LocaleName)
                    {
                        this.gameSettings.LocaleName = locale;
                    }

                    var found = MessageBox.Show(this, string.Format(StringsLocale.PrevInstFound2, installDir), StringsLocale.PrevInstFound, MessageBoxButtons.YesNo);
                    // Any answer other than No ends the click here; the finally block still
                    // unlocks the UI and removes the handlers.
                    if (found != DialogResult.No)
                    {
                        return;
                    }
                }

                // The Find button becomes Cancel, and the wait cursor goes on the form, or on the
                // page when it is not hosted in a form.
                buttonFind.Text = StringsLocale.Cmd_Cancel;
                Form form = this.FindForm();
                ((Control)form ?? this).Cursor = Cursors.WaitCursor;

                // Clears any earlier result message before the search starts.
                this._statusMessage = null;
                this.UpdateStatusMessage();
                // 10 * 60 * 1000 = 600000 ms, ten minutes, after which the source cancels itself
                // and the search ends with the same Cancelled status as a user cancel.
                findGameSource = new CancellationTokenSource(10 * 60 * 1000);
                // With Deep alone, FindCore skips QuickSearchCore and runs only DeepSearchCore2,
                // which returns the most recently written valid install among everything found.
                // Cancellation surfaces as OperationCanceledException, caught below.
                string foundPath = await detector.FindAsync(GameFinderSearchOptions.Deep, null, findGameSource.Token);
                // A search that finished while a cancel was being requested is discarded rather
                // than applied.
                if (!findGameSource.IsCancellationRequested)
                {
                    if (!string.IsNullOrWhiteSpace(foundPath))
                    {
                        GameProfile profile = new GameProfile()
                        {
                            Location = foundPath,
                            Locale = detector.GetLocale(foundPath, "en_US")
                        };
                        // State 1 marks a found result and 0 a search with no result; the parent's
                        // SetStatusMessage decides how each state looks.
                        this._statusMessage = new StatusStateMessage(true, string.Format(StringsLocale.Find_Result, foundPath), 1);
                        // The counter is zero here, so this Text change raises
                        // Editables_ValueChanged, which writes GameFolder into the model and
                        // re-pads the locale texts.
                        textInstallDir.Text = profile.Location;

                        // The copied list holds the same GameLocaleItem objects that the combo is
                        // bound to, so the display texts set through it change the bound items.
                        var items = new List<GameLocaleItem>(choicesLocale.Items.OfType<GameLocaleItem>());
                        UpdateLocaleDisplayText(items, profile.Location);

                        // Exact, case-sensitive name match; when nothing matches, locale is null,
                        // the index check fails and the current selection stays.
                        GameLocaleItem locale = items.FirstOrDefault(k => k.Name == profile.Locale);
                        int itemIndex = choicesLocale.Items.IndexOf(locale);
                        if (itemIndex != -1)
                        {
                            // Raises Editables_ValueChanged with tag "Locale", which stores the
                            // new index in the model.
                            choicesLocale.SelectedIndex = itemIndex;
                        }
                    }
                    else
                    {
                        this._statusMessage = new StatusStateMessage(true, StringsLocale.Find_NoResult, 0);
                    }
                }
                else
                {
                    this._statusMessage = new StatusStateMessage(true, StringsLocale.Find_Cancelled);
                }

            }
            catch (OperationCanceledException)
            {
                // Raised by ThrowIfCancellationRequested inside the search, or by the task when
                // the token was already cancelled before it started.
                this._statusMessage = new StatusStateMessage(true, StringsLocale.Find_Cancelled);
            }
            finally
            {
                // Clearing the source lets the next click start a new search instead of
                // cancelling.
                findGameSource = null;

                this.ParentView.FormClosing -= ParentView_FormClosing;
                this.VisibleChanged -= SettingsGameView_VisibleChanged;

                this.checkAutoDetect.Enabled = true;
                this.EnabledEditableControls(true);
                this.buttonFind.Text = StringsLocale.Cmd_Find;
                this.States &= ~SettingsPageViewState.Busy;

                Form form = this.FindForm();
                ((Control)form ?? this).Cursor = Cursors.Default;

                this.UpdateStatusMessage();
            }
        }

        /// <summary>
        /// Any visibility change, shown or hidden, cancels a running search. The comparison with
        /// false skips the call both when no search runs (null) and when a cancel has already been
        /// requested.
        /// </summary>
        private void SettingsGameView_VisibleChanged(object sender, EventArgs e)
        {
            if (findGameSource?.IsCancellationRequested == false)
            {
                findGameSource.Cancel();
            }
        }
        /// <summary>
        /// Closing the parent form cancels a running search, so the background task does not
        /// outlive the dialog's controls.
        /// </summary>
        private void ParentView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (findGameSource?.IsCancellationRequested == false)
            {
                findGameSource.Cancel();
            }
        }

        #endregion Event - Top Row

        #region Status

        /// <summary>
        /// Applies the localized strings to every text and tooltip on the page; OnLoad calls it
        /// after the fonts are set.
        /// </summary>
        public void UpdateLocale()
        {
            this.choiceGameEditionBase.Text = StringsLocale.GameEdition_Base;
            this.toolTip1.SetToolTip(this.choiceGameEditionBase, StringsLocale.GameEdition_Base_Hint);

            this.choiceGameEditionLegacy.Text = StringsLocale.GameEdition_Legacy;
            this.toolTip1.SetToolTip(this.choiceGameEditionLegacy, StringsLocale.GameEdition_Legacy_Hint);

            this.choiceGameEditionDemo.Text = StringsLocale.GameEdition_Demo;
            this.toolTip1.SetToolTip(this.choiceGameEditionDemo, StringsLocale.GameEdition_Demo_Hint);

            this.labelDialogDescription.Text = StringsLocale.DlgPaths_Desc1c;

            this.labelGameInstruction.Text = StringsLocale.DlgPaths_Game;
            this.labelMoreInstruction.Text = StringsLocale.DlgPaths_Inst2;

            this.checkAutoDetect.Text = StringsLocale.DlgPaths_AutoDetect;
            this.buttonAuto.Text = StringsLocale.Dlg_BtnAuto;
            this.buttonFind.Text = StringsLocale.Cmd_Find;

            this.labelGame.Text = StringsLocale.DlgPaths_Game;
            this.labelLang.Text = StringsLocale.DlgPaths_Language;
            this.labelGamePath.Text = StringsLocale.DlgPaths_GamePath;
            this.labelDocsPath.Text = StringsLocale.DlgPaths_DocsPath;
            this.labelSavePath.Text = StringsLocale.DlgPaths_SavePath;


            this.lbLangDesc.Text = StringsLocale.Settings_LocaleDesc;

            this.lbGamePathDesc.Text = StringsLocale.Settings_FolderGameDesc;
            // The hint is built the same way as GetGameFolder in the model: the x86 Program Files
            // folder on a 64-bit OS, otherwise Program Files, plus the fixed install subfolders.
            this.lbGamePathDesc2.Text = string.Format(StringsLocale._defaultvalue_,
                Path.Combine(Environment.GetFolderPath(Environment.Is64BitOperatingSystem
                ? Environment.SpecialFolder.ProgramFilesX86
                : Environment.SpecialFolder.ProgramFiles), "Origin Games", "The Sims 4"));

            this.lbDocsPathDesc.Text = StringsLocale.Settings_FolderDocsDesc;

            this.lbSavePathDesc.Text = StringsLocale.Settings_FolderSaveDesc;
            // The hint shows a relative "Documents" path with the localized game folder name, not
            // the folder that is actually resolved.
            this.lbSavePathDesc2.Text = string.Format(StringsLocale._defaultvalue_,
                Path.Combine("Documents", "Electronic Arts", StringsLocale.TheSims4));


            string message = StringsLocale.DefaultValue;
            this.buttonToolTip.SetToolTip(this.btnResetGame, message);
            this.buttonToolTip.SetToolTip(this.btnResetLocale, message);
            this.buttonToolTip.SetToolTip(this.btnResetInstallDir, message);
            this.buttonToolTip.SetToolTip(this.btnResetUserPersonalDir, message);
            this.buttonToolTip.SetToolTip(this.btnResetUserDataDir, message);

            // The title is replaced only when one is already set, so a tooltip with no title keeps
            // having none.
            if (!string.IsNullOrWhiteSpace(this.errorToolTip.ToolTipTitle))
            {
                this.errorToolTip.ToolTipTitle = StringsLocale.MarkError;
            }

            Utility.FormatLink(this.linkAppReports, StringsLocale.AppReports, null, false);
        }
        /// <summary>
        /// The instruction labels get a font 1.3666 times the page's base size before the localized
        /// texts are applied and the theme colours are replaced.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Font labelFont = ControlFonts.GetInstructionFont(this.Font, 1.3666f);
            this.labelGameInstruction.Font = labelFont;
            this.labelMoreInstruction.Font = labelFont;


            this.UpdateLocale();
            ControlColors.ReplaceAllControlsColors(this, true);
        }
        /// <summary>
        /// The status area belongs to the parent form and is shared by all pages, so this page's
        /// message is shown again each time the page becomes active.
        /// </summary>
        public override void OnActivate()
        {
            UpdateStatusMessage();
        }
        /// <summary>
        /// Pushes _statusMessage to the parent, or hides the status area with state 0 when there is
        /// none.
        /// </summary>
        private void UpdateStatusMessage()
        {
            if (this._statusMessage != null)
            {
                this.ParentView?.SetStatusMessage(this._statusMessage.IsVisible, this._statusMessage.Text, this._statusMessage.State);
            }
            else
            {
                this.ParentView?.SetStatusMessage(false, null, 0);
            }
        }



        /// <summary>
        /// Pads each native name so the English names in parentheses line up in the combo. The
        /// first pass measures every "name  (" in the combo's font and keeps the widest. The second
        /// pass appends spaces until "text (" is at least that wide. For example, if two names
        /// measure 80 and 100 px, the first one gets spaces until its measurement reaches 100.
        /// </summary>
        private void PrepareLocaleDisplayText(IList<GameLocaleItem> locales, string installDir = null)
        {
            int length = locales.Count;
            string[] localeNames = new string[length];
            int[] localeNameWidths = new int[length];
            int maxLocaleNameWidth = 0;

            var localeFont = this.choicesLocale.Font;
            for (int i = 0; i < length; i++)
            {
                locales[i].DisplayText = null;
                // Measured up to the "(" that follows, so the trailing spaces count (Mono drops them).
                localeNameWidths[i] = TextRenderer.MeasureText((localeNames[i] = locales[i].NativeName + "  ") + "(", localeFont).Width;
                if (localeNameWidths[i] > maxLocaleNameWidth)
                {
                    maxLocaleNameWidth = localeNameWidths[i];
                }
            }

            for (int i = 0; i < length; i++)
            {
                string displayText = localeNames[i];
                if (localeNameWidths[i] < maxLocaleNameWidth)
                {
                    // The loop ends because each added space widens the text; items already at the
                    // maximum width skip it.
                    while (TextRenderer.MeasureText(displayText + " (", localeFont).Width < maxLocaleNameWidth)
                    {
                        displayText += " ";
                    }
                }

                // "**" marks a locale whose strings package exists in the game folder; the
                // recommended suffix goes on the active locale and on the system locale.
                displayText = displayText + "(" + locales[i].EnglishName + ")";
                if (locales[i].IsInstalled)
                {
                    displayText += "**";
                }
                if (locales[i].IsActive || locales[i].IsSystem)
                {
                    displayText = displayText + "  -  " + StringsLocale.DlgPaths_Recommended;
                }
                locales[i].DisplayText = displayText;
            }
        }
        /// <summary>
        /// Re-renders the combo after the locale flags change. Rebinding goes through BeginNoEvents
        /// so the SelectedIndexChanged it raises is not written back into the model, and
        /// BeginUpdate stops the combo repainting in the meantime.
        /// </summary>
        private void UpdateLocaleDisplayText(IList<GameLocaleItem> locales, string installDir = null)
        {
            this.choicesLocale.BeginUpdate();
            this.BeginNoEvents();
            try
            {
                this.PrepareLocaleDisplayText(locales, installDir);

                int selected = this.choicesLocale.SelectedIndex;
                // Assigning the same list again would not refresh, because ListControl ignores a
                // DataSource equal to the current one; going through null forces every item's
                // ToString to be read again.
                this.choicesLocale.DataSource = null;
                this.choicesLocale.DataSource = this.gameSettings.AvailableLocales;
                // The index saved before rebinding is restored, since rebinding resets the
                // selection.
                this.choicesLocale.SelectedIndex = selected;
            }
            finally
            {
                this.EndNoEvents();
                this.choicesLocale.EndUpdate();
            }
        }

        /// <summary>
        /// Calls nest, so every BeginNoEvents must be matched by an EndNoEvents, usually in a
        /// finally block.
        /// </summary>
        private void BeginNoEvents()
        {
            this.STATE_noEventsCounter++;
        }
        /// <summary>
        /// The counter never goes below zero, so an unmatched EndNoEvents cannot leave handlers
        /// suppressed after a later BeginNoEvents.
        /// </summary>
        private void EndNoEvents()
        {
            if (this.STATE_noEventsCounter > 0)
            {
                this.STATE_noEventsCounter--;
            }
            if (this.STATE_noEventsCounter < 0)
            {
                this.STATE_noEventsCounter = 0;
            }
        }
        #endregion Status

        #region Core

        #region Private Preferences Binding

        /// <summary>
        /// Model behind the page. In auto-detect mode its values come from GameInfoBasic and folder
        /// defaults, otherwise from Properties.GameSettings with the same defaults as fallback.
        /// Changes are announced through the base class's UpdateProperty/SetProperty.
        /// </summary>
        private class GameSettingData : ObservableModelEx
        {
            /// <summary>
            /// Last fallback in GetRecommendedLocaleOrDefault when no locale is marked preferred or
            /// system.
            /// </summary>
            private const string _defaultLocale = "en_US";
            private bool _isAutoDetect;
            private string _gameEdition;
            /// <summary>
            /// Keeps Locale, LocaleIndex and LocaleName in step; every change of one goes through
            /// it.
            /// </summary>
            private readonly LocaleIndexer _localeIndexer;
            private string _gameFolder;
            private string _gameDataFolder;
            private string _docsFolder;
            private string _saveFolder;

            /// <summary>
            /// The order matters: the indexer and AvailableLocales must exist before ReadDefault or
            /// Read, because assigning LocaleName searches AvailableLocales and assigning
            /// GameFolder refreshes the locale flags.
            /// </summary>
            public GameSettingData()
            {
                this._localeIndexer = new LocaleIndexer(this);
                // The edition is read before the folders because the save folder name depends on
                // it.
                this._gameEdition = Properties.GameSettings.Default.GetValueOrDefault("GameEdition", "Base");
                this._isAutoDetect = Properties.GameSettings.Default.GetValueOrDefault("AutoDetect", true);

                // The locale list is fixed for the model's lifetime; only the flags on its items
                // change later.
                this.AvailableLocales = new GameLocaleCollection(new List<GameLocaleItem>(LocaleInfo.GetLocales().Select(k => new GameLocaleItem(k))));

                if (this._isAutoDetect)
                {
                    this.ReadDefault(this._gameEdition);
                }
                else
                {
                    this.Read();
                }

                // The GameFolder setter refreshes the flags only when the value changes, so this
                // call makes sure they are computed once even when the folder read stays null.
                this.UpdateLocaleInfos();
            }

            /// <summary>
            /// No change notification is raised for the edition itself. Changing it re-reads
            /// defaults or stored values for the new edition, and those assignments raise the
            /// folder and locale notifications.
            /// </summary>
            public string GameEdition
            {
                get => this._gameEdition;
                set
                {
                    if (value != this._gameEdition)
                    {
                        this._gameEdition = value;
                        if (this._isAutoDetect)
                        {
                            this.ReadDefault(this._gameEdition);
                        }
                        else
                        {
                            this.Read();
                        }
                    }
                }
            }
            /// <summary>
            /// Turning auto-detect on loads detected defaults. Turning it off reloads the stored
            /// manual values, which Save leaves untouched while auto-detect is on.
            /// </summary>
            public bool IsAutoDetect
            {
                get => this._isAutoDetect;
                set
                {
                    if (value != this._isAutoDetect)
                    {
                        this._isAutoDetect = value;
                        if (value)
                        {
                            this.ReadDefault(this._gameEdition);
                        }
                        else
                        {
                            this.Read();
                        }
                    }
                }
            }

            /// <summary>
            /// Set once in the constructor; the combo binds directly to this collection.
            /// </summary>
            public GameLocaleCollection AvailableLocales { get; }
            /// <summary>
            /// Selected item; assigning an item not in AvailableLocales clears the selection.
            /// </summary>
            public GameLocaleItem Locale
            {
                get => this._localeIndexer.Item;
                set => this._localeIndexer.Item = value;
            }
            /// <summary>
            /// Position of the selected item in AvailableLocales, or -1 for none.
            /// </summary>
            public int LocaleIndex
            {
                get => this._localeIndexer.Index;
                set => this._localeIndexer.Index = value;
            }
            /// <summary>
            /// Name of the selected item, or null for none.
            /// </summary>
            public string LocaleName
            {
                get => this._localeIndexer.Name;
                set => this._localeIndexer.Name = value;
            }

            /// <summary>
            /// Re-evaluates which locales are installed and which one is active, only when the
            /// folder actually changes.
            /// </summary>
            public string GameFolder
            {
                get => this._gameFolder;
                set
                {
                    if (this.SetProperty(ref this._gameFolder, value, "GameFolder"))
                    {
                        this.UpdateLocaleInfos();
                    }
                }
            }
            public string GameDataFolder
            {
                get => this._gameDataFolder;
                set
                {
                    if (this.SetProperty(ref this._gameDataFolder, value, "GameDataFolder"))
                    {
                        this.UpdateLocaleInfos();
                    }
                }
            }
            /// <summary>
            /// A changed documents folder recomputes SaveFolder from edition, docs path and locale,
            /// replacing any save path assigned before. Read and ReadDefault write the field
            /// directly to keep the save path they read.
            /// </summary>
            public string DocsFolder
            {
                get => this._docsFolder;
                set
                {
                    if (this.SetProperty(ref this._docsFolder, value, "DocsFolder"))
                    {
                        this.UpdateSaveFolder();
                    }
                }
            }
            public string SaveFolder
            {
                get => this._saveFolder;
                set => this.SetProperty(ref this._saveFolder, value, "SaveFolder");
            }

            /// <summary>
            /// Reads a property by name. For "Locale" the type parameter picks the form: int gives
            /// the index, string the name, and anything else the item. Other names cast through
            /// object, so a T that does not match the property type throws InvalidCastException,
            /// and an unknown name returns defaultValue.
            /// </summary>
            public T GetValue<T>(string name, T defaultValue = default(T))
            {
                switch (name)
                {
                    case "Locale":
                        if (typeof(T) == typeof(int))
                        {
                            return (T)(object)this.LocaleIndex;
                        }
                        if (typeof(T) == typeof(string))
                        {
                            return (T)(object)this.LocaleName;
                        }
                        return (T)(object)this.Locale;
                    case "LocaleIndex":
                        return (T)(object)this.LocaleIndex;
                    case "LocaleName":
                        return (T)(object)this.LocaleName;
                    case "GameFolder":
                        return (T)(object)this.GameFolder;
                    case "GameDataFolder":
                        return (T)(object)this.GameDataFolder;
                    case "DocsFolder":
                        return (T)(object)this.DocsFolder;
                    case "SaveFolder":
                        return (T)(object)this.SaveFolder;
                    default:
                        return defaultValue;
                }
            }
            /// <summary>
            /// Writes a property by name with the same type rules as GetValue; names not listed,
            /// "Game" among them, are ignored.
            /// </summary>
            public void SetValue<T>(string name, T value)
            {
                switch (name)
                {
                    case "Locale":
                        if (typeof(T) == typeof(int))
                        {
                            this.LocaleIndex = (int)(object)value;
                            break;
                        }
                        if (typeof(T) == typeof(string))
                        {
                            this.LocaleName = (string)(object)value;
                            break;
                        }
                        this.Locale = (GameLocaleItem)(object)value;
                        break;
                    case "LocaleIndex":
                        this.LocaleIndex = (int)(object)value;
                        break;
                    case "LocaleName":
                        this.LocaleName = (string)(object)value;
                        break;
                    case "GameFolder":
                        this.GameFolder = (string)(object)value;
                        break;
                    case "GameDataFolder":
                        this.GameDataFolder = (string)(object)value;
                        break;
                    case "DocsFolder":
                        this.DocsFolder = (string)(object)value;
                        break;
                    case "SaveFolder":
                        this.SaveFolder = (string)(object)value;
                        break;
                    default:
                        break;
                }
            }


            /// <summary>
            /// "game" gives the default install folder, "docs" the user's personal folder, and
            /// "save" the save folder derived from edition, docs folder and locale code; any other
            /// name gives null.
            /// </summary>
            private string GetFolder(string name, LocaleCode locale = 0)
            {
                switch (name)
                {
                    case "game":
                        return this.GetGameFolder();
                    case "docs":
                        return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    case "save":
                        return this.GetSaveFolder(
                            this._gameEdition,
                            docsPath: this.GetFolder("docs"),
                            locale: locale);
                }
                return null;
            }
            private string GetGameFolder()
            {
                return Path.Combine(Environment.Is64BitOperatingSystem
                    ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)
                    : Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                    "Origin Games", "The Sims 4");
            }
            /// <summary>
            /// A null docsPath falls back to the personal folder; the last folder name comes from
            /// GameInfoBasic for the edition and locale code.
            /// </summary>
            private string GetSaveFolder(string gameEdition = null, string docsPath = null, LocaleCode locale = 0)
            {
                return Path.Combine(docsPath ?? GetFolder("docs"), "Electronic Arts",
                    GameInfoBasic.GetUserFolderName(gameEdition, locale));
            }
            /// <summary>
            /// Preferred locale first, then the system locale, then en_US. No code in this class
            /// sets IsPreferred to true, and UpdateLocaleInfos resets it on every item, so the
            /// system locale normally decides.
            /// </summary>
            private string GetRecommendedLocaleOrDefault()
            {
                return this.AvailableLocales?.FirstOrDefault(k => k.IsPreferred)?.Name
                    ?? this.AvailableLocales?.FirstOrDefault(k => k.IsSystem)?.Name
                    ?? _defaultLocale;
            }
            /// <summary>
            /// Case-insensitive match against the list's names, returning the list's own spelling.
            /// For example, "EN-us" returns the listed item's name. A blank or unlisted value falls
            /// back to the recommended locale.
            /// </summary>
            private string GetMatchingLocaleOrDefault(string locale)
            {
                return (!string.IsNullOrWhiteSpace(locale)
                    ? this.AvailableLocales.FirstOrDefault(k => string.Equals(k.Name, locale, StringComparison.OrdinalIgnoreCase))?.Name
                    : null) ?? this.GetRecommendedLocaleOrDefault();
            }

            /// <summary>
            /// Null or empty maps to Base; any other unlisted string throws ArgumentException,
            /// which escapes from the constructor or the GameEdition setter that called
            /// ReadDefault.
            /// </summary>
            private GameInfoProduct GetProductId(string gameEdition)
            {
                switch (gameEdition)
                {
                    case "Base":
                        return GameInfoProduct.Base;
                    case "Legacy":
                        return GameInfoProduct.Legacy;
                    case "Demo":
                        return GameInfoProduct.Demo;
                    case "Beta":
                        return GameInfoProduct.Beta;
                }
                if (string.IsNullOrEmpty(gameEdition))
                {
                    return GameInfoProduct.Base;
                }
                throw new ArgumentException("Unsupported game edition (" + gameEdition + ").", nameof(gameEdition));
            }
            /// <summary>
            /// Loads detected defaults inside a Begin/EndPropertyUpdate pair of the base model.
            /// </summary>
            private void ReadDefault(string gameEdition = null)
            {
                this.BeginPropertyUpdate();
                // GameInfoBasic is disposable and is only needed while the defaults are read.
                using (GameInfoBasic info = new GameInfoBasic(this.GetProductId(gameEdition)))
                {
                    // Trailing separators are trimmed so later comparisons and Path.Combine calls
                    // see one form of the path.
                    this.GameFolder = (info.InstallDir ?? this.GetFolder("game"))?.TrimEnd('\\', '/');
                    // Setting the locale already recomputes SaveFolder through the indexer,
                    // possibly from the old docs folder; the explicit SaveFolder assignment below
                    // replaces that value using the fresh docs folder.
                    this.LocaleName = this.GetMatchingLocaleOrDefault(info.Locale);
                    // Written to the field and announced separately, so the DocsFolder setter does
                    // not run UpdateSaveFolder a second time.
                    this._docsFolder = this.GetFolder("docs");
                    this.UpdateProperty("DocsFolder");
                    // Code 0 is passed when no locale is selected.
                    this.SaveFolder = this.GetFolder("save", this.Locale?.Code ?? 0);
                }
                this.EndPropertyUpdate(true);
            }
            /// <summary>
            /// Loads the stored manual values, each falling back to the same default that
            /// ReadDefault would use.
            /// </summary>
            private void Read()
            {
                this.BeginPropertyUpdate();
                Properties.GameSettings settings = Properties.GameSettings.Default;

                this.GameFolder = settings.GetValueOrDefault("GamePath", this.GetFolder("game"))?.TrimEnd('\\', '/');
                this.LocaleName = this.GetMatchingLocaleOrDefault(settings.GetValueOrDefault<string>("GameLocale", null));
                // As in ReadDefault, the field is set directly so the stored save path read next
                // is not overwritten by UpdateSaveFolder.
                this._docsFolder = settings.GetValueOrDefault("DocumentsPath", this.GetFolder("docs"));
                this.UpdateProperty("DocsFolder");
                this.SaveFolder = settings.GetValueOrDefault("GameSavePath", this.GetSaveFolder(this._gameEdition, this._docsFolder, this.Locale.Code));
                this.EndPropertyUpdate(true);
            }
            /// <summary>
            /// Always loads detected defaults for the current edition, whatever IsAutoDetect says.
            /// </summary>
            public void Reset()
            {
                this.ReadDefault(this._gameEdition);
            }
            /// <summary>
            /// Refreshes each locale's IsInstalled flag (its strings package exists under the game
            /// folder) and IsActive flag (it equals the locale detected in the game folder). Probe
            /// failures leave the flags false.
            /// </summary>
            private void UpdateLocaleInfos()
            {
                int length = this.AvailableLocales.Count;
                bool[] localesCanUse = new bool[length];
                string installedLocale = null;

                if (!string.IsNullOrWhiteSpace(this._gameFolder))
                {
                    try
                    {
                        // The detected locale uses '_' while the list names are compared with '-'
                        // here; for example "fr_FR" becomes "fr-FR" and marks only the item whose
                        // Name is exactly "fr-FR". Passing null as the default gives null when
                        // nothing is detected.
                        installedLocale = new GameFinder().GetLocale(this._gameFolder, null)?.Replace('_', '-');
                    }
                    catch
                    {
                    }
                }

                for (int i = 0; i < length; i++)
                {
                    try
                    {
                        localesCanUse[i] = GameLocaleItem.LocalizedStringsFileExists(this._gameFolder, this.AvailableLocales[i].Name);
                    }
                    catch
                    {
                    }
                    this.AvailableLocales[i].IsInstalled = localesCanUse[i];
                    this.AvailableLocales[i].IsActive = installedLocale != null && installedLocale == this.AvailableLocales[i].Name;
                    this.AvailableLocales[i].IsPreferred = false;
                }
            }

            private string ExpandPath(string path)
            {
                return path;
            }
            private string UnexpandPath(string path)
            {
                return path;
            }
            /// <summary>
            /// Called by the DocsFolder setter and by the locale indexer, so the save folder
            /// follows both docs folder and language.
            /// </summary>
            private void UpdateSaveFolder()
            {
                this.SaveFolder = this.GetSaveFolder(this._gameEdition, this._docsFolder, this.Locale?.Code ?? 0);
            }
            /// <summary>
            /// In auto-detect mode only the edition and the flag are written, so earlier manual
            /// values stay stored and return when auto-detect is turned off. Returns true when
            /// any stored value differed; the settings are saved either way.
            /// </summary>
            public bool Save()
            {
                // Counts stored values that differ from the new ones; Save returns whether the
                // count is above zero.
                int changes = 0;
                if (!this._isAutoDetect)
                {
                    SetNewValue("GameLocale", this.LocaleName, ref changes);
                    SetNewValue("GamePath", this._gameFolder, ref changes);
                    SetNewValue("GameDataPath", this._gameDataFolder, ref changes);
                    SetNewValue("DocumentsPath", this._docsFolder, ref changes);
                    SetNewValue("GameSavePath", this._saveFolder, ref changes);
                }
                SetNewValue("GameEdition", this._gameEdition, ref changes);
                // A missing AutoDetect key compares as true, matching the constructor's default,
                // so saving the default does not count as a change.
                SetNewValue("AutoDetect", this._isAutoDetect, true, ref changes);

                Properties.GameSettings.Default.Save();
                return changes > 0;
            }

            /// <summary>
            /// Blank strings are stored as null, so null, "" and "  " all compare as equal and do
            /// not count as a change.
            /// </summary>
            private static string ToNullOrValue(string value)
            {
                return !string.IsNullOrWhiteSpace(value) ? value : null;
            }
            /// <summary>
            /// Compares the stored value, null when missing, with the normalized new value, then
            /// writes it unconditionally.
            /// </summary>
            private static void SetNewValue(string name, string value, ref int changeCount)
            {
                if (Properties.GameSettings.Default.GetValueOrDefault<string>(name, null) != ToNullOrValue(value))
                {
                    ++changeCount;
                }
                Properties.GameSettings.Default[name] = ToNullOrValue(value);
            }
            /// <summary>
            /// A missing key compares as 0.
            /// </summary>
            private static void SetNewValue(string name, int value, ref int counter)
            {
                if (Properties.GameSettings.Default.GetValueOrDefault<int>(name, 0) != value)
                {
                    ++counter;
                }
                Properties.GameSettings.Default[name] = value;
            }
            /// <summary>
            /// A missing key compares as defaultValue.
            /// </summary>
            private static void SetNewValue(string name, bool value, bool defaultValue, ref int counter)
            {
                if (Properties.GameSettings.Default.GetValueOrDefault<bool>(name, defaultValue) != value)
                {
                    ++counter;
                }
                Properties.GameSettings.Default[name] = value;
            }


            /// <summary>
            /// Holds the selected item, its index and its name together; every change goes through
            /// the Item setter, so the three never disagree.
            /// </summary>
            private class LocaleIndexer
            {
                private GameLocaleItem _item;
                private string _name;
                /// <summary>
                /// -1 means nothing is selected.
                /// </summary>
                private int _index = -1;

                public LocaleIndexer(GameSettingData owner)
                {
                    this.Owner = owner;
                }
                private GameSettingData Owner { get; }
                /// <summary>
                /// Assigning an item not in AvailableLocales clears all three values. The old item
                /// loses IsSelected and the new one gains it, each changed value raises a
                /// notification with its new and old values, and SaveFolder is recomputed once at
                /// the end. For example, moving from index 1 to index 3 raises Locale, LocaleIndex
                /// and LocaleName, then updates SaveFolder.
                /// </summary>
                public GameLocaleItem Item
                {
                    get => this._item;
                    set
                    {
                        if (value != this._item)
                        {
                            // The old values are captured before any field changes so the
                            // notifications can report them.
                            var item = this._item;
                            int index = this._index;
                            string name = this._name;

                            if (this._item != null)
                            {
                                this._item.IsSelected = false;
                            }

                            this._index = this.Owner.AvailableLocales.IndexOf(value);
                            this._item = (this._index == -1) ? null : value;
                            this._name = (this._item == null) ? null : value.Name;

                            if (this._item != null)
                            {
                                this._item.IsSelected = true;
                            }

                            bool changed = false;
                            if (item != this._item)
                            {
                                changed = true;
                                this.Owner.UpdateProperty(this._item, item, "Locale");
                            }
                            if (index != this._index)
                            {
                                changed = true;
                                this.Owner.UpdateProperty(this._index, index, "LocaleIndex");
                            }
                            if (name != this._name)
                            {
                                changed = true;
                                this.Owner.UpdateProperty(this._name, name, "LocaleName");
                            }

                            if (changed)
                            {
                                this.Owner.UpdateSaveFolder();
                            }
                        }
                    }
                }
                /// <summary>
                /// -1 clears the selection; other indexes outside the list make the collection
                /// indexer throw ArgumentOutOfRangeException.
                /// </summary>
                public int Index
                {
                    get => this._index;
                    set
                    {
                        if (value != this._index)
                        {
                            this.Item = (value == -1) ? null : this.Owner.AvailableLocales[value];
                        }
                    }
                }
                /// <summary>
                /// Exact, case-sensitive match; an unknown name clears the selection. The lookup is
                /// skipped when the current item already has that name.
                /// </summary>
                public string Name
                {
                    get => this._name;
                    set
                    {
                        if (value != this._name)
                        {
                            if (this._item == null || this._item.Name != value)
                            {
                                this.Item = this.Owner.AvailableLocales.FirstOrDefault(k => k.Name == value);
                            }
                        }
                    }
                }
            }
        }

        #endregion Private Preferences Binding

        #region Private Data

        /// <summary>
        /// Read-only as a list, but the items' flags and display texts stay writable; the combo
        /// binds to it.
        /// </summary>
        private class GameLocaleCollection: ReadOnlyCollection<GameLocaleItem>
        {
            public GameLocaleCollection(IList<GameLocaleItem> list) : base(list)
            {
            }
        }
        /// <summary>
        /// Wraps a LocaleInfo with the per-folder flags set by UpdateLocaleInfos. The combo shows
        /// DisplayText through ToString.
        /// </summary>
        private class GameLocaleItem
        {
            private string _displayName;

            public GameLocaleItem(LocaleInfo localeInfo)
            {
                Locale = localeInfo;
            }

            public LocaleInfo Locale { get; }
            public LocaleCode Code => this.Locale.Code;
            public string Name => this.Locale.AltName;
            public string DisplayText
            {
                // Falls back to the unpadded default text until PrepareLocaleDisplayText assigns a
                // padded one.
                get => this._displayName ?? this.GetDefaultDisplayName();
                set => this._displayName = value;
            }
            public string DisplayName => this.Locale.DisplayName;
            public string NativeName => this.Locale.NativeName;
            public string EnglishName => this.Locale.EnglishName;
            /// <summary>
            /// True when the LocaleTypes.System flag is set on the wrapped locale.
            /// </summary>
            public bool IsSystem => (this.Locale.LocaleTypes & LocaleTypes.System) == LocaleTypes.System;
            public bool IsActive { get; set; }
            public bool IsInstalled { get; set; }
            public bool IsPreferred { get; set; }
            public bool IsSelected { get; set; }


            /// <summary>
            /// Unpadded form of the padded text; unlike PrepareLocaleDisplayText, it adds the
            /// recommended suffix only for the active locale, not for the system locale.
            /// </summary>
            private string GetDefaultDisplayName()
            {
                return string.Format("{0}  ({1}){2}{3}",
                    this.Locale.NativeName, this.Locale.EnglishName,
                    this.IsInstalled ? "**" : "",
                    this.IsActive ? "  -  " + StringsLocale.DlgPaths_Recommended : "");
            }
            public override string ToString()
            {
                return this.DisplayText;
            }


            /// <summary>
            /// Maps the first two letters of the locale name to a strings-package tag and checks
            /// for Data/Client/Strings_&lt;tag&gt;.package under installDir. For example, "de-DE"
            /// gives "de", so the file checked is Data/Client/Strings_GER_DE.package. A blank
            /// folder, a name shorter than two characters or an unlisted language returns false
            /// without touching the disk.
            /// </summary>
            public static bool LocalizedStringsFileExists(string installDir, string desiredLocale)
            {
                if (string.IsNullOrWhiteSpace(installDir))
                {
                    return false;
                }

                if (desiredLocale == null || desiredLocale.Length < 2)
                {
                    return false;
                }

                string localeName;
                switch (desiredLocale.Substring(0, 2))
                {
                    case "en":
                        localeName = "ENG_US"; break;
                    case "cs":
                        localeName = "CZE_CZ"; break;
                    case "da":
                        localeName = "DAN_DK"; break;
                    case "de":
                        localeName = "GER_DE"; break;
                    case "es":
                        localeName = "SPA_ES"; break;
                    case "fi":
                        localeName = "FIN_FI"; break;
                    case "fr":
                        localeName = "FRE_FR"; break;
                    case "it":
                        localeName = "ITA_IT"; break;
                    case "ja":
                        localeName = "JPN_JP"; break;
                    case "ko":
                        localeName = "KOR_KR"; break;
                    case "nl":
                        localeName = "DUT_NL"; break;
                    case "no":
                        localeName = "NOR_NO"; break;
                    case "pl":
                        localeName = "POL_PL"; break;
                    case "pt":
                        localeName = "POR_BR"; break;
                    case "ru":
                        localeName = "RUS_RU"; break;
                    case "sv":
                        localeName = "SWE_SE"; break;
                    case "zh":
                        // Only the exact name "zh_CN" gives the CHS tag; any other Chinese name
                        // gives CHT.
                        localeName = desiredLocale == "zh_CN" ? "CHS_CN" : "CHT_CN"; break;

                    default: return false;
                }

                return File.Exists(Path.Combine(installDir, "Data", "Client", $"Strings_{localeName}.package"));
            }
        }

        #endregion Private Data


        #region Paths and Locale

        /// <summary>
        /// Loads the game settings into the page.
        /// </summary>
        public override void LoadData(bool runPlaceholder = false)
        {
            // The counter stays raised while the controls are filled, so their change events do
            // not write back into the model that was just read.
            BeginNoEvents();
            this.gameSettings = new GameSettingData();

            // The radio is found by name built from the edition, for example "Base" gives
            // "choiceGameEditionBase", searching direct children only. When none matches, the
            // designer's default, Base checked, stays.
            if (this.panelGameEditions.Controls.Find($"choiceGameEdition{this.gameSettings.GameEdition}", false).FirstOrDefault() is RadioButton radio)
            {
                radio.Checked = true;
            }

            this.textInstallDir.Text = this.gameSettings.GameFolder;
            this.textUserPersonalDir.Text = this.gameSettings.DocsFolder;
            this.textUserDataDir.Text = this.gameSettings.SaveFolder;

            // We need update the text
            this.choicesLocale.BeginUpdate();
            // Texts are padded before binding so the combo shows aligned entries from the start.
            this.PrepareLocaleDisplayText(this.gameSettings.AvailableLocales, this.gameSettings.GameFolder);
            this.choicesLocale.DataSource = this.gameSettings.AvailableLocales;
            this.choicesLocale.SelectedItem = this.gameSettings.Locale;
            this.choicesLocale.EndUpdate();

            // The check box takes the model's flag, and editing is unlocked only when auto-detect
            // is off.
            this.EnabledEditableControls(!(this.checkAutoDetect.Checked = this.gameSettings.IsAutoDetect));

            EndNoEvents();

            // Subscribed after the controls are filled, so loading does not run the handler.
            this.gameSettings.PropertyChanged += GameSettings_PropertyChanged;
            // No names means every field is cleared and checked.
            this.ValidateValues();
        }

        /// <summary>
        /// Saves the game settings.
        /// </summary>
        /// <param name="allowSave"></param>
        public override void SaveData(bool allowSave = false)
        {
            // Save writes the model to the settings store and reports whether any stored value
            // changed.
            if (this.gameSettings.Save())
            {
                this.STATE_valuesChanged = true;
            }

            if (this.STATE_valuesChanged)
            {
                // A restart is asked for only when the parent allows restarts.
                if (this.ParentView.AllowRestart)
                {
                    this.ParentView.IsRestartRequired = true;
                }
            }

            base.SaveData(allowSave);
        }

        /// <summary>
        /// Copies model changes into the controls. Outside a NoEvents block, assigning Text raises
        /// Editables_ValueChanged, which writes the same string back; SetProperty reports no change
        /// for an equal value, so the round trip stops there.
        /// </summary>
        private void GameSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Game":
                    if (this.panelGameEditions.Controls.Find($"choiceGameEdition{this.gameSettings.GameEdition}", false).FirstOrDefault() is RadioButton radio)
                    {
                        if (!radio.Checked)
                        {
                            radio.Checked = true;
                        }
                    }
                    break;
                // Only the index notification moves the combo, so one locale change, which raises
                // three notifications, selects only once; the comparison avoids re-selecting the
                // current item.
                case "LocaleIndex":
                    if (this.gameSettings.LocaleIndex != this.choicesLocale.SelectedIndex)
                    {
                        this.choicesLocale.SelectedIndex = this.gameSettings.LocaleIndex;
                    }
                    break;
                case "GameFolder":
                    this.textInstallDir.Text = this.gameSettings.GameFolder;
                    break;
                case "DocsFolder":
                    this.textUserPersonalDir.Text = this.gameSettings.DocsFolder;
                    break;
                case "SaveFolder":
                    this.textUserDataDir.Text = this.gameSettings.SaveFolder;
                    break;
            }
        }





        /// <summary>
        /// Locks or unlocks by layout column. In column 1, only listed editors change: text boxes
        /// turn read-only, which keeps their text selectable, and other controls are disabled.
        /// Columns 2 and 3 (browse and reset buttons) are switched wholesale. Labels in column 0,
        /// error icons in column 4 and hidden controls are left alone. A null findEnabled follows
        /// enabled.
        /// </summary>
        private void EnabledEditableControls(bool enabled, bool? findEnabled = null)
        {
            this.buttonAuto.Enabled = enabled;
            this.buttonFind.Enabled = findEnabled ?? enabled;

            for (int i = 0; i < this.layoutDialog.Controls.Count; i++)
            {
                var control = this.layoutDialog.Controls[i];
                if (!control.Visible)
                {
                    continue;
                }

                var cellPos = this.layoutDialog.GetCellPosition(control);
                switch (cellPos.Column)
                {
                    case 1:
                        if (this._editableControls.Contains(control))
                        {
                            if (control is TextBoxBase textbox)
                            {
                                textbox.ReadOnly = !enabled;
                            }
                            else
                            {
                                control.Enabled = enabled;
                            }
                        }
                        break;

                    case 2:
                    case 3:
                        control.Enabled = enabled;
                        break;
                }
            }
        }

        /// <summary>
        /// Runs when the user toggles auto-detect.
        /// </summary>
        private void AutoDetect_ValueChanged(object sender, EventArgs e)
        {
            if (this.STATE_noEventsCounter > 0)
            {
                return;
            }
            this.BeginNoEvents();

            // Setting IsAutoDetect re-reads defaults or stored values; the editors are unlocked
            // only when auto-detect ends up off.
            this.EnabledEditableControls(!(this.gameSettings.IsAutoDetect = this.checkAutoDetect.Checked));
            // The controls are refreshed from the model inside BeginNoEvents, so these assignments
            // do not write back.
            this.choicesLocale.SelectedItem = this.gameSettings.Locale;
            this.textInstallDir.Text = this.gameSettings.GameFolder;
            this.textUserPersonalDir.Text = this.gameSettings.DocsFolder;
            this.textUserDataDir.Text = this.gameSettings.SaveFolder;

            // The folder may have changed, so the installed and active markers in the locale texts
            // are rebuilt.
            this.UpdateLocaleDisplayText(this.gameSettings.AvailableLocales, this.gameSettings.GameFolder);

            this.EndNoEvents();
            this.ValidateValues();

            // Only user changes after the page has finished loading mark it dirty.
            if ((this.States & SettingsPageViewState.Loaded) == SettingsPageViewState.Loaded)
            {
                this.IsDirty = true;
            }
        }
        /// <summary>
        /// Routes a control change to the model by the control's Tag and re-validates the fields
        /// that depend on it.
        /// </summary>
        private void Editables_ValueChanged(object sender, EventArgs e)
        {
            if (this.STATE_noEventsCounter > 0)
            {
                return;
            }

            string tag = this.GetTagName(sender);
            switch (tag)
            {
                case "Game|Base":
                case "Game|Legacy":
                case "Game|Demo":
                case "Game|Beta":
                    // An edition radio's tag has the form "Game|<edition>"; for example
                    // "Game|Legacy" gives "Legacy".
                    this.gameSettings.GameEdition = tag.Split('|')[1];
                    this.ValidateValues();
                    break;
                case "Game":
                    this.ValidateValues();
                    break;
                case "Locale":
                    this.gameSettings.LocaleIndex = this.choicesLocale.SelectedIndex;
                    // The save folder name depends on the language, so the save folder is checked
                    // again as well.
                    this.ValidateValues("Locale", "UserDataDir");
                    break;
                case "InstallDir":
                    this.gameSettings.GameFolder = this.textInstallDir.Text;
                    // Installed markers depend on the game folder, so the locale texts are rebuilt
                    // and the locale is validated again.
                    this.UpdateLocaleDisplayText(this.gameSettings.AvailableLocales, this.gameSettings.GameFolder);
                    this.ValidateValues(tag, "Locale");
                    break;
                case "UserPersonalDir":
                    // The DocsFolder setter also recomputes SaveFolder, hence the second field
                    // checked.
                    this.gameSettings.DocsFolder = this.textUserPersonalDir.Text;
                    this.ValidateValues(tag, "UserDataDir");
                    break;
                case "UserDataDir":
                    // The save-folder box is read-only; a change here comes from code and only
                    // needs re-validation.
                    this.ValidateValues(tag);
                    break;
            }

            // Every routed change, whatever its tag, marks the page dirty once loading is done.
            if ((this.States & SettingsPageViewState.Loaded) == SettingsPageViewState.Loaded)
            {
                this.IsDirty = true;
            }
        }
        /// <summary>
        /// Walks up from path to the nearest existing folder and returns it, collecting the
        /// stripped trailing names in filename. For example, with only "C:\Games" existing,
        /// "C:\Games\A\B" returns "C:\Games" with filename "A\B". A null or empty path returns
        /// unchanged, and an exception stops the walk at the path reached so far.
        /// </summary>
        private string GetInitialPath(string path, out string filename)
        {
            filename = "";
            try
            {
                while (path != null && path.Length > 0 && !Directory.Exists(path))
                {
                    string strEntry = Path.GetFileName(path);
                    if (strEntry == "")
                    {
                        strEntry = Path.GetDirectoryName(path);
                        if (strEntry == "")
                        {
                            break;
                        }
                        if (strEntry == null)
                        {
                            strEntry = path;
                            path = null;
                        }
                        else
                        {
                            path = strEntry;
                        }
                    }
                    filename = Path.Combine(strEntry, filename);
                    path = Path.GetDirectoryName(path);
                }
            }
            catch
            {
            }
            return path;
        }
        /// <summary>
        /// Opens the folder picker for the field named by the button's Tag and writes the chosen
        /// folder into the model, which then updates the text box through PropertyChanged.
        /// </summary>
        private void EditablesBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                string tag = this.GetTagName(sender);
                if (tag == "InstallDir")
                {
                    // For the install folder, creating new folders is hidden and the dialog
                    // restores the current directory; the finally block resets both for the other
                    // fields.
                    this.selectFolderDialog.ShowNewFolderButton = false;
                    this.selectFolderDialog.RestoreDirectory = true;
                }

                // The tag is mapped to the model property name, for example "InstallDir" to
                // "GameFolder".
                var initialPath = this.gameSettings.GetValue<string>(this.ConvertTagName(tag));

                if (this.selectFolderDialog.SupportModernDialog)
                {
                    // The modern dialog is opened at the nearest existing ancestor, with the
                    // missing remainder as the suggested selection.
                    initialPath = this.GetInitialPath(initialPath, out string selecedPath);
                    this.selectFolderDialog.InitialDirectory = initialPath;
                    this.selectFolderDialog.SelectedPath = selecedPath;
                }
                else
                {
                    this.selectFolderDialog.InitialDirectory = initialPath;
                }
                // The dialog's Tag is cleared before every showing.
                this.selectFolderDialog.Tag = null;

                if (this.selectFolderDialog.ShowDialog(this) == DialogResult.OK)
                {
                    initialPath = this.selectFolderDialog.SelectedPath;
                    switch (tag)
                    {
                        case "InstallDir":
                            // Picking a folder inside the install, such as its Game or Game\Bin
                            // folder, is corrected to the install root by CheckGamePath.
                            this.gameSettings.GameFolder = this.CheckGamePath(initialPath, out _);
                            break;
                        case "UserPersonalDir":
                            // Picking a folder at or below the publisher folder keeps only the
                            // part before that folder name, case-insensitive, with trailing
                            // separators removed.
                            int endIdx = initialPath.IndexOf("Electronic Arts", StringComparison.InvariantCultureIgnoreCase);
                            if (endIdx != -1)
                            {
                                initialPath = initialPath.Substring(0, endIdx).TrimEnd('\\', '/');
                            }
                            this.gameSettings.DocsFolder = initialPath;
                            break;
                        case "UserDataDir":
                            this.gameSettings.SaveFolder = initialPath;
                            break;
                    }
                }
            }
            finally
            {
                this.selectFolderDialog.ShowNewFolderButton = true;
                this.selectFolderDialog.RestoreDirectory = false;
            }
        }
        /// <summary>
        /// Returns gamePath without trailing separators when it is a valid install. Otherwise, for
        /// a path ending in Game\Bin (two levels) or Game (one level), the parent folder is tested
        /// and returned when valid. For example, "D:\X\Game\Bin\" is tested as "D:\X". Any other
        /// path comes back trimmed, and isValid reports the outcome.
        /// </summary>
        private string CheckGamePath(string gamePath, out bool isValid)
        {
            string path = gamePath.TrimEnd('\\', '/');
            isValid = new GameFinder().CheckPath(path);
            try
            {
                if (!isValid)
                {
                    string dirname;
                    if (path.EndsWith("Game\\Bin") || path.EndsWith("Game/Bin"))
                    {
                        dirname = Path.GetDirectoryName(Path.GetDirectoryName(path));
                    }
                    else if (path.EndsWith("Game") || path.EndsWith("Game"))
                    {
                        dirname = Path.GetDirectoryName(path);
                    }
                    else
                    {
                        return path;
                    }

                    if (new GameFinder().CheckPath(dirname))
                    {
                        isValid = true;
                        path = dirname;
                    }
                    else
                    {
                        path = gamePath.TrimEnd('\\', '/');
                    }
                }
            }
            catch
            {
            }
            return path;
        }

        /// <summary>
        /// Writes the default for the field named by the button's Tag. Locale and install folder
        /// come from the default Base-edition profile, and the documents folder becomes the
        /// personal folder. "Game" goes to SetValue, which ignores that name, and any other tag
        /// throws NotSupportedException.
        /// </summary>
        private void EditablesReset_Click(object sender, EventArgs e)
        {
            var tag = this.GetTagName(sender);
            switch (tag)
            {
                case "Game":
                    this.gameSettings.SetValue(this.ConvertTagName(tag), "Base");
                    break;
                case "Locale":
                    this.gameSettings.SetValue(this.ConvertTagName(tag), GameProfile.Default().Locale);
                    break;
                case "InstallDir":
                    this.gameSettings.SetValue(this.ConvertTagName(tag), GameProfile.Default().Location);
                    break;
                case "UserPersonalDir":
                    this.gameSettings.SetValue(this.ConvertTagName(tag), Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the control's Tag when it is a string, otherwise null.
        /// </summary>
        private string GetTagName(object control)
        {
            return (control as Control)?.Tag as string;
        }
        /// <summary>
        /// Maps control tags to model property names for GetValue and SetValue; the ".i" and ".n"
        /// forms select the index or name view of the locale, and unknown names pass through
        /// unchanged.
        /// </summary>
        private string ConvertTagName(string tagName)
        {
            switch (tagName)
            {
                case "Game":
                    return "Game";

                case "Locale":
                    return "Locale";
                case "Locale.i":
                    return "LocaleIndex";
                case "Locale.n":
                    return "LocaleName";

                case "InstallDir":
                    return "GameFolder";
                case "UserPersonalDir":
                    return "DocsFolder";
                case "UserDataDir":
                    return "SaveFolder";

                default: return tagName;
            }
        }

        /// <summary>
        /// With no names, all error marks are cleared and all four fields checked; with names, only
        /// those fields are checked again and the others keep their current marks.
        /// </summary>
        private void ValidateValues(params string[] properties)
        {
            // Nothing is validated while the locale combo has no selection.
            if (this.choicesLocale.SelectedIndex == -1)
            {
                return;
            }

            // Error marks are batched so the container repaints once at EndUpdate, and layout is
            // suspended because error icons are added to and removed from table cells.
            this.EnsureVisual();
            this._visualErrors.BeginUpdate();
            this.layoutDialog.SuspendLayout();
            try
            {
                bool validateAll = properties == null || properties.Length == 0;
                if (validateAll)
                {
                    this.ClearErrors();
                }

                var fields = new KeyValuePair<string, Control>[]
                {
                    new KeyValuePair<string, Control>("Locale", this.choicesLocale),
                    new KeyValuePair<string, Control>("InstallDir", this.textInstallDir),
                    new KeyValuePair<string, Control>("UserPersonalDir", this.textUserPersonalDir),
                    new KeyValuePair<string, Control>("UserDataDir", this.textUserDataDir)
                };
                foreach (var field in fields)
                {
                    if (validateAll || properties.Contains(field.Key))
                    {
                        if (this.GetErrorText(field.Key, out string errorText))
                        {
                            this.SetError(field.Value, errorText);
                        }
                        else
                        {
                            this.RemoveError(field.Value);
                        }
                    }
                }
            }
            finally
            {
                this.layoutDialog.ResumeLayout();
                this.layoutDialog.PerformLayout();
                this._visualErrors.EndUpdate();
            }
        }
        /// <summary>
        /// Puts the first failing check of a field into errorText and returns whether one failed;
        /// each field's checks run from the most basic, blank or missing folder, to specific files.
        /// </summary>
        private bool GetErrorText(string field, out string errorText)
        {
            errorText = null;
            switch (field)
            {
                case "Locale":
                    if (string.IsNullOrWhiteSpace(this.gameSettings.GameFolder))
                    {
                        errorText = string.Format(StringsLocale.SettingsHint_PathXNotValid, StringsLocale.DlgPaths_Game);
                    }
                    else if (!Directory.Exists(this.gameSettings.GameFolder))
                    {
                        errorText = string.Format(StringsLocale.SettingsHint_FolderXNotFound, StringsLocale.DlgPaths_Game);
                    }
                    else if (!File.Exists(GameInfoBasic.GetLocaleStringsFile(null, this.gameSettings.GameFolder, this.gameSettings.LocaleName, false)))
                    {
                        errorText = StringsLocale.SettingsHint_LocFileNotFound + Environment.NewLine + StringsLocale.SettingsHint_SelectProperLang;
                    }
                    break;
                case "InstallDir":
                    if (string.IsNullOrWhiteSpace(this.gameSettings.GameFolder))
                    {
                        errorText = StringsLocale.SettingsHint_PathNotValid;
                    }
                    else if (!Directory.Exists(this.gameSettings.GameFolder))
                    {
                        errorText = StringsLocale.SettingsHint_FolderNotFound;
                    }
                    else if (!File.Exists(Path.Combine(this.gameSettings.GameFolder, "Data/Client/ClientDeltaBuild0.package")))
                    {
                        errorText = string.Format(StringsLocale.SettingsHint_FileXNotFound, "Data/Client/ClientDeltaBuild0.package", this.gameSettings.GameFolder);
                    }
                    else if (!File.Exists(Path.Combine(this.gameSettings.GameFolder, "Data/Client/ClientFullBuild0.package")))
                    {
                        errorText = string.Format(StringsLocale.SettingsHint_FileXNotFound, "Data/Client/ClientFullBuild0.package", this.gameSettings.GameFolder);
                    }
                    break;
                case "UserPersonalDir":
                    if (string.IsNullOrWhiteSpace(this.gameSettings.DocsFolder))
                    {
                        errorText = StringsLocale.SettingsHint_PathNotValid;
                    }
                    else if (!Directory.Exists(this.gameSettings.DocsFolder))
                    {
                        errorText = StringsLocale.SettingsHint_FolderNotFound;
                    }
                    break;
                // The save folder depends on the documents folder, so the documents folder is
                // checked first and reported under its own label.
                case "UserDataDir":
                    if (string.IsNullOrWhiteSpace(this.gameSettings.DocsFolder))
                    {
                        errorText = string.Format(StringsLocale.SettingsHint_PathXNotValid, StringsLocale.DlgPaths_DocsPath);
                    }
                    else if (!Directory.Exists(this.gameSettings.DocsFolder))
                    {
                        errorText = string.Format(StringsLocale.SettingsHint_FolderXNotFound, StringsLocale.DlgPaths_DocsPath);
                    }
                    else if (!Directory.Exists(this.gameSettings.SaveFolder))
                    {
                        errorText = StringsLocale.SettingsHint_FolderNotFound + Environment.NewLine + StringsLocale.SettingsHint_SelectProperLang;
                    }
                    break;
            }
            return errorText != null;
        }

        /// <summary>
        /// An install location paired with a locale name.
        /// </summary>
        private class GameProfile
        {
            public string Locale { get; set; }
            public string Location { get; set; }

            public static GameProfile Default()
            {
                // Reads the Base edition's install folder, with trailing separators trimmed, and
                // its locale as given.
                GameInfoBasic info = new GameInfoBasic(GameInfoProduct.Base);
                GameProfile profile = new GameProfile();
                profile.Location = info.InstallDir?.TrimEnd('\\', '/');
                profile.Locale = info.Locale;
                return profile;
            }
            /// <summary>
            /// Runs a synchronous search; an empty folder result becomes the default Program Files
            /// install path, and an empty locale becomes en_US.
            /// </summary>
            public static GameProfile Detect(GameFinderSearchOptions searchOptions = GameFinderSearchOptions.Default)
            {
                GameFinder detector = new GameFinder();

                string installDir = detector.Find(searchOptions);
                string locale = detector.GetLocale(installDir);
                if (installDir == "")
                {
                    installDir = Path.Combine(Environment.Is64BitOperatingSystem
                        ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)
                        : Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Origin Games", "The Sims 4");
                }
                if (locale == "")
                {
                    locale = "en_US";
                }
                return new GameProfile()
                {
                    Location = installDir,
                    Locale = locale
                };
            }
        }

        /// <summary>
        /// FindCore treats 0 the same as Quick | Deep, so both searches run.
        /// </summary>
        [Flags]
        private enum GameFinderSearchOptions {
            Default = 0, // Quick + Deep
            Quick = 1, // Quick
            Deep = 2
        }
        /// <summary>
        /// SkipFileLength counts files without checking that they are non-empty. SkipLauncher
        /// changes both the deep-search file pattern and the Game/Bin checks in ValidatePath.
        /// </summary>
        [Flags]
        private enum GameFinderValidationOptions {
            None = 0,
            SkipFileLength = 1,
            SkipLauncher = 2
        }
        /// <summary>
        /// Locates game installs and reads their locale. Instances hold only the validation
        /// options, so each caller here creates its own.
        /// </summary>
        private class GameFinder
        {
            /// <summary>
            /// The default sets SkipLauncher, so deep searches match client delta packages rather
            /// than executables.
            /// </summary>
            private GameFinderValidationOptions _validationOptions = GameFinderValidationOptions.SkipLauncher;

            /// <summary>
            /// Cancellation is tested once every six paths in the deep searches (the counter must
            /// exceed 5), limiting token checks in tight enumeration loops.
            /// </summary>
            private const int CANCEL_CHECK_INTERVAL = 5;
            /// <summary>
            /// Passed as the depth limit to IOHelper.EnumerateFilesSafe.
            /// </summary>
            private const int SEARCH_DEPTH_MAX = 20;


            // Properties
            public GameFinderValidationOptions ValidationOptions { get => this._validationOptions; set => this._validationOptions = value; }


            // Methods
            public bool CheckPath(string path)
            {
                // Uses this instance's validation options.
                return ValidatePath(path, this._validationOptions);
            }

            /// <summary>
            /// Synchronous search with no way to cancel.
            /// </summary>
            public string Find(GameFinderSearchOptions searchOptions = GameFinderSearchOptions.Default, string lastPath = null)
            {
                return this.FindCore(searchOptions, lastPath, CancellationToken.None);
            }

            public string QuickSearch(string lastPath = null)
            {
                // Returns an empty string when no install is found.
                return this.QuickSearchCore(out string result, lastPath, CancellationToken.None) ? result : string.Empty;
            }
            public bool QuickSearch(out string result, string lastPath = null)
            {
                return this.QuickSearchCore(out result, lastPath, CancellationToken.None);
            }

            /// <summary>
            /// Uses DeepSearchCore, which stops at the first valid install, unlike FindCore, which
            /// uses DeepSearchCore2 and returns the newest.
            /// </summary>
            public string DeepSearch(string lastPath = null)
            {
                return this.DeepSearchCore(out string result, lastPath, CancellationToken.None) ? result : string.Empty;
            }
            public bool DeepSearch(out string result, string lastPath = null)
            {
                return this.DeepSearchCore(out result, lastPath, CancellationToken.None);
            }


            public async Task<string> FindAsync(GameFinderSearchOptions searchOptions = GameFinderSearchOptions.Default, string lastPath = null)
            {
                return await this.FindAsync(searchOptions, lastPath, CancellationToken.None);
            }
            public async Task<string> FindAsync(GameFinderSearchOptions searchOptions, string lastPath, CancellationToken cancellationToken)
            {
                // Runs FindCore on a task; a token already cancelled before the task starts
                // cancels it, and awaiting it then throws OperationCanceledException.
                return await Task.Factory.StartNew(() => this.FindCore(searchOptions, lastPath, cancellationToken), cancellationToken);
            }

            private string FindCore(GameFinderSearchOptions searchOptions, string lastPath,
                CancellationToken cancellationToken)
            {
                // && binds tighter than ||, so the quick search runs when enabled, and the deep
                // search runs only when enabled and the quick search found nothing.
                if ((searchOptions == 0 || (searchOptions & GameFinderSearchOptions.Quick) == GameFinderSearchOptions.Quick)
                    && this.QuickSearchCore(out string result, lastPath, cancellationToken)
                    || (searchOptions == 0 || (searchOptions & GameFinderSearchOptions.Deep) == GameFinderSearchOptions.Deep)
                    && this.DeepSearchCore2(out result, lastPath, cancellationToken))
                {
                    return result;
                }
                return string.Empty;
            }
            /// <summary>
            /// Validates every candidate from the registry and known folders and returns the one
            /// with the newest client package.
            /// </summary>
            private bool QuickSearchCore(out string result, string lastPath, CancellationToken cancellationToken)
            {
                string[] paths = GetCommonPaths();

                // A lastPath resumes after that entry; an entry not in the list gives IndexOf -1,
                // so the scan starts again from index 0.
                int loopStart = string.IsNullOrWhiteSpace(lastPath) ? 0 : Array.IndexOf(paths, lastPath) + 1;
                HashSet<string> validPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                for (; loopStart < paths.Length; loopStart++)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (ValidatePath(paths[loopStart], this._validationOptions))
                    {
                        validPaths.Add(paths[loopStart]);
                    }
                }

                if (validPaths.Count > 0)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    result = GetMostRecentItem(validPaths);
                    return true;
                }
                result = string.Empty;
                return false;
            }
            /// <summary>
            /// Stops at the first valid install: the program folders first, then every ready fixed
            /// drive with the program folders and skip list excluded.
            /// </summary>
            private bool DeepSearchCore(out string result, string lastPath, CancellationToken cancellationToken)
            {
                // Search in specified folders
                IEnumerable<string> commonAppFolders = GetCommonAppFolders();
                if (SearchFolder(commonAppFolders, out result, lastPath, cancellationToken, null))
                {
                    return true;
                }
                cancellationToken.ThrowIfCancellationRequested();

                // Search in the rest
                IEnumerable<string> drives = DriveInfo.GetDrives().Where(
                    d => d.DriveType == DriveType.Fixed && d.IsReady).Select(k => k.Name);
                string[] skipFolders = GetSkipFolders(drives);
                if (SearchFolder(drives, out result, lastPath,
                    cancellationToken, commonAppFolders.Concat(skipFolders).ToArray()))
                {
                    return true;
                }
                result = string.Empty;
                return false;
            }
            /// <summary>
            /// Collects every valid install in the program folders and returns the newest; the
            /// drives are scanned only when none was found there.
            /// </summary>
            private bool DeepSearchCore2(out string result, string lastPath, CancellationToken cancellationToken)
            {
                // Search in specified folders
                IEnumerable<string> commonAppFolders = GetCommonAppFolders();
                if (SearchAllFolders(commonAppFolders, out var paths, lastPath, cancellationToken, null))
                {
                    result = GetMostRecentItem(paths);
                    return true;
                }
                cancellationToken.ThrowIfCancellationRequested();

                // Search in the rest
                IEnumerable<string> drives = DriveInfo.GetDrives().Where(
                    d => d.DriveType == DriveType.Fixed && d.IsReady).Select(k => k.Name);
                string[] skipFolders = GetSkipFolders(drives);
                if (SearchAllFolders(drives, out paths, lastPath,
                    cancellationToken, commonAppFolders.Concat(skipFolders).ToArray()))
                {
                    result = GetMostRecentItem(paths);
                    return true;
                }
                result = string.Empty;
                return false;
            }

            // Prepare
            string[] GetSkipFolders(IEnumerable<string> drives)
            {
                List<string> skipFolders = new List<string>(10);
                skipFolders.Add(Environment.GetFolderPath(Environment.SpecialFolder.Windows));
                skipFolders.Add(Environment.GetFolderPath(Environment.SpecialFolder.Windows) + ".OLD");
                skipFolders.Add(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                // A failure while listing profiles only drops those entries; the rest of the list
                // is still built.
                try
                {
                    foreach (string path in GetNonUserProfileFolders())
                    {
                        skipFolders.Add(path);
                    }
                }
                catch
                {
                }
                try
                {
                    // The system drive root is the parent of the Windows folder, for example "C:\"
                    // for "C:\Windows".
                    string systemDrivePath = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Windows));
                    skipFolders.Add(Path.Combine(systemDrivePath, "AMD"));
                    skipFolders.Add(Path.Combine(systemDrivePath, "NVIDIA"));
                    skipFolders.Add(Path.Combine(systemDrivePath, "INTEL"));
                    skipFolders.Add(Path.Combine(systemDrivePath, "ASUS"));
                    skipFolders.Add(Path.Combine(systemDrivePath, "ACER"));
                    skipFolders.Add(Path.Combine(systemDrivePath, "BOOT"));
                    skipFolders.Add(Path.Combine(systemDrivePath, "CONFIG.MSI"));
                    skipFolders.Add(Path.Combine(systemDrivePath, "ESB"));
                    skipFolders.Add(Path.Combine(systemDrivePath, "RECOVERY"));
                }
                catch
                {
                }
                foreach (var drivePath in drives)
                {
                    skipFolders.Add(Path.Combine(drivePath, @"$Recycle.Bin"));
                    skipFolders.Add(Path.Combine(drivePath, @"System Volume Information"));
                }
                return skipFolders.ToArray();
            }
            /// <summary>
            /// Lists the direct subfolders of the folder holding the current profile, leaving out
            /// the current user's own profile and Public; the comparison is exact and
            /// case-sensitive.
            /// </summary>
            string[] GetNonUserProfileFolders()
            {
                var profile_user = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                var profile_users = Path.GetDirectoryName(profile_user);
                var profile_public = Path.Combine(profile_users, "Public");
                return Directory.EnumerateDirectories(profile_users, "*.*", SearchOption.TopDirectoryOnly)
                    .Where(k => k != profile_user && k != profile_public).ToArray();
            }

            // Core
            private string GetMostRecentItem(IEnumerable<string> folders)
            {
                // Get one with most recent time stamp
                List<Tuple<string, DateTime>> list = new List<Tuple<string, DateTime>>(folders.Count());
                // Orders candidates by the last write time of their delta package; an unreadable
                // time becomes the default DateTime, which sorts last. The callers here pass only
                // non-empty sets.
                foreach (string path in folders)
                {
                    DateTime createdTime;
                    try
                    {
                        createdTime = File.GetLastWriteTime(Path.Combine(path, "Data/Client/ClientDeltaBuild0.package"));
                    }
                    catch
                    {
                        createdTime = default;
                    }
                    list.Add(new Tuple<string, DateTime>(path, createdTime));
                }

                // Sorting descending by time gives the newest first; OrderByDescending keeps
                // enumeration order among equal times.
                return list.OrderByDescending(k => k.Item2).FirstOrDefault().Item1;
            }
            /// <summary>
            /// Each matching file is mapped to its install root two levels above its folder. For
            /// example, "D:\G\Data\Client\ClientDeltaBuild0.package" and "D:\G\Game\Bin\TS4.exe"
            /// both give "D:\G". Returns the first root that ValidatePath accepts.
            /// </summary>
            bool SearchFolder(IEnumerable<string> roots, out string result, string lastPath,
                CancellationToken cancellationToken, params string[] ignorePaths)
            {
                if (lastPath != null && string.IsNullOrWhiteSpace(lastPath))
                {
                    lastPath = null;
                }
                // Without SkipLauncher the search looks for launcher executables; with it, for the
                // delta client packages.
                string pattern = (this._validationOptions & GameFinderValidationOptions.SkipLauncher)
                    == GameFinderValidationOptions.None
                    ? "TS4*.exe" : "ClientDeltaBuild?.package";

                int cancelCheckCounter = 0;

                foreach (string root in roots)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    IEnumerable<string> stream = IOHelper.EnumerateFilesSafe(root, pattern, SEARCH_DEPTH_MAX, ignorePaths)
                        .Select(k => GetDirectoryName(k, 2));

                    // With a lastPath, everything before it within each root is skipped, and
                    // lastPath itself is skipped below, so the search resumes after it.
                    if (lastPath != null)
                    {
                        stream = stream.SkipWhile(k => k != lastPath);
                    }

                    string lastValid = null;
                    foreach (var path in stream)
                    {
                        if (++cancelCheckCounter > CANCEL_CHECK_INTERVAL)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            cancelCheckCounter = 0;
                        }

                        // Files from the same folder arrive one after another, so a root equal to
                        // the previous one is skipped instead of being validated again.
                        if (path == lastValid)
                        {
                            continue;
                        }
                        lastValid = path;

                        if (path == lastPath)
                        {
                            continue;
                        }

                        if (ValidatePath(path, this._validationOptions))
                        {
                            result = path;
                            return true;
                        }
                    }
                }
                result = string.Empty;
                return false;
            }
            /// <summary>
            /// Same walk as SearchFolder, but collects every valid root into a case-insensitive set
            /// instead of stopping at the first.
            /// </summary>
            bool SearchAllFolders(IEnumerable<string> roots, out string[] result, string lastPath,
                CancellationToken cancellationToken, params string[] ignorePaths)
            {
                if (lastPath != null && string.IsNullOrWhiteSpace(lastPath))
                {
                    lastPath = null;
                }
                string pattern = (this._validationOptions & GameFinderValidationOptions.SkipLauncher)
                    == GameFinderValidationOptions.None
                    ? "TS4*.exe" : "ClientDeltaBuild?.package";

                int cancelCheckCounter = 0;
                HashSet<string> output = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (string root in roots)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    IEnumerable<string> stream = IOHelper.EnumerateFilesSafe(root, pattern, SEARCH_DEPTH_MAX, ignorePaths)
                        .Select(k => GetDirectoryName(k, 2));

                    if (lastPath != null)
                    {
                        stream = stream.SkipWhile(k => k != lastPath);
                    }

                    string lastValid = null;
                    foreach (var path in stream)
                    {
                        if (++cancelCheckCounter > CANCEL_CHECK_INTERVAL)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            cancelCheckCounter = 0;
                        }

                        if (path == lastValid)
                        {
                            continue;
                        }
                        lastValid = path;

                        if (path == lastPath)
                        {
                            continue;
                        }

                        if (ValidatePath(path, this._validationOptions))
                        {
                            output.Add(path);
                        }
                    }
                }


                if (output.Count > 0)
                {
                    result = output.ToArray();
                    return true;
                }
                result = new string[0];
                return false;
            }

            // Getting
            private static string[] GetCommonPaths()
            {
                HashSet<string> output = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                FromRegistryMaxis(output);
                FromRegistryAppCompat(output);
                FromKnownPaths(output);

                // Filters out the blank path
                output.RemoveWhere(k => string.IsNullOrWhiteSpace(k));

                return output.ToArray();
            }
            /// <summary>
            /// A folder is valid when it has a Data/Client folder holding at least 12 files named
            /// ClientDeltaBuild? or ClientFullBuild? (non-empty unless SkipFileLength is set). With
            /// SkipLauncher, at least one of the two executables under Game/Bin must also be
            /// non-empty; without it, Game/Bin must exist as a folder. Any exception gives false.
            /// </summary>
            private static bool ValidatePath(string path, GameFinderValidationOptions validationOptions)
            {
                try
                {
                    if (Directory.Exists(path))
                    {
                        bool skipSizeCheck = (validationOptions & GameFinderValidationOptions.SkipFileLength)
                            == GameFinderValidationOptions.SkipFileLength;

                        string gamebinPath = Path.Combine(path, "Game", "Bin");
                        string clientPath = Path.Combine(path, "Data", "Client");
                        bool skipLauncherCheck = (validationOptions & GameFinderValidationOptions.SkipLauncher)
                            == GameFinderValidationOptions.SkipLauncher;

                        if ((skipLauncherCheck || Directory.Exists(gamebinPath)) && Directory.Exists(clientPath))
                        {
                            if (skipLauncherCheck)
                            {
                                int total = 0;
                                // One non-empty executable is enough; with SkipFileLength both
                                // names count without checking the files.
                                foreach (string name in new string[] { "TS4.exe", "TS4_x64.exe" })
                                {
                                    if (skipSizeCheck)
                                    {
                                        ++total;
                                        continue;
                                    }
                                    try
                                    {
                                        FileInfo file = new FileInfo(Path.Combine(gamebinPath, name));
                                        if (file.Length > 0L)
                                        {
                                            ++total;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (total == 0)
                                {
                                    return false;
                                }
                            }

                            int counts = 0;
                            // The wildcard also matches other Client…Build names, which the prefix
                            // test drops.
                            foreach (string fileFullPath in Directory.EnumerateFiles(clientPath, "Client*Build?.package"))
                            {
                                string fileName = Path.GetFileNameWithoutExtension(fileFullPath);
                                if (!(fileName.StartsWith("ClientDeltaBuild") || fileName.StartsWith("ClientFullBuild")))
                                {
                                    continue;
                                }

                                if (skipSizeCheck)
                                {
                                    ++counts;
                                    continue;
                                }
                                try
                                {
                                    FileInfo file = new FileInfo(fileFullPath);
                                    if (file.Length > 0L)
                                    {
                                        ++counts;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // For example, six delta and six full packages, all non-empty, pass;
                            // eleven files fail.
                            if (counts < 12)
                            {
                                return false;
                            }
                            return true;
                        }
                    }
                }
                catch
                {
                }
                return false;
            }

            // Support
            private static IEnumerable<string> GetCommonAppFolders()
            {
                // The set drops duplicates: on a 64-bit OS, ProgramW6432 and ProgramFiles can name
                // the same folder.
                HashSet<string> output = new HashSet<string>();

                #region --[OS Specified (Not necessary)]--------------------
                if (Environment.Is64BitOperatingSystem)
                {
                    output.Add(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));
                    output.Add(Environment.ExpandEnvironmentVariables("%ProgramW6432%"));
                }
                #endregion

                output.Add(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                output.RemoveWhere(k => string.IsNullOrWhiteSpace(k));
                return output;
            }
            /// <summary>
            /// Adds the two fixed install subfolder names under each program folder.
            /// </summary>
            private static void FromKnownPaths(HashSet<string> output)
            {
                string originPath = Path.Combine("Origin Games", "The Sims 4");
                string eaPath = Path.Combine("Electronic Arts", "The Sims 4");

                foreach (string path in GetCommonAppFolders())
                {
                    if (string.IsNullOrWhiteSpace(path))
                    {
                        continue;
                    }

                    output.Add(Path.Combine(path, originPath));
                    output.Add(Path.Combine(path, eaPath));
                }
            }

            // Registry
            private static void FromRegistryMaxis(HashSet<string> output)
            {
                // Adds the install folder value from the game's machine-wide registry key, trimmed
                // of trailing separators, from every registry view in which the key opens.
                OpenRegistryKey(RegistryHive.LocalMachine, @"Software\Maxis\The Sims 4", k =>
                {
                    if (k.GetValue("Install Dir", "") is string value && !string.IsNullOrWhiteSpace(value))
                    {
                        output.Add(value.TrimEnd('\\', '/'));
                    }
                });
            }
            private static void FromRegistryAppCompat(HashSet<string> output)
            {
                // Value names in this per-user store are full executable paths. A launcher name
                // whose parent folders are Bin and then Game yields the folder above Game; for
                // example "D:\G\Game\Bin\TS4_x64.exe" adds "D:\G".
                OpenRegistryKey(RegistryHive.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Compatibility Assistant\Store", k =>
                {
                    var names = k.GetValueNames();
                    foreach (string name in names)
                    {
                        if (name.EndsWith("TS4_x64.exe", StringComparison.OrdinalIgnoreCase)
                            || name.EndsWith("TS4.exe", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                if (string.Equals(Path.GetFileName(GetDirectoryName(name)), "Bin", StringComparison.OrdinalIgnoreCase)
                                    && string.Equals(Path.GetFileName(GetDirectoryName(name, 1)), "Game", StringComparison.OrdinalIgnoreCase))
                                {
                                    output.Add(GetDirectoryName(name, 2));
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                });
            }

            // Locale
            public string GetLocale(string path, string defaultLocale = "en_US")
            {
                // A blank path returns defaultLocale. Otherwise the plist and ini probes are tried
                // first, then the registry Locale values and the strings packages in Data/Client
                // are combined.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    string locale;
                    try
                    {
                        // probe version plist
                        if (ReadLocaleMac(path, out locale))
                        {
                            return locale;
                        }
                        if (ReadLocaleIni(path, out locale))
                        {
                            return locale;
                        }
                    }
                    catch
                    {
                    }

                    string[] localesFromRegistry = ReadLocaleReg();

                    HashSet<string> locales = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    try
                    {
                        foreach (string fileName in Directory.EnumerateFiles(Path.Combine(path, "Data", "Client"), "Strings_???_??.package"))
                        {
                            // "Strings_" is eight characters, so the three-letter tag starts at
                            // index 8; for example, "Strings_FRE_FR.package" gives "FRE", which
                            // LocaleCodes turns into a locale name.
                            string localeTag = Path.GetFileName(fileName).Substring(8, 3);
                            locales.Add(LocaleCodes.GetName(LocaleCodes.GetCodeFromISO(localeTag), false));
                        }
                    }
                    catch
                    {
                    }

                    if (locales.Count > 0)
                    {
                        // A registry locale that also has a strings package wins, else the first
                        // registry locale; a single package locale is used only when the registry
                        // has none. With several packages and no registry value, defaultLocale is
                        // returned.
                        locale = localesFromRegistry.FirstOrDefault(k => locales.Contains(k))
                            ?? localesFromRegistry.FirstOrDefault();

                        if (locale != null)
                        {
                            defaultLocale = locale;
                        }
                        else if (locales.Count == 1)
                        {
                            defaultLocale = locales.FirstOrDefault();
                        }
                    }
                    else if (localesFromRegistry.Length > 0)
                    {
                        defaultLocale = localesFromRegistry[0];
                    }
                }
                return defaultLocale;
            }
            /// <summary>
            /// Applies only when path ends in a folder named Contents. Reads installer.plist from
            /// that folder's parent and takes the string element that follows the "Locale" key in
            /// the top dict; any failure gives "" and false.
            /// </summary>
            private static bool ReadLocaleMac(string path, out string locale)
            {
                try
                {
                    if (Path.GetFileName(path) == "Contents")
                    {
                        var files = XmlHelper.SafeLoadXml(Path.Combine(GetDirectoryName(path), "installer.plist"), null);
                        XElement node = files?.Element("dict")?.Elements("key")?.FirstOrDefault(k => k.Value == "Locale")?.ElementsAfterSelf()?.FirstOrDefault();
                        if (node?.Name == "string")
                        {
                            locale = node.Value;
                            return true;
                        }
                    }
                }
                catch
                {
                }

                locale = "";
                return false;
            }
            /// <summary>
            /// Looks in Game/Bin for the ini file and scans the lines after the fixed section
            /// header for a "Language" key, stopping at the next line that starts with '['.
            /// </summary>
            private static bool ReadLocaleIni(string path, out string locale)
            {
                try
                {
                    string iniFile = Path.Combine(path, "Game", "Bin", "RldOrigin.ini");
                    if (File.Exists(iniFile))
                    {
                        var lines = File.ReadAllLines(iniFile);
                        for (int i = 0; i < lines.Length; ++i)
                        {
                            if (lines[i].Trim() == "[Origin]")
                            {
                                bool breakLine = false;
                                for (int j = i + 1; j < lines.Length; ++j)
                                {
                                    if (lines[j].StartsWith("["))
                                    {
                                        breakLine = true;
                                        break;
                                    }

                                    var blocks = lines[j].Split(new char[] { '=' }, 2);
                                    if (blocks.Length > 1 && blocks[0].Trim() == "Language")
                                    {
                                        locale = blocks[1].Trim();
                                        return false;
                                    }
                                }
                                if (breakLine)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                locale = "";
                return false;
            }
            /// <summary>
            /// Collects the Locale value from the game's registry key in every view in which the
            /// key opens, case-insensitive, without blanks.
            /// </summary>
            private static string[] ReadLocaleReg()
            {
                HashSet<string> locales = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                OpenRegistryKey(RegistryHive.LocalMachine, @"Software\Maxis\The Sims 4", k =>
                {
                    locales.Add(k.GetValue("Locale") as string);
                });
                locales.RemoveWhere(k => string.IsNullOrWhiteSpace(k));
                return locales.ToArray();
            }

            /// <summary>
            /// Calls func once for each registry view in which the key opens: the 64-bit and then
            /// the 32-bit view on a 64-bit OS, only the 32-bit view otherwise. Errors raised while
            /// opening are swallowed and the next view is tried, while an error raised by func
            /// itself is not caught, because the filter is then false. The key is opened read-only.
            /// </summary>
            private static void OpenRegistryKey(RegistryHive baseHive, string key, Action<Microsoft.Win32.RegistryKey> func)
            {
                if (func == null)
                {
                    return;
                }

                foreach (RegistryView view in Environment.Is64BitOperatingSystem
                    ? new RegistryView[] { RegistryView.Registry64, RegistryView.Registry32 }
                    : new RegistryView[] { RegistryView.Registry32 })
                {
                    bool continueToNext = true;
                    try
                    {
                        using (var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(baseHive, view))
                        using (var subKey = baseKey?.OpenSubKey(key, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey))
                        {
                            if (subKey != null)
                            {
                                continueToNext = false;
                                func(subKey);
                            }
                        }
                    }
                    catch when (continueToNext)
                    {
                    }
                }
            }

            // Tools
            private static string GetDirectoryName(string path, int depth = 0)
            {
                // Returns the folder of path, raised by depth further levels. For example, with
                // depth 2, "D:\G\Data\Client\x.package" gives "D:\G".
                string dir = Path.GetDirectoryName(path);
                if (path != "")
                {
                    string prev = dir;
                    while (depth-- > 0)
                    {
                        dir = Path.GetDirectoryName(dir);
                        if (dir == "")
                        {
                            break;
                        }
                        prev = dir;
                    }
                    return prev;
                }
                return dir;
            }
        }

        #endregion Paths and Locale

        #endregion Core


        #region Links

        /// <summary>
        /// The reports dialog is modal over this page; it and its SnapController are disposed when
        /// it closes.
        /// </summary>
        private void linkAppReports_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var formComponent = new AppReportsForm())
            using (new SnapController(formComponent))
            {
                formComponent.ShowDialog(this);
            }
        }

        private void linkAdvanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        #endregion Links


        #region Visual Errors

        /// <summary>
        /// Used only by ToolTip_Reposition to move the error tooltip's window.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "MoveWindow")]
        private static extern bool MoveWindow(IntPtr h, int x, int y, int width, int height, bool redraw);

        // Errors
        private bool _toolTip_Reposionned;
        /// <summary>
        /// Themed renderers for the tooltip body and title, created on first use and reused for
        /// later draws.
        /// </summary>
        private VisualStyleRenderer _toolTip_Renderer1;
        private VisualStyleRenderer _toolTip_Renderer2;
        /// <summary>
        /// Cached lookup of ToolTip's non-public Handle property, used to reach the tooltip window.
        /// </summary>
        private System.Reflection.PropertyInfo _toolTip_Handle;

        /// <summary>
        /// Creates the error painter on first use, bound to layoutDialog.
        /// </summary>
        private void EnsureVisual()
        {
            if (this._visualErrors == null)
            {
                this._visualErrors = new VisualErrors(this.layoutDialog);
            }
        }

        /// <inheritdoc cref="VisualErrors.SetError(Control, VisualErrorGravity, string, bool)"/>
        private void SetError(Control control, string errorText = null, bool repaint = false)
        {
            // After marking the control, looks at the last layout column of the control's row.
            // When that cell is empty, a square icon as tall as the install text box's client area
            // is placed there, and the tooltip text goes on the icon. An icon already in the cell
            // is reused.
            this.EnsureVisual();

            this._visualErrors.SetError(control, this.GetErrorGravity(control), errorText, repaint);

            var cellPos = this.layoutDialog.GetCellPosition(control);
            int popupColumn = this.layoutDialog.ColumnCount - 1;
            var popupControl = this.layoutDialog.GetControlFromPosition(popupColumn, cellPos.Row);
            if (popupControl == null || popupControl == control)
            {
                var errorControl = this._visualErrors.CreateVisualErrorControl(control);
                errorControl.Size = new Size(this.textInstallDir.ClientSize.Height, this.textInstallDir.ClientSize.Height);
                this.layoutDialog.Controls.Add(errorControl);
                this.layoutDialog.SetCellPosition(errorControl, new TableLayoutPanelCellPosition(popupColumn, cellPos.Row));
                popupControl = errorControl;
            }
            if (popupControl != null)
            {
                this.errorToolTip.SetToolTip(popupControl, errorText);
            }
        }
        /// <inheritdoc cref="VisualErrors.RemoveError(Control, bool)"/>
        private void RemoveError(Control control, bool repaint = false)
        {
            // Removes whatever sits in the last column of the control's row, unless that is the
            // control itself.
            this.EnsureVisual();

            this._visualErrors.RemoveError(control, repaint);

            var cellPos = this.layoutDialog.GetCellPosition(control);
            int popupColumn = this.layoutDialog.ColumnCount - 1;
            var popupControl = this.layoutDialog.GetControlFromPosition(popupColumn, cellPos.Row);
            if (popupControl != null && popupControl != control)
            {
                this.layoutDialog.Controls.Remove(popupControl);
            }
        }
        /// <inheritdoc cref="VisualErrors.Clear(bool)"/>
        private void ClearErrors(bool repaint = false)
        {
            // Clears all marks and tooltip texts but leaves icon controls in the layout;
            // ValidateValues then removes the icons of fields that pass and reuses those of fields
            // that still fail.
            this.EnsureVisual();

            this._visualErrors.Clear(repaint);
            this.errorToolTip.RemoveAll();
        }

        /// <summary>
        /// Editors other than the locale box give High gravity (red), the locale box and check-only
        /// controls give Low (dark orange), and anything else gives Undetermined (black).
        /// </summary>
        private VisualErrorGravity GetErrorGravity(Control control)
        {
            if (_editableControls.Contains(control))
            {
                return control != this.choicesLocale
                    ? VisualErrorGravity.High : VisualErrorGravity.Low;
            }
            if (_checkableControls.Contains(control))
            {
                return VisualErrorGravity.Low;
            }
            return VisualErrorGravity.Undetermined;
        }

        /// <summary>
        /// Draws themed when visual styles define the tooltip element, falling back to classic
        /// drawing when they do not or when the themed renderers cannot be made. The window is
        /// moved only on the first draw after each popup.
        /// </summary>
        private void ErrorToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            var toolTip = (ToolTip)sender;

            if (VisualStyleRenderer.IsSupported
                && VisualStyleRenderer.IsElementDefined(VisualStyleElement.ToolTip.Standard.Normal))
            {
                if (!this.ToolTip_RenderThemed(toolTip, e))
                {
                    ToolTip_RenderClassic(toolTip, e);
                }
            }
            else
            {
                ToolTip_RenderClassic(toolTip, e);
            }

            if (!_toolTip_Reposionned)
            {
                _toolTip_Reposionned = true;
                ToolTip_Reposition(toolTip, e);
            }
        }
        /// <summary>
        /// Resets the flag so the next draw moves the newly shown tooltip.
        /// </summary>
        private void ErrorToolTip_Popup(object sender, PopupEventArgs e)
        {
            this._toolTip_Reposionned = false;
        }

        /// <summary>
        /// Creates any missing renderers and returns whether the ones needed for this tooltip, the
        /// title renderer included when there is a title, exist.
        /// </summary>
        private bool EnsureToolTipRenderers(bool hasTitle)
        {
            if (this._toolTip_Renderer1 == null && VisualStyleRenderer.IsElementDefined(VisualStyleElement.ToolTip.StandardTitle.Normal))
            {
                this._toolTip_Renderer1 = new VisualStyleRenderer(VisualStyleElement.ToolTip.Standard.Normal);
            }
            if (hasTitle && this._toolTip_Renderer2 == null && VisualStyleRenderer.IsElementDefined(VisualStyleElement.ToolTip.StandardTitle.Normal))
            {
                this._toolTip_Renderer2 = new VisualStyleRenderer(VisualStyleElement.ToolTip.StandardTitle.Normal);
            }
            return this._toolTip_Renderer1 != null && (!hasTitle || this._toolTip_Renderer2 != null);
        }
        /// <summary>
        /// Stacks the title above the body and centres the pair. For example, with 200x60 bounds, a
        /// 16 px tall title and a 120x20 body, both are moved 40 px right, the title 12 px down,
        /// and the body 12 + 16 = 28 px down. Returns false when the renderers are missing.
        /// </summary>
        private bool ToolTip_RenderThemed(ToolTip toolTip, DrawToolTipEventArgs e)
        {
            bool hasTitle = !string.IsNullOrEmpty(toolTip.ToolTipTitle);
            if (!this.EnsureToolTipRenderers(hasTitle))
            {
                return false;
            }

            var bodyRenderer = this._toolTip_Renderer1;
            bodyRenderer.DrawBackground(e.Graphics, e.Bounds);

            Rectangle textBounds = e.Bounds;
            TextFormatFlags flags = TextFormatFlags.HidePrefix | TextFormatFlags.NoPadding;

            Rectangle bodyTextBounds = bodyRenderer.GetTextExtent(e.Graphics, e.Bounds, e.ToolTipText, flags);
            Rectangle titleTextBounds;
            if (hasTitle)
            {
                var titleRenderer = this._toolTip_Renderer2;
                titleTextBounds = titleRenderer.GetTextExtent(e.Graphics, e.Bounds, toolTip.ToolTipTitle, flags);
                titleTextBounds.Offset((textBounds.Width - bodyTextBounds.Width) / 2,
                    (textBounds.Height - titleTextBounds.Height - bodyTextBounds.Height) / 2);
            }
            else
            {
                titleTextBounds = Rectangle.Empty;
            }

            bodyTextBounds.Offset((textBounds.Width - bodyTextBounds.Width) / 2,
                (textBounds.Height - titleTextBounds.Height - bodyTextBounds.Height) / 2 + titleTextBounds.Height);
            if (hasTitle)
            {
                this._toolTip_Renderer2.DrawText(e.Graphics, titleTextBounds, toolTip.ToolTipTitle, false, flags);
            }

            bodyRenderer.DrawText(e.Graphics, bodyTextBounds, e.ToolTipText, false, flags);
            return true;
        }
        /// <summary>
        /// Draws the default background and border, then the title in a bold copy of the tooltip
        /// font and the body beneath it, both starting at the x offset computed from the body
        /// width. The bold font is disposed in the finally block.
        /// </summary>
        private void ToolTip_RenderClassic(ToolTip toolTip, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();

            Font titleFont = null;
            try
            {
                bool hasTitle = !string.IsNullOrEmpty(toolTip.ToolTipTitle);
                var flags = TextFormatFlags.HidePrefix;
                var bodyTextSize = TextRenderer.MeasureText(e.ToolTipText, e.Font, e.Bounds.Size, flags);
                Size titleTextSize;

                if (hasTitle)
                {
                    titleFont = new Font(e.Font, e.Font.Style | FontStyle.Bold);
                    titleTextSize = TextRenderer.MeasureText(toolTip.ToolTipTitle, titleFont, e.Bounds.Size, flags);
                }
                else
                {
                    titleTextSize = Size.Empty;
                }

                // For example, with 200x60 bounds, a 120x20 body and a 16 px title, startX is 40
                // and startY is 12, so the body starts at y = 28.
                var startX = (e.Bounds.Width - bodyTextSize.Width) / 2;
                var startY = (e.Bounds.Height - titleTextSize.Height - bodyTextSize.Height) / 2;

                if (hasTitle)
                {
                    new DrawToolTipEventArgs(e.Graphics, e.AssociatedWindow, e.AssociatedControl,
                        new Rectangle(e.Bounds.X + startX, e.Bounds.Y + startY, bodyTextSize.Width, titleTextSize.Height),
                        toolTip.ToolTipTitle, toolTip.BackColor, toolTip.ForeColor, titleFont).DrawText(flags);
                }
                new DrawToolTipEventArgs(e.Graphics, e.AssociatedWindow, e.AssociatedControl,
                    new Rectangle(e.Bounds.X + startX, e.Bounds.Y + startY + titleTextSize.Height, bodyTextSize.Width, bodyTextSize.Height),
                    e.ToolTipText, toolTip.BackColor, toolTip.ForeColor, e.Font).DrawText(flags);
            }
            finally
            {
                titleFont?.Dispose();
            }
        }

        /// <summary>
        /// Places the tooltip below the associated control with their right edges aligned, then
        /// keeps it inside the screen's working area.
        /// </summary>
        private void ToolTip_Reposition(ToolTip toolTip, DrawToolTipEventArgs e)
        {
            // The tooltip window is moved with Win32 MoveWindow: Windows only.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            if (_toolTip_Handle == null)
            {
                // Handle is not public on ToolTip, so it is read through reflection once and
                // cached.
                this._toolTip_Handle = toolTip.GetType().GetProperty("Handle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            }

            IntPtr handle = (IntPtr)this._toolTip_Handle.GetValue(toolTip);
            Control refControl = e.AssociatedControl;

            var tooltipBounds = e.Bounds;
            // Converted to screen coordinates through the control's parent, since the control's
            // own bounds are in parent coordinates.
            tooltipBounds.Offset(refControl.Parent.PointToScreen(new Point(refControl.Right - tooltipBounds.Width, refControl.Bottom)));

            var screen = Screen.FromHandle(handle);
            // Left and top are clamped first, then right and bottom, so a tooltip larger than the
            // working area ends up aligned to the right and bottom edges. For example, with a
            // working area from 0 to 1920 and a 300 px tooltip at x 1800, x becomes 1620.
            int posX = tooltipBounds.Left < screen.WorkingArea.X ? screen.WorkingArea.Left : tooltipBounds.Left;
            int posY = tooltipBounds.Top < screen.WorkingArea.Y ? screen.WorkingArea.Top : tooltipBounds.Top;
            posX = posX + tooltipBounds.Width > screen.WorkingArea.Right ? screen.WorkingArea.Right - tooltipBounds.Width : posX;
            posY = posY + tooltipBounds.Height > screen.WorkingArea.Bottom ? screen.WorkingArea.Bottom - tooltipBounds.Height : posY;

            _ = MoveWindow(handle, posX, posY,
                tooltipBounds.Width, tooltipBounds.Height, false);
        }


        /// <summary>
        /// Selects the default colour of an error mark: High red, Low dark orange, Undetermined
        /// black.
        /// </summary>
        private enum VisualErrorGravity {
            Undetermined,
            Low,
            High
        }
        /// <summary>
        /// Paints a coloured band around each marked child of the container from the container's
        /// Paint event, which is hooked only while at least one error exists. BeginUpdate and
        /// EndUpdate batch the repaints.
        /// </summary>
        private class VisualErrors : IDisposable
        {
            /// <summary>
            /// Per-control error record; its event handlers ask the painter to repaint when the
            /// control moves, resizes, changes parent or visibility, and remove the mark when the
            /// control is disposed.
            /// </summary>
            protected class ErrorInfo : IDisposable
            {
                private readonly VisualErrors _provider;

                public ErrorInfo(VisualErrors provider, Control control, VisualErrorGravity errorGravity, Color color, string errorText)
                {
                    this._provider = provider ?? throw new ArgumentNullException(nameof(provider));

                    this.Control = control;
                    this.ErrorGravity = errorGravity;
                    // An explicit colour wins over the gravity colour.
                    this.Color = !color.IsEmpty ? color
                        : errorGravity == VisualErrorGravity.High ? Color.Red
                        : errorGravity == VisualErrorGravity.Low ? Color.DarkOrange
                        : Color.Black;
                    this.ErrorText = errorText;
                    this.Brush = null;

                    control.HandleCreated += OnCreateHandle;
                    control.HandleDestroyed += OnDestroyHandle;
                    control.LocationChanged += this.OnBoundChanged;
                    control.SizeChanged += this.OnBoundChanged;
                    control.ParentChanged += this.OnVisibleChanged;
                    control.VisibleChanged += this.OnVisibleChanged;
                    control.Disposed += this.OnDisposed;
                }
                public ErrorInfo(VisualErrors provider, Control control, VisualErrorGravity errorGravity, string errorText)
                    : this(provider, control, errorGravity, Color.Empty, errorText)
                {
                }
                public ErrorInfo(VisualErrors provider, Control control, Color color, string errorText)
                    : this(provider, control, VisualErrorGravity.Undetermined, color, errorText)
                {
                }

                public Control Control { get; private set; }
                public VisualErrorGravity ErrorGravity { get; set; }
                public Color Color { get; set; }
                public string ErrorText { get; set; }

                /// <summary>
                /// Assigned on first paint by GetCachedBrush.
                /// </summary>
                public CachedBrush Brush { get; internal set; }

                private void OnCreateHandle(object sender, EventArgs e)
                {
                }
                private void OnDestroyHandle(object sender, EventArgs e)
                {
                }
                /// <summary>
                /// A disposed control loses its mark, and the container is repainted.
                /// </summary>
                private void OnDisposed(object sender, EventArgs e)
                {
                    this._provider.RemoveError(this.Control, true);
                }
                private void OnBoundChanged(object sender, EventArgs e)
                {
                    this._provider.Update();
                }
                private void OnVisibleChanged(object sender, EventArgs e)
                {
                    this._provider.Update();
                }

                /// <summary>
                /// Unhooks the control's events and releases the brush when its use count drops to
                /// zero; shared stock brushes (count -1) are never disposed.
                /// </summary>
                public void Dispose()
                {
                    if (this.Control != null)
                    {
                        this.Control.HandleCreated -= OnCreateHandle;
                        this.Control.HandleDestroyed -= OnDestroyHandle;
                        this.Control.LocationChanged -= this.OnBoundChanged;
                        this.Control.SizeChanged -= this.OnBoundChanged;
                        this.Control.ParentChanged -= this.OnVisibleChanged;
                        this.Control.VisibleChanged -= this.OnVisibleChanged;
                        this.Control.Disposed -= this.OnDisposed;
                        this.Control = null;
                    }

                    if (!this.Color.IsEmpty)
                    {
                        this.Color = Color.Empty;
                    }

                    if (this.Brush != null && this.Brush.UsageCount != -1 && --this.Brush.UsageCount == 0)
                    {
                        this.Brush.Dispose();
                    }
                    this.ErrorText = null;
                }
            }
            /// <summary>
            /// Reference-counted wrapper around a SolidBrush. A UsageCount of -1 marks a shared
            /// stock brush that Dispose leaves alone; other counts never go below zero.
            /// </summary>
            protected class CachedBrush : IDisposable
            {
                private static CachedBrush _blackBrush;
                private static CachedBrush _redBrush;
                private static CachedBrush _orangeBrush;

                private SolidBrush _brush;
                private int _usageCount;

                /// <summary>
                /// Created on first use around the framework's stock brush and marked -1, so
                /// disposing the wrapper never disposes the shared brush.
                /// </summary>
                public static CachedBrush BlackBrush
                {
                    get
                    {
                        var item = _blackBrush;

                        if (item == null)
                        {
                            item = new CachedBrush(Brushes.Black as SolidBrush);
                            item._usageCount = -1;
                            _blackBrush = item;
                        }
                        return item;
                    }
                }
                public static CachedBrush RedBrush
                {
                    get
                    {
                        var item = _redBrush;

                        if (item == null)
                        {
                            item = new CachedBrush(Brushes.Red as SolidBrush);
                            item._usageCount = -1;
                            _redBrush = item;
                        }
                        return item;
                    }
                }
                public static CachedBrush OrangeBrush
                {
                    get
                    {
                        var item = _orangeBrush;

                        if (item == null)
                        {
                            item = new CachedBrush(Brushes.DarkOrange as SolidBrush);
                            item._usageCount = -1;
                            _orangeBrush = item;
                        }
                        return item;
                    }
                }

                /// <summary>
                /// A new wrapper starts with one user, or as a -1 stock wrapper when isKnownColor
                /// is set.
                /// </summary>
                public CachedBrush(SolidBrush brush, bool isKnownColor = false)
                {
                    this._brush = brush;
                    this._usageCount = isKnownColor ? -1 : 1;
                }

                public SolidBrush Brush { get => this._brush; internal set => this._brush = value; }
                public int UsageCount
                {
                    get => this._usageCount;
                    // Ignored on stock wrappers, so decrements leave -1 unchanged; other values
                    // are floored at zero.
                    internal set
                    {
                        if (this._usageCount >= 0)
                        {
                            this._usageCount = Math.Max(0, value);
                        }
                    }
                }

                /// <summary>
                /// Disposes only owned brushes, then marks the wrapper -1 so a second Dispose does
                /// nothing.
                /// </summary>
                public void Dispose()
                {
                    if (this._brush != null && this._usageCount != -1)
                    {
                        this._brush.Dispose();
                        this._brush = null;
                        this._usageCount = -1;
                    }
                }
            }

            private Control _containerControl;
            /// <summary>
            /// The marked controls, each mapped to its error record.
            /// </summary>
            private Dictionary<Control, ErrorInfo> _errorControls;
            /// <summary>
            /// Brush wrappers keyed by colour.
            /// </summary>
            private Dictionary<Color, CachedBrush> _cachedBrushes;

            /// <summary>
            /// Nesting depth of BeginUpdate; repaints are held while it is above zero.
            /// </summary>
            private int _updateCounter;

            /// <summary>
            /// Disposing the container disposes this painter.
            /// </summary>
            public VisualErrors(Control containerControl)
            {
                this._containerControl = containerControl ?? throw new ArgumentNullException(nameof(containerControl));
                this._containerControl.Disposed += _containerControl_Disposed;
            }

            /// <summary>
            /// Replacing the container moves the Disposed and Paint subscriptions to the new one;
            /// null is rejected.
            /// </summary>
            public Control ContainerControl
            {
                get => this._containerControl;
                private set
                {
                    if (value != this._containerControl)
                    {
                        if (value == null)
                        {
                            throw new ArgumentNullException(nameof(value));
                        }
                        if (value == this._containerControl)
                        {
                            return;
                        }

                        this._containerControl.Disposed -= this._containerControl_Disposed;
                        this.DetachEvent(this._containerControl, true);

                        this._containerControl = value;
                        this._containerControl.Disposed -= this._containerControl_Disposed;
                        this._containerControl.Disposed += this._containerControl_Disposed;
                        this.AttachEvent(this._containerControl, true);
                    }
                }
            }
            public bool HasErrors => this._errorControls?.Count > 0;

            private void _containerControl_Disposed(object sender, EventArgs e)
            {
                this.Dispose();
            }

            private void OnContainerControlPaint(object sender, PaintEventArgs e)
            {
                this.OnPaint(e);
            }
            /// <summary>
            /// Runs before the children paint over their own areas. Each visible, handle-created,
            /// direct child with a mark gets its bounds filled after growing them by 2 px on every
            /// side, leaving a 2-pixel band around it. For example, a 459x20 control at (76,185)
            /// fills 463x24 from (74,183). A failure on one item skips only that item.
            /// </summary>
            protected virtual void OnPaint(PaintEventArgs e)
            {
                foreach (var errItem in this._errorControls)
                {
                    try
                    {
                        var control = errItem.Key;
                        if (!control.IsHandleCreated || !control.Visible || (control.Parent != this._containerControl))
                        {
                            continue;
                        }

                        var errRect = control.Bounds;
                        errRect.Inflate(2, 2);
                        if (this.GetCachedBrush(errItem.Value) == null)
                        {
                            continue;
                        }

                        e.Graphics.FillRectangle(this.GetCachedBrush(errItem.Value), errRect);
                    }
                    catch
                    {
                    }
                }
            }
            /// <summary>
            /// Reuses the record's brush when it has one; otherwise takes one from the colour cache
            /// or creates it and stores it on the record. Returns the underlying SolidBrush.
            /// </summary>
            private Brush GetCachedBrush(ErrorInfo errorItem)
            {
                var item = errorItem.Brush;
                if (item == null)
                {
                    if (this._cachedBrushes == null)
                    {
                        this._cachedBrushes = new Dictionary<Color, CachedBrush>();
                    }
                    if (!this._cachedBrushes.TryGetValue(errorItem.Color, out item) || item == null)
                    {
                        if (errorItem.Color.IsEmpty)
                        {
                            if (errorItem.ErrorGravity == VisualErrorGravity.Low)
                            {
                                item = CachedBrush.OrangeBrush;
                            }
                            else if (errorItem.ErrorGravity == VisualErrorGravity.High)
                            {
                                item = CachedBrush.RedBrush;
                            }
                            else
                            {
                                item = CachedBrush.BlackBrush;
                            }
                        }
                        else
                        {
                            item = new CachedBrush(new SolidBrush(errorItem.Color));
                        }
                        this._cachedBrushes[errorItem.Color] = item;
                    }
                    else
                    {
                        item.UsageCount++;
                    }
                    errorItem.Brush = item;
                }
                return item.Brush;
            }

            public string GetError(Control control)
            {
                return this._errorControls != null && this._errorControls.TryGetValue(control, out var errInfo)
                    ? errInfo.ErrorText : null;
            }

            public void SetError(Control control, VisualErrorGravity errorGravity, string message = null, bool repaint = false)
            {
                this.SetError(control, errorGravity, Color.Empty, message, repaint);
            }
            public void SetError(Control control, Color color, string message = null, bool repaint = false)
            {
                this.SetError(control, VisualErrorGravity.Undetermined, color, message, repaint);
            }
            /// <summary>
            /// A null control is ignored and the container itself is rejected. An existing record
            /// for the control is replaced, Paint is hooked when the first error appears, and a
            /// repaint happens only on request.
            /// </summary>
            public void SetError(Control control, VisualErrorGravity errorGravity, Color color,
                string message = null, bool repaint = false)
            {
                if (control == null)
                {
                    return;
                }
                else if (control == this._containerControl)
                {
                    throw new ArgumentException("Cannot self assign as error control.", nameof(control));
                }

                if (this._errorControls == null)
                {
                    this._errorControls = new Dictionary<Control, ErrorInfo>();
                }

                int oldCount = this._errorControls.Count;
                this._errorControls[control] = new ErrorInfo(this, control, errorGravity, color, message);

                // The count grew and is now one, so this is the first error.
                if (oldCount != this._errorControls.Count && this._errorControls.Count == 1)
                {
                    this.AttachEvent(this._containerControl);
                }

                if (repaint)
                {
                    this.Update();
                }
            }

            /// <summary>
            /// Releases the record's brush: at zero uses it is dropped from the cache and disposed.
            /// Paint is unhooked when the last error goes.
            /// </summary>
            public void RemoveError(Control control, bool repaint = false)
            {
                if (this._errorControls == null || control == null)
                {
                    return;
                }

                if (this._errorControls.TryGetValue(control, out var errInfo))
                {
                    var item = errInfo.Brush;

                    if (item != null && --item.UsageCount == 0)
                    {
                        _ = this._cachedBrushes?.Remove(errInfo.Color);
                        item.Dispose();
                    }

                    this._errorControls.Remove(control);
                    if (this._errorControls.Count == 0)
                    {
                        this.DetachEvent(this._containerControl);
                    }

                    if (repaint)
                    {
                        this.Update();
                    }
                }
            }
            /// <summary>
            /// Adds an icon named VisualErrorControl inside the control itself, unless it already
            /// has one.
            /// </summary>
            private void InsertErrorControl(Control control)
            {
                if (control.Controls["VisualErrorControl"] == null)
                {
                    control.Controls.Add(this.CreateVisualErrorControl(control));
                }
            }

            /// <summary>
            /// Builds a square icon as tall as the control's client area, placed at its right end
            /// and centred vertically within the margins. For example, a 459x20 text box with
            /// client height 16 and margin 3 gives side 16, x = 3 + 459 - 20 = 442 and y = (20 -
            /// 16) / 2 + 3 = 5.
            /// </summary>
            public Control CreateVisualErrorControl(Control control)
            {
                var controlSize = control.ClientSize;
                var parentSize = control.Size;
                int errorIconRenderSize = controlSize.Height;
                Point errorLocation = new Point(control.Margin.Left + parentSize.Width - parentSize.Height,
                    (parentSize.Height - errorIconRenderSize) / 2 + control.Margin.Top);
                Size errorSize = new Size(errorIconRenderSize, errorIconRenderSize);

                var errorControl = new ImageBox
                {
                    Name = "VisualErrorControl",
                    Anchor = AnchorStyles.Left,
                    Location = errorLocation,
                    Size = errorSize,
                    Margin = control.Margin,
                    Image = Properties.Resources.icon_validation_x32,
                    Stretch = ImageBoxStretchMode.Fit,
                    RenderQuality =
                    {
                        InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High,
                        PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality
                    }
                };

                return errorControl;
            }

            /// <summary>
            /// Empties the marks and disposes every cached wrapper, stock wrappers ignoring it;
            /// Paint is unhooked only when there were errors.
            /// </summary>
            public void Clear(bool repaint = false)
            {
                if (this._errorControls == null)
                {
                    return;
                }

                int oldCount = this._errorControls.Count;
                this._errorControls.Clear();
                if (this._cachedBrushes != null)
                {
                    foreach (var item in this._cachedBrushes)
                    {
                        item.Value.Dispose();
                    }
                    this._cachedBrushes = null;
                }

                if (oldCount > 0)
                {
                    this.DetachEvent(this._containerControl);
                    if (repaint)
                    {
                        this.Update();
                    }
                }
            }

            public bool HasError(Control control)
            {
                return this._errorControls?.TryGetValue(control, out var errInfo) ?? false;
            }

            /// <summary>
            /// Hooks Paint only while errors exist; removing the handler before adding it keeps it
            /// from being attached twice.
            /// </summary>
            private void AttachEvent(Control control, bool invalidate = false)
            {
                if (control == null)
                {
                    return;
                }

                if (this._errorControls?.Count > 0)
                {
                    control.Paint -= this.OnContainerControlPaint;
                    control.Paint += this.OnContainerControlPaint;
                    if (invalidate && control.IsHandleCreated)
                    {
                        control.Invalidate();
                    }
                }
            }
            private void DetachEvent(Control control, bool invalidate = false)
            {
                if (control == null)
                {
                    return;
                }

                control.Paint -= this.OnContainerControlPaint;
                if (invalidate && control.IsHandleCreated)
                {
                    control.Invalidate();
                }
            }

            /// <summary>
            /// Nests: only the outermost EndUpdate leads to a repaint, because Update does nothing
            /// while the counter is above zero.
            /// </summary>
            public void BeginUpdate()
            {
                this._updateCounter++;
            }
            public void EndUpdate()
            {
                if (this._updateCounter > 0)
                {
                    this._updateCounter--;
                    this.Update();
                }
                else if (this._updateCounter < 0)
                {
                    this._updateCounter = 0;
                }
            }
            /// <summary>
            /// Invalidates the container only when no batch is open and its window handle exists.
            /// </summary>
            public void Update()
            {
                if (this._updateCounter == 0 && (this._containerControl?.IsHandleCreated ?? false))
                {
                    this._containerControl.Invalidate();
                }
            }

            /// <summary>
            /// Unhooks Paint and drops the references, so this painter no longer draws anything.
            /// </summary>
            public void Dispose()
            {
                if (this._containerControl != null)
                {
                    this._containerControl.Paint -= this.OnContainerControlPaint;

                    this._containerControl = null;
                }
                if (this._errorControls != null)
                {
                    this._errorControls = null;
                }
                if (this._cachedBrushes != null)
                {
                    this._cachedBrushes = null;
                }
                GC.SuppressFinalize(this);
            }
        }

        #endregion Visual Errors






        #region Game Edition Selector

        /// <summary>
        /// CheckedChanged fires for both the radio being unchecked and the one being checked; only
        /// the checked one is forwarded, so the edition is set once per switch.
        /// </summary>
        private void choiceGameEditions_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                this.Editables_ValueChanged(sender, e);
            }
        }

        #endregion Game Edition Selector




        #region Status Message

        /// <summary>
        /// Visibility, text and an integer state for the parent's status area, as passed to
        /// SetStatusMessage.
        /// </summary>
        private class StatusStateMessage {
            public StatusStateMessage(bool show = false, string msg = null, int state = 0)
            {
                this.IsVisible = show;
                this.Text = msg;
                this.State = state;
            }

            public bool IsVisible { get; set; }
            public string Text { get; set; }
            public int State { get; set; }
        }

        #endregion Status Message


        #region Designer

        /// <summary>
        /// Owns the tooltips created in InitializeComponent; Dispose releases them.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel layoutDialog;
        private Button buttonUserDataDir;
        private TextBox textUserDataDir;
        private Button buttonUserPersonalDir;
        private TextBox textUserPersonalDir;
        private Label labelMoreInstruction;
        private Button buttonInstallDir;
        private TextBox textInstallDir;
        private ComboBox choicesLocale;
        private ComboBox choicesGame;
        private Label labelGame;
        private TableLayoutPanel layoutRowAuto;
        private CheckBox checkAutoDetect;
        private Button buttonExpand;
        private Button buttonAuto;
        private TableLayoutPanel layoutDialogHeader;
        private Label labelGameInstruction;
        private Label labelDialogDescription;
        private Button btnResetGame;
        private Button btnResetLocale;
        private Button btnResetInstallDir;
        private Button btnResetUserPersonalDir;
        private Button btnResetUserDataDir;
        private Label labelLocale;
        private Label labelLang;
        private Label labelInstallDir;
        private Label labelGamePath;
        private Label labelUserPersonalDir;
        private Label labelDocsPath;
        private Label labelUserDataDir;
        private Label labelSavePath;
        private TableLayoutPanel layoutRowFooterWarning;
        private ImageBox imNoticeIcon;
        private Label lbNoticeMessage;
        private Label lbLangDesc;
        private Label lbGamePathDesc;
        private Button buttonFind;
        private Label lbDocsPathDesc;
        private Label lbSavePathDesc;
        private ToolTip buttonToolTip;
        private SelectFolderDialog selectFolderDialog;
        private ToolTip errorToolTip;
        private FlowLayoutPanel panelSavePath;
        private FlowLayoutPanel panelDocsPath;
        private FlowLayoutPanel panelGamePath;
        private FlowLayoutPanel panelLang;
        private LinkLabel linkAppReports;
        private FlowLayoutPanel panelGamePathDesc;
        private Label lbGamePathDesc2;
        private FlowLayoutPanel panelSavePathDesc;
        private Label lbSavePathDesc2;
        private FlowLayoutPanel panelLangDesc;
        private Label lbLangDesc2;
        private FlowLayoutPanel panelGameEditions;
        private RadioButton choiceGameEditionBase;
        private RadioButton choiceGameEditionLegacy;
        private RadioButton choiceGameEditionDemo;
        private RadioButton choiceGameEditionBeta;
        private Button btnResetGameEdition;
        private ToolTip toolTip1;
        private TableLayoutPanel panelFooterLinks;
        private LinkLabel linkAdvanced;
        private RadioButton radioButton1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a table of five columns (label, stretching editor, browse button, reset button,
        /// error icon) and seventeen rows. EnabledEditableControls and SetError rely on those
        /// column positions, and the Tag strings set here are the keys that GetTagName,
        /// ConvertTagName and Editables_ValueChanged read.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsGameView));
            this.layoutDialog = new TableLayoutPanel();
            this.labelGameInstruction = new Label();
            this.lbDocsPathDesc = new Label();
            this.buttonUserDataDir = new Button();
            this.textUserDataDir = new TextBox();
            this.buttonUserPersonalDir = new Button();
            this.textUserPersonalDir = new TextBox();
            this.labelMoreInstruction = new Label();
            this.buttonInstallDir = new Button();
            this.textInstallDir = new TextBox();
            this.choicesLocale = new ComboBox();
            this.choicesGame = new ComboBox();
            this.labelGame = new Label();
            this.layoutRowAuto = new TableLayoutPanel();
            this.checkAutoDetect = new CheckBox();
            this.buttonExpand = new Button();
            this.buttonAuto = new Button();
            this.buttonFind = new Button();
            this.layoutDialogHeader = new TableLayoutPanel();
            this.labelDialogDescription = new Label();
            this.btnResetGame = new Button();
            this.btnResetLocale = new Button();
            this.btnResetInstallDir = new Button();
            this.btnResetUserPersonalDir = new Button();
            this.btnResetUserDataDir = new Button();
            this.layoutRowFooterWarning = new TableLayoutPanel();
            this.imNoticeIcon = new ImageBox();
            this.lbNoticeMessage = new Label();
            this.panelSavePath = new FlowLayoutPanel();
            this.labelSavePath = new Label();
            this.labelUserDataDir = new Label();
            this.panelDocsPath = new FlowLayoutPanel();
            this.labelDocsPath = new Label();
            this.labelUserPersonalDir = new Label();
            this.panelGamePath = new FlowLayoutPanel();
            this.labelGamePath = new Label();
            this.labelInstallDir = new Label();
            this.panelLang = new FlowLayoutPanel();
            this.labelLang = new Label();
            this.labelLocale = new Label();
            this.panelGamePathDesc = new FlowLayoutPanel();
            this.lbGamePathDesc = new Label();
            this.lbGamePathDesc2 = new Label();
            this.panelSavePathDesc = new FlowLayoutPanel();
            this.lbSavePathDesc = new Label();
            this.lbSavePathDesc2 = new Label();
            this.panelLangDesc = new FlowLayoutPanel();
            this.lbLangDesc = new Label();
            this.lbLangDesc2 = new Label();
            this.panelGameEditions = new FlowLayoutPanel();
            this.choiceGameEditionBase = new RadioButton();
            this.choiceGameEditionLegacy = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.choiceGameEditionDemo = new RadioButton();
            this.choiceGameEditionBeta = new RadioButton();
            this.btnResetGameEdition = new Button();
            this.panelFooterLinks = new TableLayoutPanel();
            this.linkAdvanced = new LinkLabel();
            this.linkAppReports = new LinkLabel();
            this.buttonToolTip = new ToolTip(this.components);
            this.selectFolderDialog = new SelectFolderDialog();
            this.errorToolTip = new ToolTip(this.components);
            this.toolTip1 = new ToolTip(this.components);
            this.layoutDialog.SuspendLayout();
            this.layoutRowAuto.SuspendLayout();
            this.layoutDialogHeader.SuspendLayout();
            this.layoutRowFooterWarning.SuspendLayout();
            ((ISupportInitialize)this.imNoticeIcon).BeginInit();
            this.panelSavePath.SuspendLayout();
            this.panelDocsPath.SuspendLayout();
            this.panelGamePath.SuspendLayout();
            this.panelLang.SuspendLayout();
            this.panelGamePathDesc.SuspendLayout();
            this.panelSavePathDesc.SuspendLayout();
            this.panelLangDesc.SuspendLayout();
            this.panelGameEditions.SuspendLayout();
            this.panelFooterLinks.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutDialog
            // 
            this.layoutDialog.AutoSize = true;
            this.layoutDialog.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.layoutDialog.ColumnCount = 5;
            this.layoutDialog.ColumnStyles.Add(new ColumnStyle());
            this.layoutDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layoutDialog.ColumnStyles.Add(new ColumnStyle());
            this.layoutDialog.ColumnStyles.Add(new ColumnStyle());
            this.layoutDialog.ColumnStyles.Add(new ColumnStyle());
            this.layoutDialog.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.layoutDialog.Controls.Add(this.labelGameInstruction, 0, 2);
            this.layoutDialog.Controls.Add(this.lbDocsPathDesc, 1, 9);
            this.layoutDialog.Controls.Add(this.buttonUserDataDir, 2, 12);
            this.layoutDialog.Controls.Add(this.textUserDataDir, 1, 12);
            this.layoutDialog.Controls.Add(this.buttonUserPersonalDir, 2, 10);
            this.layoutDialog.Controls.Add(this.textUserPersonalDir, 1, 10);
            this.layoutDialog.Controls.Add(this.labelMoreInstruction, 0, 8);
            this.layoutDialog.Controls.Add(this.buttonInstallDir, 2, 7);
            this.layoutDialog.Controls.Add(this.textInstallDir, 1, 7);
            this.layoutDialog.Controls.Add(this.choicesLocale, 1, 5);
            this.layoutDialog.Controls.Add(this.choicesGame, 1, 3);
            this.layoutDialog.Controls.Add(this.labelGame, 0, 3);
            this.layoutDialog.Controls.Add(this.layoutRowAuto, 0, 1);
            this.layoutDialog.Controls.Add(this.layoutDialogHeader, 0, 0);
            this.layoutDialog.Controls.Add(this.btnResetGame, 3, 3);
            this.layoutDialog.Controls.Add(this.btnResetLocale, 3, 5);
            this.layoutDialog.Controls.Add(this.btnResetInstallDir, 3, 7);
            this.layoutDialog.Controls.Add(this.btnResetUserPersonalDir, 3, 10);
            this.layoutDialog.Controls.Add(this.btnResetUserDataDir, 3, 12);
            this.layoutDialog.Controls.Add(this.layoutRowFooterWarning, 0, 16);
            this.layoutDialog.Controls.Add(this.panelSavePath, 0, 11);
            this.layoutDialog.Controls.Add(this.panelDocsPath, 0, 9);
            this.layoutDialog.Controls.Add(this.panelGamePath, 0, 6);
            this.layoutDialog.Controls.Add(this.panelLang, 0, 4);
            this.layoutDialog.Controls.Add(this.panelGamePathDesc, 1, 6);
            this.layoutDialog.Controls.Add(this.panelSavePathDesc, 1, 11);
            this.layoutDialog.Controls.Add(this.panelLangDesc, 1, 4);
            this.layoutDialog.Controls.Add(this.panelGameEditions, 1, 2);
            this.layoutDialog.Controls.Add(this.btnResetGameEdition, 3, 2);
            this.layoutDialog.Controls.Add(this.panelFooterLinks, 0, 15);
            this.layoutDialog.Dock = DockStyle.Fill;
            this.layoutDialog.Location = new Point(0, 0);
            this.layoutDialog.Name = "layoutDialog";
            this.layoutDialog.RowCount = 17;
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            this.layoutDialog.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.RowStyles.Add(new RowStyle());
            this.layoutDialog.Size = new Size(596, 486);
            this.layoutDialog.TabIndex = 1;
            // 
            // labelGameInstruction
            // 
            this.labelGameInstruction.AutoSize = true;
            this.labelGameInstruction.ForeColor = SystemColors.HotTrack;
            this.labelGameInstruction.Location = new Point(3, 83);
            this.labelGameInstruction.Margin = new Padding(3, 9, 3, 6);
            this.labelGameInstruction.Name = "labelGameInstruction";
            this.labelGameInstruction.Size = new Size(35, 13);
            this.labelGameInstruction.TabIndex = 0;
            this.labelGameInstruction.Text = "Game";
            // 
            // lbDocsPathDesc
            // 
            this.lbDocsPathDesc.AutoSize = true;
            this.lbDocsPathDesc.ForeColor = SystemColors.GrayText;
            this.lbDocsPathDesc.Location = new Point(73, 237);
            this.lbDocsPathDesc.Margin = new Padding(0, 0, 3, 0);
            this.lbDocsPathDesc.Name = "lbDocsPathDesc";
            this.lbDocsPathDesc.Size = new Size(442, 26);
            this.lbDocsPathDesc.TabIndex = 0;
            this.lbDocsPathDesc.Text = "This is where Windows saves your documents. Only change it if Windows returns the wrong location or if the game is installed on a VM.";
            // 
            // buttonUserDataDir
            // 
            this.buttonUserDataDir.Anchor = AnchorStyles.Left;
            this.buttonUserDataDir.AutoSize = true;
            this.buttonUserDataDir.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonUserDataDir.Enabled = false;
            this.buttonUserDataDir.Location = new Point(538, 331);
            this.buttonUserDataDir.Margin = new Padding(0, 2, 3, 2);
            this.buttonUserDataDir.Name = "buttonUserDataDir";
            this.buttonUserDataDir.Size = new Size(26, 23);
            this.buttonUserDataDir.TabIndex = 30;
            this.buttonUserDataDir.Tag = "UserDataDir";
            this.buttonUserDataDir.Text = "...";
            this.buttonUserDataDir.UseVisualStyleBackColor = true;
            this.buttonUserDataDir.Visible = false;
            this.buttonUserDataDir.Click += new EventHandler(this.EditablesBrowse_Click);
            // 
            // textUserDataDir
            // 
            this.textUserDataDir.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textUserDataDir.Location = new Point(76, 332);
            this.textUserDataDir.Name = "textUserDataDir";
            this.textUserDataDir.ReadOnly = true;
            this.textUserDataDir.Size = new Size(459, 20);
            this.textUserDataDir.TabIndex = 29;
            this.textUserDataDir.Tag = "UserDataDir";
            this.textUserDataDir.TextChanged += new EventHandler(this.Editables_ValueChanged);
            // 
            // buttonUserPersonalDir
            // 
            this.buttonUserPersonalDir.Anchor = AnchorStyles.Left;
            this.buttonUserPersonalDir.AutoSize = true;
            this.buttonUserPersonalDir.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonUserPersonalDir.Location = new Point(538, 265);
            this.buttonUserPersonalDir.Margin = new Padding(0, 2, 3, 2);
            this.buttonUserPersonalDir.Name = "buttonUserPersonalDir";
            this.buttonUserPersonalDir.Size = new Size(26, 23);
            this.buttonUserPersonalDir.TabIndex = 26;
            this.buttonUserPersonalDir.Tag = "UserPersonalDir";
            this.buttonUserPersonalDir.Text = "...";
            this.buttonUserPersonalDir.UseVisualStyleBackColor = true;
            this.buttonUserPersonalDir.Click += new EventHandler(this.EditablesBrowse_Click);
            // 
            // textUserPersonalDir
            // 
            this.textUserPersonalDir.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textUserPersonalDir.Location = new Point(76, 266);
            this.textUserPersonalDir.Name = "textUserPersonalDir";
            this.textUserPersonalDir.Size = new Size(459, 20);
            this.textUserPersonalDir.TabIndex = 25;
            this.textUserPersonalDir.Tag = "UserPersonalDir";
            this.textUserPersonalDir.TextChanged += new EventHandler(this.Editables_ValueChanged);
            // 
            // labelMoreInstruction
            // 
            this.labelMoreInstruction.AutoSize = true;
            this.layoutDialog.SetColumnSpan(this.labelMoreInstruction, 3);
            this.labelMoreInstruction.ForeColor = SystemColors.HotTrack;
            this.labelMoreInstruction.Location = new Point(3, 218);
            this.labelMoreInstruction.Margin = new Padding(3, 9, 3, 6);
            this.labelMoreInstruction.Name = "labelMoreInstruction";
            this.labelMoreInstruction.Size = new Size(40, 13);
            this.labelMoreInstruction.TabIndex = 23;
            this.labelMoreInstruction.Text = "More...";
            // 
            // buttonInstallDir
            // 
            this.buttonInstallDir.Anchor = AnchorStyles.Left;
            this.buttonInstallDir.AutoSize = true;
            this.buttonInstallDir.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonInstallDir.Location = new Point(538, 184);
            this.buttonInstallDir.Margin = new Padding(0, 2, 3, 2);
            this.buttonInstallDir.Name = "buttonInstallDir";
            this.buttonInstallDir.Size = new Size(26, 23);
            this.buttonInstallDir.TabIndex = 17;
            this.buttonInstallDir.Tag = "InstallDir";
            this.buttonInstallDir.Text = "...";
            this.buttonInstallDir.UseVisualStyleBackColor = true;
            this.buttonInstallDir.Click += new EventHandler(this.EditablesBrowse_Click);
            // 
            // textInstallDir
            // 
            this.textInstallDir.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textInstallDir.Location = new Point(76, 185);
            this.textInstallDir.Name = "textInstallDir";
            this.textInstallDir.Size = new Size(459, 20);
            this.textInstallDir.TabIndex = 16;
            this.textInstallDir.Tag = "InstallDir";
            this.textInstallDir.TextChanged += new EventHandler(this.Editables_ValueChanged);
            // 
            // choicesLocale
            // 
            this.choicesLocale.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.choicesLocale.DropDownStyle = ComboBoxStyle.DropDownList;
            this.choicesLocale.FormattingEnabled = true;
            this.choicesLocale.Location = new Point(76, 145);
            this.choicesLocale.Name = "choicesLocale";
            this.choicesLocale.Size = new Size(459, 21);
            this.choicesLocale.TabIndex = 7;
            this.choicesLocale.Tag = "Locale";
            this.choicesLocale.SelectedIndexChanged += new EventHandler(this.Editables_ValueChanged);
            // 
            // choicesGame
            // 
            this.choicesGame.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.choicesGame.DropDownStyle = ComboBoxStyle.DropDownList;
            this.choicesGame.Enabled = false;
            this.choicesGame.FormattingEnabled = true;
            this.choicesGame.Location = new Point(76, 105);
            this.choicesGame.Name = "choicesGame";
            this.choicesGame.Size = new Size(459, 21);
            this.choicesGame.TabIndex = 4;
            this.choicesGame.Tag = "Game";
            this.choicesGame.Visible = false;
            // 
            // labelGame
            // 
            this.labelGame.Anchor = AnchorStyles.Right;
            this.labelGame.AutoSize = true;
            this.labelGame.ForeColor = Color.Gray;
            this.labelGame.Location = new Point(35, 109);
            this.labelGame.Margin = new Padding(3, 4, 3, 4);
            this.labelGame.Name = "labelGame";
            this.labelGame.Size = new Size(35, 13);
            this.labelGame.TabIndex = 3;
            this.labelGame.Tag = "Game";
            this.labelGame.Text = "Game";
            this.labelGame.Visible = false;
            // 
            // layoutRowAuto
            // 
            this.layoutRowAuto.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.layoutRowAuto.AutoSize = true;
            this.layoutRowAuto.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.layoutRowAuto.ColumnCount = 4;
            this.layoutDialog.SetColumnSpan(this.layoutRowAuto, 5);
            this.layoutRowAuto.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layoutRowAuto.ColumnStyles.Add(new ColumnStyle());
            this.layoutRowAuto.ColumnStyles.Add(new ColumnStyle());
            this.layoutRowAuto.ColumnStyles.Add(new ColumnStyle());
            this.layoutRowAuto.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.layoutRowAuto.Controls.Add(this.checkAutoDetect, 0, 0);
            this.layoutRowAuto.Controls.Add(this.buttonExpand, 3, 0);
            this.layoutRowAuto.Controls.Add(this.buttonAuto, 1, 0);
            this.layoutRowAuto.Controls.Add(this.buttonFind, 2, 0);
            this.layoutRowAuto.Location = new Point(0, 41);
            this.layoutRowAuto.Margin = new Padding(0, 0, 0, 4);
            this.layoutRowAuto.Name = "layoutRowAuto";
            this.layoutRowAuto.RowCount = 1;
            this.layoutRowAuto.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.layoutRowAuto.Size = new Size(596, 29);
            this.layoutRowAuto.TabIndex = 2;
            // 
            // checkAutoDetect
            // 
            this.checkAutoDetect.Anchor = AnchorStyles.Left;
            this.checkAutoDetect.AutoSize = true;
            this.checkAutoDetect.Location = new Point(6, 6);
            this.checkAutoDetect.Margin = new Padding(6, 3, 3, 3);
            this.checkAutoDetect.Name = "checkAutoDetect";
            this.checkAutoDetect.Size = new Size(126, 17);
            this.checkAutoDetect.TabIndex = 0;
            this.checkAutoDetect.Text = "Auto Detect (Default)";
            this.checkAutoDetect.UseVisualStyleBackColor = true;
            this.checkAutoDetect.CheckedChanged += new EventHandler(this.AutoDetect_ValueChanged);
            // 
            // buttonExpand
            // 
            this.buttonExpand.Enabled = false;
            this.buttonExpand.Location = new Point(518, 3);
            this.buttonExpand.Name = "buttonExpand";
            this.buttonExpand.Size = new Size(75, 23);
            this.buttonExpand.TabIndex = 3;
            this.buttonExpand.Text = "Expand";
            this.buttonExpand.UseVisualStyleBackColor = true;
            this.buttonExpand.Visible = false;
            // 
            // buttonAuto
            // 
            this.buttonAuto.Location = new Point(356, 3);
            this.buttonAuto.Name = "buttonAuto";
            this.buttonAuto.Size = new Size(75, 23);
            this.buttonAuto.TabIndex = 1;
            this.buttonAuto.Text = "Auto";
            this.buttonAuto.UseVisualStyleBackColor = true;
            this.buttonAuto.Click += new EventHandler(this.buttonAuto_Click);
            // 
            // buttonFind
            // 
            this.buttonFind.Location = new Point(437, 3);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new Size(75, 23);
            this.buttonFind.TabIndex = 2;
            this.buttonFind.Text = "Find";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new EventHandler(this.buttonFind_Click);
            // 
            // layoutDialogHeader
            // 
            this.layoutDialogHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.layoutDialogHeader.AutoSize = true;
            this.layoutDialogHeader.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.layoutDialogHeader.ColumnCount = 1;
            this.layoutDialog.SetColumnSpan(this.layoutDialogHeader, 5);
            this.layoutDialogHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layoutDialogHeader.Controls.Add(this.labelDialogDescription, 0, 0);
            this.layoutDialogHeader.Location = new Point(0, 0);
            this.layoutDialogHeader.Margin = new Padding(0, 0, 0, 6);
            this.layoutDialogHeader.Name = "layoutDialogHeader";
            this.layoutDialogHeader.RowCount = 1;
            this.layoutDialogHeader.RowStyles.Add(new RowStyle());
            this.layoutDialogHeader.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.layoutDialogHeader.Size = new Size(596, 35);
            this.layoutDialogHeader.TabIndex = 1;
            // 
            // labelDialogDescription
            // 
            this.labelDialogDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelDialogDescription.AutoSize = true;
            this.labelDialogDescription.ForeColor = SystemColors.GrayText;
            this.labelDialogDescription.Location = new Point(3, 3);
            this.labelDialogDescription.Margin = new Padding(3, 3, 3, 6);
            this.labelDialogDescription.Name = "labelDialogDescription";
            this.labelDialogDescription.Size = new Size(590, 26);
            this.labelDialogDescription.TabIndex = 1;
            this.labelDialogDescription.Text = resources.GetString("labelDialogDescription.Text");
            // 
            // btnResetGame
            // 
            this.btnResetGame.Anchor = AnchorStyles.Left;
            this.btnResetGame.AutoSize = true;
            this.btnResetGame.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnResetGame.FlatAppearance.BorderSize = 0;
            this.btnResetGame.FlatStyle = FlatStyle.Flat;
            this.btnResetGame.Image = Properties.Resources.default_12;
            this.btnResetGame.Location = new Point(567, 104);
            this.btnResetGame.Margin = new Padding(0, 2, 3, 2);
            this.btnResetGame.Name = "btnResetGame";
            this.btnResetGame.Size = new Size(26, 23);
            this.btnResetGame.TabIndex = 5;
            this.btnResetGame.Tag = "Game";
            this.btnResetGame.Text = "   ";
            this.buttonToolTip.SetToolTip(this.btnResetGame, "Default Value");
            this.btnResetGame.UseVisualStyleBackColor = true;
            this.btnResetGame.Visible = false;
            this.btnResetGame.Click += new EventHandler(this.EditablesReset_Click);
            // 
            // btnResetLocale
            // 
            this.btnResetLocale.Anchor = AnchorStyles.Left;
            this.btnResetLocale.AutoSize = true;
            this.btnResetLocale.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnResetLocale.FlatAppearance.BorderSize = 0;
            this.btnResetLocale.FlatStyle = FlatStyle.Flat;
            this.btnResetLocale.Image = Properties.Resources.default_12;
            this.btnResetLocale.Location = new Point(567, 144);
            this.btnResetLocale.Margin = new Padding(0, 2, 3, 2);
            this.btnResetLocale.Name = "btnResetLocale";
            this.btnResetLocale.Size = new Size(26, 23);
            this.btnResetLocale.TabIndex = 8;
            this.btnResetLocale.Tag = "Locale";
            this.btnResetLocale.Text = "   ";
            this.buttonToolTip.SetToolTip(this.btnResetLocale, "Default Value");
            this.btnResetLocale.UseVisualStyleBackColor = true;
            this.btnResetLocale.Click += new EventHandler(this.EditablesReset_Click);
            // 
            // btnResetInstallDir
            // 
            this.btnResetInstallDir.Anchor = AnchorStyles.Left;
            this.btnResetInstallDir.AutoSize = true;
            this.btnResetInstallDir.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnResetInstallDir.FlatAppearance.BorderSize = 0;
            this.btnResetInstallDir.FlatStyle = FlatStyle.Flat;
            this.btnResetInstallDir.Image = Properties.Resources.default_12;
            this.btnResetInstallDir.Location = new Point(567, 184);
            this.btnResetInstallDir.Margin = new Padding(0, 2, 3, 2);
            this.btnResetInstallDir.Name = "btnResetInstallDir";
            this.btnResetInstallDir.Size = new Size(26, 23);
            this.btnResetInstallDir.TabIndex = 18;
            this.btnResetInstallDir.Tag = "InstallDir";
            this.btnResetInstallDir.Text = "   ";
            this.buttonToolTip.SetToolTip(this.btnResetInstallDir, "Default Value");
            this.btnResetInstallDir.UseVisualStyleBackColor = true;
            this.btnResetInstallDir.Click += new EventHandler(this.EditablesReset_Click);
            // 
            // btnResetUserPersonalDir
            // 
            this.btnResetUserPersonalDir.Anchor = AnchorStyles.Left;
            this.btnResetUserPersonalDir.AutoSize = true;
            this.btnResetUserPersonalDir.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnResetUserPersonalDir.FlatAppearance.BorderSize = 0;
            this.btnResetUserPersonalDir.FlatStyle = FlatStyle.Flat;
            this.btnResetUserPersonalDir.Image = Properties.Resources.default_12;
            this.btnResetUserPersonalDir.Location = new Point(567, 265);
            this.btnResetUserPersonalDir.Margin = new Padding(0, 2, 3, 2);
            this.btnResetUserPersonalDir.Name = "btnResetUserPersonalDir";
            this.btnResetUserPersonalDir.Size = new Size(26, 23);
            this.btnResetUserPersonalDir.TabIndex = 27;
            this.btnResetUserPersonalDir.Tag = "UserPersonalDir";
            this.btnResetUserPersonalDir.Text = "   ";
            this.buttonToolTip.SetToolTip(this.btnResetUserPersonalDir, "Default Value");
            this.btnResetUserPersonalDir.UseVisualStyleBackColor = true;
            this.btnResetUserPersonalDir.Click += new EventHandler(this.EditablesReset_Click);
            // 
            // btnResetUserDataDir
            // 
            this.btnResetUserDataDir.Anchor = AnchorStyles.Left;
            this.btnResetUserDataDir.AutoSize = true;
            this.btnResetUserDataDir.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnResetUserDataDir.FlatAppearance.BorderSize = 0;
            this.btnResetUserDataDir.FlatStyle = FlatStyle.Flat;
            this.btnResetUserDataDir.Image = Properties.Resources.default_12;
            this.btnResetUserDataDir.Location = new Point(567, 331);
            this.btnResetUserDataDir.Margin = new Padding(0, 2, 3, 2);
            this.btnResetUserDataDir.Name = "btnResetUserDataDir";
            this.btnResetUserDataDir.Size = new Size(26, 23);
            this.btnResetUserDataDir.TabIndex = 31;
            this.btnResetUserDataDir.Tag = "UserDataDir";
            this.btnResetUserDataDir.Text = "   ";
            this.buttonToolTip.SetToolTip(this.btnResetUserDataDir, "Default Value");
            this.btnResetUserDataDir.UseVisualStyleBackColor = true;
            this.btnResetUserDataDir.Visible = false;
            this.btnResetUserDataDir.Click += new EventHandler(this.EditablesReset_Click);
            // 
            // layoutRowFooterWarning
            // 
            this.layoutRowFooterWarning.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.layoutRowFooterWarning.AutoSize = true;
            this.layoutRowFooterWarning.ColumnCount = 2;
            this.layoutDialog.SetColumnSpan(this.layoutRowFooterWarning, 5);
            this.layoutRowFooterWarning.ColumnStyles.Add(new ColumnStyle());
            this.layoutRowFooterWarning.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.layoutRowFooterWarning.Controls.Add(this.imNoticeIcon, 0, 0);
            this.layoutRowFooterWarning.Controls.Add(this.lbNoticeMessage, 1, 0);
            this.layoutRowFooterWarning.Location = new Point(3, 470);
            this.layoutRowFooterWarning.Margin = new Padding(3, 0, 3, 0);
            this.layoutRowFooterWarning.Name = "layoutRowFooterWarning";
            this.layoutRowFooterWarning.RowCount = 1;
            this.layoutRowFooterWarning.RowStyles.Add(new RowStyle());
            this.layoutRowFooterWarning.Size = new Size(590, 16);
            this.layoutRowFooterWarning.TabIndex = 35;
            this.layoutRowFooterWarning.Visible = false;
            // 
            // imNoticeIcon
            // 
            this.imNoticeIcon.Anchor = AnchorStyles.Left;
            this.imNoticeIcon.Image = Properties.Resources.icon_validation_x32;
            this.imNoticeIcon.Location = new Point(3, 0);
            this.imNoticeIcon.Margin = new Padding(3, 0, 3, 0);
            this.imNoticeIcon.Name = "imNoticeIcon";
            this.imNoticeIcon.RenderQuality.GlobalQuality = ImageBoxRenderOptionsQuality.High;
            this.imNoticeIcon.Size = new Size(16, 16);
            this.imNoticeIcon.Stretch = ImageBoxStretchMode.Fit;
            // 
            // lbNoticeMessage
            // 
            this.lbNoticeMessage.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lbNoticeMessage.AutoSize = true;
            this.lbNoticeMessage.ForeColor = Color.DimGray;
            this.lbNoticeMessage.Location = new Point(25, 1);
            this.lbNoticeMessage.Name = "lbNoticeMessage";
            this.lbNoticeMessage.Size = new Size(562, 13);
            this.lbNoticeMessage.TabIndex = 1;
            this.lbNoticeMessage.Text = "Some entries contain errors and require your attention.";
            // 
            // panelSavePath
            // 
            this.panelSavePath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.panelSavePath.AutoSize = true;
            this.panelSavePath.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelSavePath.Controls.Add(this.labelSavePath);
            this.panelSavePath.Controls.Add(this.labelUserDataDir);
            this.panelSavePath.FlowDirection = FlowDirection.TopDown;
            this.panelSavePath.Location = new Point(3, 290);
            this.panelSavePath.Margin = new Padding(0);
            this.panelSavePath.Name = "panelSavePath";
            this.layoutDialog.SetRowSpan(this.panelSavePath, 2);
            this.panelSavePath.Size = new Size(70, 25);
            this.panelSavePath.TabIndex = 28;
            // 
            // labelSavePath
            // 
            this.labelSavePath.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelSavePath.AutoSize = true;
            this.labelSavePath.ForeColor = Color.DimGray;
            this.labelSavePath.Location = new Point(3, 0);
            this.labelSavePath.Name = "labelSavePath";
            this.labelSavePath.Size = new Size(64, 13);
            this.labelSavePath.TabIndex = 0;
            this.labelSavePath.Text = "Save Folder";
            // 
            // labelUserDataDir
            // 
            this.labelUserDataDir.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelUserDataDir.AutoSize = true;
            this.labelUserDataDir.Font = new Font("Microsoft Sans Serif", 6.25F);
            this.labelUserDataDir.ForeColor = Color.DarkGray;
            this.labelUserDataDir.Location = new Point(8, 13);
            this.labelUserDataDir.Margin = new Padding(3, 0, 5, 0);
            this.labelUserDataDir.Name = "labelUserDataDir";
            this.labelUserDataDir.Size = new Size(57, 12);
            this.labelUserDataDir.TabIndex = 1;
            this.labelUserDataDir.Text = "UserDataDir";
            // 
            // panelDocsPath
            // 
            this.panelDocsPath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.panelDocsPath.AutoSize = true;
            this.panelDocsPath.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelDocsPath.Controls.Add(this.labelDocsPath);
            this.panelDocsPath.Controls.Add(this.labelUserPersonalDir);
            this.panelDocsPath.FlowDirection = FlowDirection.TopDown;
            this.panelDocsPath.Location = new Point(6, 237);
            this.panelDocsPath.Margin = new Padding(0);
            this.panelDocsPath.Name = "panelDocsPath";
            this.layoutDialog.SetRowSpan(this.panelDocsPath, 2);
            this.panelDocsPath.Size = new Size(67, 25);
            this.panelDocsPath.TabIndex = 24;
            // 
            // labelDocsPath
            // 
            this.labelDocsPath.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelDocsPath.AutoSize = true;
            this.labelDocsPath.Location = new Point(3, 0);
            this.labelDocsPath.Name = "labelDocsPath";
            this.labelDocsPath.Size = new Size(61, 13);
            this.labelDocsPath.TabIndex = 0;
            this.labelDocsPath.Text = "Documents";
            // 
            // labelUserPersonalDir
            // 
            this.labelUserPersonalDir.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelUserPersonalDir.AutoSize = true;
            this.labelUserPersonalDir.Font = new Font("Microsoft Sans Serif", 6.25F);
            this.labelUserPersonalDir.ForeColor = Color.DarkGray;
            this.labelUserPersonalDir.Location = new Point(21, 13);
            this.labelUserPersonalDir.Margin = new Padding(3, 0, 5, 0);
            this.labelUserPersonalDir.Name = "labelUserPersonalDir";
            this.labelUserPersonalDir.Size = new Size(41, 12);
            this.labelUserPersonalDir.TabIndex = 1;
            this.labelUserPersonalDir.Text = "Personal";
            // 
            // panelGamePath
            // 
            this.panelGamePath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.panelGamePath.AutoSize = true;
            this.panelGamePath.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelGamePath.Controls.Add(this.labelGamePath);
            this.panelGamePath.Controls.Add(this.labelInstallDir);
            this.panelGamePath.FlowDirection = FlowDirection.TopDown;
            this.panelGamePath.Location = new Point(0, 169);
            this.panelGamePath.Margin = new Padding(0);
            this.panelGamePath.Name = "panelGamePath";
            this.layoutDialog.SetRowSpan(this.panelGamePath, 2);
            this.panelGamePath.Size = new Size(73, 25);
            this.panelGamePath.TabIndex = 15;
            // 
            // labelGamePath
            // 
            this.labelGamePath.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelGamePath.AutoSize = true;
            this.labelGamePath.Location = new Point(3, 0);
            this.labelGamePath.Name = "labelGamePath";
            this.labelGamePath.Size = new Size(67, 13);
            this.labelGamePath.TabIndex = 0;
            this.labelGamePath.Text = "Game Folder";
            // 
            // labelInstallDir
            // 
            this.labelInstallDir.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelInstallDir.AutoSize = true;
            this.labelInstallDir.Font = new Font("Microsoft Sans Serif", 6.25F);
            this.labelInstallDir.ForeColor = Color.DarkGray;
            this.labelInstallDir.Location = new Point(26, 13);
            this.labelInstallDir.Margin = new Padding(3, 0, 5, 0);
            this.labelInstallDir.Name = "labelInstallDir";
            this.labelInstallDir.Size = new Size(42, 12);
            this.labelInstallDir.TabIndex = 1;
            this.labelInstallDir.Text = "InstallDir";
            // 
            // panelLang
            // 
            this.panelLang.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.panelLang.AutoSize = true;
            this.panelLang.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelLang.Controls.Add(this.labelLang);
            this.panelLang.Controls.Add(this.labelLocale);
            this.panelLang.FlowDirection = FlowDirection.TopDown;
            this.panelLang.Location = new Point(12, 129);
            this.panelLang.Margin = new Padding(0);
            this.panelLang.Name = "panelLang";
            this.layoutDialog.SetRowSpan(this.panelLang, 2);
            this.panelLang.Size = new Size(61, 25);
            this.panelLang.TabIndex = 6;
            // 
            // labelLang
            // 
            this.labelLang.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelLang.AutoSize = true;
            this.labelLang.Location = new Point(3, 0);
            this.labelLang.Name = "labelLang";
            this.labelLang.Size = new Size(55, 13);
            this.labelLang.TabIndex = 0;
            this.labelLang.Text = "Language";
            // 
            // labelLocale
            // 
            this.labelLocale.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelLocale.AutoSize = true;
            this.labelLocale.Font = new Font("Microsoft Sans Serif", 6.25F);
            this.labelLocale.ForeColor = Color.DarkGray;
            this.labelLocale.Location = new Point(24, 13);
            this.labelLocale.Margin = new Padding(3, 0, 5, 0);
            this.labelLocale.Name = "labelLocale";
            this.labelLocale.Size = new Size(32, 12);
            this.labelLocale.TabIndex = 0;
            this.labelLocale.Text = "Locale";
            // 
            // panelGamePathDesc
            // 
            this.panelGamePathDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelGamePathDesc.AutoSize = true;
            this.panelGamePathDesc.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelGamePathDesc.Controls.Add(this.lbGamePathDesc);
            this.panelGamePathDesc.Controls.Add(this.lbGamePathDesc2);
            this.panelGamePathDesc.ForeColor = SystemColors.GrayText;
            this.panelGamePathDesc.Location = new Point(73, 169);
            this.panelGamePathDesc.Margin = new Padding(0);
            this.panelGamePathDesc.Name = "panelGamePathDesc";
            this.panelGamePathDesc.Size = new Size(465, 13);
            this.panelGamePathDesc.TabIndex = 0;
            // 
            // lbGamePathDesc
            // 
            this.lbGamePathDesc.AutoSize = true;
            this.lbGamePathDesc.Location = new Point(0, 0);
            this.lbGamePathDesc.Margin = new Padding(0);
            this.lbGamePathDesc.Name = "lbGamePathDesc";
            this.lbGamePathDesc.Size = new Size(170, 13);
            this.lbGamePathDesc.TabIndex = 0;
            this.lbGamePathDesc.Text = "This is where the game is installed.";
            // 
            // lbGamePathDesc2
            // 
            this.lbGamePathDesc2.AutoSize = true;
            this.lbGamePathDesc2.Location = new Point(170, 0);
            this.lbGamePathDesc2.Margin = new Padding(0);
            this.lbGamePathDesc2.Name = "lbGamePathDesc2";
            this.lbGamePathDesc2.Size = new Size(267, 13);
            this.lbGamePathDesc2.TabIndex = 1;
            this.lbGamePathDesc2.Text = "(Default: \"C:\\Program Files\\Origin Games\\The Sims 4\")";
            // 
            // panelSavePathDesc
            // 
            this.panelSavePathDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelSavePathDesc.AutoSize = true;
            this.panelSavePathDesc.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelSavePathDesc.Controls.Add(this.lbSavePathDesc);
            this.panelSavePathDesc.Controls.Add(this.lbSavePathDesc2);
            this.panelSavePathDesc.ForeColor = SystemColors.GrayText;
            this.panelSavePathDesc.Location = new Point(73, 290);
            this.panelSavePathDesc.Margin = new Padding(0);
            this.panelSavePathDesc.Name = "panelSavePathDesc";
            this.panelSavePathDesc.Size = new Size(465, 39);
            this.panelSavePathDesc.TabIndex = 0;
            // 
            // lbSavePathDesc
            // 
            this.lbSavePathDesc.AutoSize = true;
            this.lbSavePathDesc.Location = new Point(0, 0);
            this.lbSavePathDesc.Margin = new Padding(0);
            this.lbSavePathDesc.Name = "lbSavePathDesc";
            this.lbSavePathDesc.Size = new Size(463, 26);
            this.lbSavePathDesc.TabIndex = 0;
            this.lbSavePathDesc.Text = "This is where the game saves your progresses. This folder may have a different name depending of the language set in the game, see 'Language'.";
            // 
            // lbSavePathDesc2
            // 
            this.lbSavePathDesc2.AutoSize = true;
            this.lbSavePathDesc2.Location = new Point(0, 26);
            this.lbSavePathDesc2.Margin = new Padding(0);
            this.lbSavePathDesc2.Name = "lbSavePathDesc2";
            this.lbSavePathDesc2.Size = new Size(248, 13);
            this.lbSavePathDesc2.TabIndex = 1;
            this.lbSavePathDesc2.Text = "(Default: \"Documents\\Electronic Arts\\The Sims 4\")";
            // 
            // panelLangDesc
            // 
            this.panelLangDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelLangDesc.AutoSize = true;
            this.panelLangDesc.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelLangDesc.Controls.Add(this.lbLangDesc);
            this.panelLangDesc.Controls.Add(this.lbLangDesc2);
            this.panelLangDesc.ForeColor = SystemColors.GrayText;
            this.panelLangDesc.Location = new Point(73, 129);
            this.panelLangDesc.Margin = new Padding(0);
            this.panelLangDesc.Name = "panelLangDesc";
            this.panelLangDesc.Size = new Size(465, 13);
            this.panelLangDesc.TabIndex = 0;
            // 
            // lbLangDesc
            // 
            this.lbLangDesc.AutoSize = true;
            this.lbLangDesc.Location = new Point(0, 0);
            this.lbLangDesc.Margin = new Padding(0);
            this.lbLangDesc.Name = "lbLangDesc";
            this.lbLangDesc.Size = new Size(177, 13);
            this.lbLangDesc.TabIndex = 0;
            this.lbLangDesc.Text = "Used for locating your 'Save Folder'.";
            // 
            // lbLangDesc2
            // 
            this.lbLangDesc2.AutoSize = true;
            this.lbLangDesc2.Location = new Point(177, 0);
            this.lbLangDesc2.Margin = new Padding(0);
            this.lbLangDesc2.Name = "lbLangDesc2";
            this.lbLangDesc2.Size = new Size(92, 13);
            this.lbLangDesc2.TabIndex = 1;
            this.lbLangDesc2.Text = "(See Save Folder)";
            this.lbLangDesc2.Visible = false;
            // 
            // panelGameEditions
            // 
            this.panelGameEditions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.panelGameEditions.AutoSize = true;
            this.panelGameEditions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelGameEditions.Controls.Add(this.choiceGameEditionBase);
            this.panelGameEditions.Controls.Add(this.choiceGameEditionLegacy);
            this.panelGameEditions.Controls.Add(this.radioButton1);
            this.panelGameEditions.Controls.Add(this.choiceGameEditionDemo);
            this.panelGameEditions.Controls.Add(this.choiceGameEditionBeta);
            this.panelGameEditions.Location = new Point(73, 82);
            this.panelGameEditions.Margin = new Padding(0, 5, 0, 0);
            this.panelGameEditions.Name = "panelGameEditions";
            this.panelGameEditions.Size = new Size(465, 17);
            this.panelGameEditions.TabIndex = 4;
            this.panelGameEditions.Visible = false;
            this.panelGameEditions.WrapContents = false;
            // 
            // choiceGameEditionBase
            // 
            this.choiceGameEditionBase.AutoSize = true;
            this.choiceGameEditionBase.Checked = true;
            this.choiceGameEditionBase.Location = new Point(3, 0);
            this.choiceGameEditionBase.Margin = new Padding(3, 0, 3, 0);
            this.choiceGameEditionBase.Name = "choiceGameEditionBase";
            this.choiceGameEditionBase.Size = new Size(49, 17);
            this.choiceGameEditionBase.TabIndex = 0;
            this.choiceGameEditionBase.TabStop = true;
            this.choiceGameEditionBase.Tag = "Game|Base";
            this.choiceGameEditionBase.Text = "Base";
            this.toolTip1.SetToolTip(this.choiceGameEditionBase, "The Sims 4 original game (64-bit)\r\nRequire 64-bit OS.");
            this.choiceGameEditionBase.UseVisualStyleBackColor = true;
            this.choiceGameEditionBase.CheckedChanged += new EventHandler(this.choiceGameEditions_CheckedChanged);
            // 
            // choiceGameEditionLegacy
            // 
            this.choiceGameEditionLegacy.AutoSize = true;
            this.choiceGameEditionLegacy.Location = new Point(58, 0);
            this.choiceGameEditionLegacy.Margin = new Padding(3, 0, 3, 0);
            this.choiceGameEditionLegacy.Name = "choiceGameEditionLegacy";
            this.choiceGameEditionLegacy.Size = new Size(60, 17);
            this.choiceGameEditionLegacy.TabIndex = 1;
            this.choiceGameEditionLegacy.Tag = "Game|Legacy";
            this.choiceGameEditionLegacy.Text = "Legacy";
            this.toolTip1.SetToolTip(this.choiceGameEditionLegacy, "The Sims 4 Legacy Edition (32-bit)");
            this.choiceGameEditionLegacy.UseVisualStyleBackColor = true;
            this.choiceGameEditionLegacy.CheckedChanged += new EventHandler(this.choiceGameEditions_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Enabled = false;
            this.radioButton1.Location = new Point(124, 0);
            this.radioButton1.Margin = new Padding(3, 0, 3, 0);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(59, 17);
            this.radioButton1.TabIndex = 4;
            this.radioButton1.Tag = "Game|Steam";
            this.radioButton1.Text = "*Steam";
            this.toolTip1.SetToolTip(this.radioButton1, "The Sims 4 Steam Edition (64-bit)");
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // choiceGameEditionDemo
            // 
            this.choiceGameEditionDemo.AutoSize = true;
            this.choiceGameEditionDemo.Location = new Point(189, 0);
            this.choiceGameEditionDemo.Margin = new Padding(3, 0, 3, 0);
            this.choiceGameEditionDemo.Name = "choiceGameEditionDemo";
            this.choiceGameEditionDemo.Size = new Size(53, 17);
            this.choiceGameEditionDemo.TabIndex = 2;
            this.choiceGameEditionDemo.Tag = "Game|Demo";
            this.choiceGameEditionDemo.Text = "Demo";
            this.toolTip1.SetToolTip(this.choiceGameEditionDemo, "The Sims 4 Create A Sim Demo");
            this.choiceGameEditionDemo.UseVisualStyleBackColor = true;
            this.choiceGameEditionDemo.CheckedChanged += new EventHandler(this.choiceGameEditions_CheckedChanged);
            // 
            // choiceGameEditionBeta
            // 
            this.choiceGameEditionBeta.AutoSize = true;
            this.choiceGameEditionBeta.Location = new Point(248, 0);
            this.choiceGameEditionBeta.Margin = new Padding(3, 0, 3, 0);
            this.choiceGameEditionBeta.Name = "choiceGameEditionBeta";
            this.choiceGameEditionBeta.Size = new Size(47, 17);
            this.choiceGameEditionBeta.TabIndex = 3;
            this.choiceGameEditionBeta.Tag = "Game|Beta";
            this.choiceGameEditionBeta.Text = "Beta";
            this.toolTip1.SetToolTip(this.choiceGameEditionBeta, "The Sims 4 BETA");
            this.choiceGameEditionBeta.UseVisualStyleBackColor = true;
            this.choiceGameEditionBeta.Visible = false;
            this.choiceGameEditionBeta.CheckedChanged += new EventHandler(this.choiceGameEditions_CheckedChanged);
            // 
            // btnResetGameEdition
            // 
            this.btnResetGameEdition.Anchor = AnchorStyles.Left;
            this.btnResetGameEdition.AutoSize = true;
            this.btnResetGameEdition.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnResetGameEdition.FlatAppearance.BorderSize = 0;
            this.btnResetGameEdition.FlatStyle = FlatStyle.Flat;
            this.btnResetGameEdition.Image = Properties.Resources.default_12;
            this.btnResetGameEdition.Location = new Point(567, 76);
            this.btnResetGameEdition.Margin = new Padding(0, 2, 3, 2);
            this.btnResetGameEdition.Name = "btnResetGameEdition";
            this.btnResetGameEdition.Size = new Size(26, 23);
            this.btnResetGameEdition.TabIndex = 4;
            this.btnResetGameEdition.Tag = "Game";
            this.btnResetGameEdition.Text = "   ";
            this.buttonToolTip.SetToolTip(this.btnResetGameEdition, "Default Value");
            this.btnResetGameEdition.UseVisualStyleBackColor = true;
            this.btnResetGameEdition.Visible = false;
            this.btnResetGameEdition.Click += new EventHandler(this.EditablesReset_Click);
            // 
            // panelFooterLinks
            // 
            this.panelFooterLinks.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.panelFooterLinks.AutoSize = true;
            this.panelFooterLinks.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelFooterLinks.ColumnCount = 2;
            this.layoutDialog.SetColumnSpan(this.panelFooterLinks, 4);
            this.panelFooterLinks.ColumnStyles.Add(new ColumnStyle());
            this.panelFooterLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.panelFooterLinks.Controls.Add(this.linkAdvanced, 1, 0);
            this.panelFooterLinks.Controls.Add(this.linkAppReports, 0, 0);
            this.panelFooterLinks.Location = new Point(0, 448);
            this.panelFooterLinks.Margin = new Padding(0, 3, 0, 3);
            this.panelFooterLinks.Name = "panelFooterLinks";
            this.panelFooterLinks.RowCount = 1;
            this.panelFooterLinks.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.panelFooterLinks.Size = new Size(596, 19);
            this.panelFooterLinks.TabIndex = 36;
            // 
            // linkAdvanced
            // 
            this.linkAdvanced.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.linkAdvanced.AutoSize = true;
            this.linkAdvanced.LinkBehavior = LinkBehavior.NeverUnderline;
            this.linkAdvanced.LinkColor = SystemColors.HotTrack;
            this.linkAdvanced.Location = new Point(537, 3);
            this.linkAdvanced.Margin = new Padding(3);
            this.linkAdvanced.Name = "linkAdvanced";
            this.linkAdvanced.Size = new Size(56, 13);
            this.linkAdvanced.TabIndex = 1;
            this.linkAdvanced.TabStop = true;
            this.linkAdvanced.Text = "Advanced";
            this.linkAdvanced.Visible = false;
            this.linkAdvanced.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkAdvanced_LinkClicked);
            // 
            // linkAppReports
            // 
            this.linkAppReports.AutoSize = true;
            this.linkAppReports.LinkBehavior = LinkBehavior.NeverUnderline;
            this.linkAppReports.LinkColor = SystemColors.HotTrack;
            this.linkAppReports.Location = new Point(3, 3);
            this.linkAppReports.Margin = new Padding(3);
            this.linkAppReports.Name = "linkAppReports";
            this.linkAppReports.Size = new Size(61, 13);
            this.linkAppReports.TabIndex = 0;
            this.linkAppReports.TabStop = true;
            this.linkAppReports.Text = "App reports";
            this.linkAppReports.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkAppReports_LinkClicked);
            // 
            // selectFolderDialog
            // 
            this.selectFolderDialog.SelectedPath = "selectFolderDialog1";
            // 
            // errorToolTip
            // 
            this.errorToolTip.AutoPopDelay = 15000;
            this.errorToolTip.InitialDelay = 500;
            this.errorToolTip.OwnerDraw = true;
            this.errorToolTip.ReshowDelay = 100;
            this.errorToolTip.Draw += new DrawToolTipEventHandler(this.ErrorToolTip_Draw);
            this.errorToolTip.Popup += new PopupEventHandler(this.ErrorToolTip_Popup);
            // 
            // SettingsGameView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutDialog);
            this.Name = "SettingsGameView";
            this.Size = new Size(596, 486);
            this.layoutDialog.ResumeLayout(false);
            this.layoutDialog.PerformLayout();
            this.layoutRowAuto.ResumeLayout(false);
            this.layoutRowAuto.PerformLayout();
            this.layoutDialogHeader.ResumeLayout(false);
            this.layoutDialogHeader.PerformLayout();
            this.layoutRowFooterWarning.ResumeLayout(false);
            this.layoutRowFooterWarning.PerformLayout();
            ((ISupportInitialize)this.imNoticeIcon).EndInit();
            this.panelSavePath.ResumeLayout(false);
            this.panelSavePath.PerformLayout();
            this.panelDocsPath.ResumeLayout(false);
            this.panelDocsPath.PerformLayout();
            this.panelGamePath.ResumeLayout(false);
            this.panelGamePath.PerformLayout();
            this.panelLang.ResumeLayout(false);
            this.panelLang.PerformLayout();
            this.panelGamePathDesc.ResumeLayout(false);
            this.panelGamePathDesc.PerformLayout();
            this.panelSavePathDesc.ResumeLayout(false);
            this.panelSavePathDesc.PerformLayout();
            this.panelLangDesc.ResumeLayout(false);
            this.panelLangDesc.PerformLayout();
            this.panelGameEditions.ResumeLayout(false);
            this.panelGameEditions.PerformLayout();
            this.panelFooterLinks.ResumeLayout(false);
            this.panelFooterLinks.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
