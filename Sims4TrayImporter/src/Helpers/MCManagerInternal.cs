/*
 * Switches an optional MC module on and off and keeps registered controls in step with that
 * switch. The module is found by type name in the S4TI.MC assembly. Activation goes through
 * EnabledMC inside try blocks and only after IsInstalled finds the type. _state holds bit 0x1 when
 * switched on and adds 0x2 when the module was also activated, and ReloadLanguage checks that
 * second bit. Init reads the saved setting and activates without touching controls, while the
 * IsEnabled setter activates and then pushes the new state to each registered control.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Sims4.UserData;
using Sims4TrayImporter.Controls;

namespace Sims4TrayImporter.Helpers
{
    internal static class MCManagerInternal
    {
        private static bool? _installed;
        private static bool _isEnabled;
        private static int _state;
        private delegate void UpdateControlDelegate(IMCControl control, bool enabled);

        internal static bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Only a real change acts, so assigning the current value again neither
                // re-activates nor notifies controls.
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    Activate(value);
                    UpdateControls(value);
                }
            }
        }

        internal static int State
        {
            get { return _state; }
        }

        internal static void Init()
        {
            try
            {
                // A missing or unreadable setting leaves the module off; the empty catch swallows
                // the error.
                if (Properties.Settings.Default.MC)
                {
                    _isEnabled = true;
                }
            }
            catch { }
            Activate(_isEnabled);
        }

        internal static void Save()
        {
            try
            {
                Properties.Settings.Default.MC = _isEnabled;
            }
            catch { }
        }

        private static void UpdateControl(IMCControl control, bool enabled)
        {
            control.SetMCState(enabled);
        }

        static List<IMCControl> controls = new List<IMCControl>();

        private static void UpdateControls(bool enabled)
        {
            if (controls != null)
            {
                var call = new UpdateControlDelegate(UpdateControl);
                foreach (var c in controls)
                {
                    // A control created on another thread is updated through Invoke on its own
                    // thread; items that are not WinForms controls are called directly.
                    var control = c as Control;
                    if (control != null && control.InvokeRequired)
                    {
                        control.Invoke(call, control, enabled);
                    }
                    else
                    {
                        c.SetMCState(enabled);
                    }
                }
            }
        }

        internal static void RegisterControl(IMCControl control)
        {
            if (controls == null) controls = new List<IMCControl>();
            controls.Add(control);
            // A new control immediately receives the current state; an unregistered one is
            // switched off.
            control.SetMCState(IsEnabled);
        }

        internal static void UnregisterControl(IMCControl control)
        {
            if (controls == null)
                return;
            controls.Remove(control);
            control.SetMCState(false);
        }

        internal static void Update()
        {
            UpdateControls(_isEnabled);
        }


        internal static bool IsInstalled()
        {
            if (!_installed.HasValue)
            {
                // Type.GetType with an assembly-qualified name returns null when the assembly or
                // type can't be found; the answer is cached after the first check.
                _installed = System.Type
                         .GetType(typeof(MainForm).Namespace + ".MC.MCManager, S4TI.MC") != null;
            }
            return _installed.Value;
        }

        private static void Activate(bool value)
        {
            // The state is rebuilt on each call: 0x1 when on, plus 0x2 when installed and switched
            // on without an exception reaching this catch.
            _state = value ? 0x1 : 0x0;
            try
            {
                if (IsInstalled())
                {
                    EnabledMC(value);
                    if (value)
                        _state |= 0x2;
                }
            }
            catch { }
        }

        /// <summary>
        /// Kept in its own method so MC.MCManager is resolved only when this method is compiled and
        /// called, after IsInstalled has found it.
        /// </summary>
        private static void EnabledMC(bool enabled)
        {
            try
            {
                MC.MCManager.IsEnabled = enabled;
            }
            catch { }
        }

        internal static void ReloadLanguage()
        {
            if (_isEnabled && (_state & 0x2) == 0x2)
            {
                ReloadLanguageMC();
            }
        }

        private static void ReloadLanguageMC()
        {
            MC.MCManager.ReloadLocale();
        }

        internal static void EditItemMC(TrayItem trayItem)
        {
            MC.MCManager.EditItem(trayItem);
        }
    }
}
