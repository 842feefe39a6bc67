using System;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// The byte of flags stored next to the pack id of catalog products, CAS parts and featured
    /// looks.
    /// </summary>
    [Flags]
    public enum PackFlags : byte
    {
        None = 0x00,
    }
}
