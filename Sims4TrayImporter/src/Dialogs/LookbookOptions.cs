using System;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// What the look book of an export with CC holds besides its text.
    /// </summary>
    [Flags]
    public enum LookbookOptions
    {
        None = 0x0,
        Images = 0x1,
        Optimized = 0x2
    }
}
