/*
 * Enumerates the kinds of game content pack. Base and BaseGame share value 0, Base is marked
 * obsolete, and Unknown is -1.
 */
using System;

namespace Sims4.Common.Enums
{
    public enum GamePackType
    {
        [Obsolete("Use BaseGame instead")]
        Base            = 0,
        BaseGame        = 0,
        ExpansionPack   = 1,
        GamePack        = 2,
        StuffPack       = 3,
        FreePack        = 4,
        DigitalContent  = 5, // Base launcher content
        Reward          = 6,

        Unknown      = -1 //Must be last
    };
}
