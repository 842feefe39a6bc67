/*
 * Base class for settings pages hosted in a tab strip, exposing the control itself as the tab's
 * view. It tracks a flag set of page states and asks the owning SettingsForm to refresh its save
 * button when those states are written. Subclasses override LoadData, SaveData, OnActivate and the
 * placeholder members. The defaults do nothing on load, clear the dirty flag on save, reset the
 * status message on activation and report no placeholder.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sims4TrayImporter;
using Sims4TrayImporter.Dialogs;

namespace Sims4TrayImporter.Dialogs
{
    [SettingsPage(SettingsPageId.None, -1)]
    internal class SettingsPageView : UserControl, ITabStripControllerView, ITabStripControllerView<UserControl>
    {
        #region - Construction -
        /// <summary>
        /// The parameterless path still marks the page initialized; ParentView stays null until
        /// assigned, and the null-conditional calls below then do nothing.
        /// </summary>
        public SettingsPageView() => IsInitialized = true;

        public SettingsPageView(SettingsForm parentView)
        {
            ParentView = parentView;
            IsInitialized = true;
        }
        #endregion

        #region - Interfaces -
        public UserControl ViewControl => this;

        public TabStripController Controller { get; set; }

        public virtual ContextPopup ContextPopup => null;

        public virtual System.Windows.Forms.ToolStripItem[] CreateTabStripCommands() => null;
        public virtual System.EventHandler RegisterOverflowDropDown(TabStripController controller) => null;
        public virtual System.EventHandler UnregisterOverflowDropDown(TabStripController controller) => null;
        #endregion

        public SettingsForm ParentView { get; set; }

        protected bool IsInitialized { get; set; }

        public bool IsDirty
        {
            // Masks out the Dirty bit so other flags held in _states do not affect the result.
            get => (_states & SettingsPageViewState.Dirty) == SettingsPageViewState.Dirty;
            set
            {
                if (value)
                    _states |= SettingsPageViewState.Dirty;
                else
                    _states &= ~SettingsPageViewState.Dirty;

                // Runs on every set, even when the bit was already in the requested state, unlike
                // States, which notifies only on a real change.
                ParentView?.ToggleSaveButton();
            }
        }

        private SettingsPageViewState _states;
        public SettingsPageViewState States
        {
            get => _states;
            set
            {
                // Skipping equal values avoids needless save-button refreshes.
                if (_states != value)
                {
                    _states = value;
                    ParentView?.ToggleSaveButton();
                }
            }
        }

        public virtual void LoadData(bool runPlaceholder = false) { }
        public virtual void SaveData(bool allowSave = false) => IsDirty = false;

        public virtual void OnActivate() => ParentView?.SetStatusMessage(false, null, 0);

        [DefaultValue(false)]
        public virtual bool IsPlaceholder => false;
        public virtual bool RunPlaceholder(bool shownByUser = false) => false;

        #region - ITabStripControllerView Members -
        /// <summary>
        /// Explicit implementation maps the interface's Visible onto the control's own Visible
        /// property.
        /// </summary>
        bool ITabStripControllerView.Visible
        {
            get => Visible;
            set => Visible = value;
        }
        #endregion
    }
}
