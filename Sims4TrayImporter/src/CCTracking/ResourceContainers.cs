/*
 * Flags with a source in the low byte (Self, External) and a location in the next byte (Game,
 * Mods, Custom).
 */
using System;

namespace Sims4TrayImporter.CCTracking
{
    [Flags]
    public enum ResourceContainers
    {
        None = 0x0,

        Self = 0x1,
        External = 0x2,

        Game = 0x100,
        Mods = 0x200,
        Custom = 0x400,
        Stock = Game,       // names of another version
        Innate = Mods,

        /// <summary>
        /// AND with a mask to read one half, for example 0x0302 &amp; SourceMask gives 0x02, which
        /// is External.
        /// </summary>
        SourceMask = 0x00FF,
        LocationMask = 0xFF00,
    }
}
