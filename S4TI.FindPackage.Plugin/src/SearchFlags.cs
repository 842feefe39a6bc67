/*
 * Holds a list of string flags that the searches and the application test by exact, case-sensitive
 * name. AddFlag keeps the names unique. Adding a new name that starts with ui., or removing any
 * such name, calls AppMain.UpdateUI(null); Clear empties the list without that call.
 */
using System;
using System.Collections.Generic;

namespace FindPackage
{
    internal class SearchFlags
    {
        private List<String> _flags;

        public SearchFlags()
        {
            this._flags = new List<String>();
        }

        public IReadOnlyList<String> Flags => this._flags;

        public Boolean HasFlag(String flag)
        {
            return this._flags.IndexOf(flag) != -1;
        }

        public void SetFlag(String flag, Boolean enabled)
        {
            if (enabled) this.AddFlag(flag);
            else this.RemoveFlag(flag);
        }

        public void AddFlag(String flag)
        {
            Int32 i = this._flags.IndexOf(flag);

            if (i == -1)
            {
                this._flags.Add(flag);

                if ((flag != null) && flag.StartsWith("ui."))
                {
                    AppMain.UpdateUI(null);
                }
            }
        }

        public void RemoveFlag(String flag)
        {
            // Removes a single occurrence, and still refreshes the UI for a ui. flag even when
            // that flag was not present.
            this._flags.Remove(flag);

            if ((flag != null) && flag.StartsWith("ui."))
            {
                AppMain.UpdateUI(null);
            }
        }

        public void Clear()
        {
            this._flags.Clear();
        }
    }
}
