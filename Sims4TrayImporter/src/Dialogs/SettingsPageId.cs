/*
 * Identifies settings pages and records a page's load and save state as combinable flags.
 */
using System;

namespace Sims4TrayImporter.Dialogs
{
    internal enum SettingsPageId
    {
        None            = 0,
        General         = 1,
        Game            = 2,
        Folders         = 3,          // CC folders
        Update          = 4,
        Advanced        = 5,
        About           = 6,

        /// <summary>
        /// Values from 0x1000 up sit apart from the built-in pages 1 to 6.
        /// </summary>
        Custom          = 0x1000,
        Game2           = 0x1001,

    }

    [Flags]
    internal enum SettingsPageViewState
    {
        None        = 0x0,
        
        /// <summary>
        /// Each state is a single bit, so Dirty | Loaded (0x11) records a loaded page with pending
        /// changes.
        /// </summary>
        Dirty       = 0x1,       // pending changes

        Loading     = 0x8,
        Loaded      = 0x10,

        Saving      = 0x20,
        Saved       = 0x40,

        Busy        = 0x80,

        Error       = 0x100,
    }
}
