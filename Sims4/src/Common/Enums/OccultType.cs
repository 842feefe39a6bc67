using System;

namespace Sims4.Common.Enums
{
    /// <summary>
    /// OccultType enum for masks, bit mask identifying what specific supernatural being can be used.
    /// Any supernatural creature requiring special considerations should include it's type in this enumeration.
    /// </summary>
    
    [Flags]
    public enum OccultType : uint
    {
        /// <summary>
        /// Single-bit flags, so several occult kinds can combine in one mask, e.g. Human | Vampire
        /// = 0x05.
        /// </summary>
        None        = 0x00,
        Human        = 0x01,
        Alien        = 0x02,
        Vampire        = 0x04,
        Mermaid        = 0x08,
        Spellcaster = 0x10
    }
}
