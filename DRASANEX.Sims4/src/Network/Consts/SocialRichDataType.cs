using System;

namespace DRASANEX.Sims4.Network.Consts {
    /// <summary>
    /// The numbers are used across languages, so keep each value fixed and add new kinds inside the
    /// range of their group.
    /// </summary>
    public enum SocialRichDataType {
        // Keep updated in social_objects.h
        Plaintext           = 0,
        Persona             = 1,

        // Misc, 1-31
        // 10-19 are reserved for individual presence data fields which are still to be returened

        // Persona, 1-31
        Sim                 = 31,
        /// <summary>
        /// 32 lies outside the Persona range of 1 to 31 stated above, so a range test on 1 to 31
        /// does not match Family.
        /// </summary>
        Family              = 32,  // 32 is a family/household/sim group which might have several zones and blueprints

        // Zone, 100-199
        Neighborhood        = 101,
        ZoneInstance        = 102,
        Lot                 = 103,

        // Object, 200-299
        Object              = 201,
        CasPart             = 202,
        Blueprint           = 203,
        MtxConsumable       = 204,
        Memory              = 205,

        // Achievements, 1001+
        Achievement         = 1001,
        Skill               = 1002,
        Trait               = 1003,
        Wish                = 1004,
        Event               = 1005,
        RelBit              = 1006,
        Career              = 1007,
    }
}
