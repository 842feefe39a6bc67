/*
 * Two enums of explicit numeric codes, one for exchange item kinds and one for social rich-data
 * kinds.
 */
using System;

namespace Sims4.UserData.Network.Consts
{
    public enum ExchangeItemTypes
    {
        /// <summary>
        /// Zero is InvalidType, so an unset field or default(ExchangeItemTypes) reads as invalid.
        /// </summary>
        InvalidType = 0,
        Household = 1,
        Blueprint = 2,
        Room = 3,
        AllTypes = 4,
    }

    public enum SocialRichDataType
    {
        /// <summary>
        /// Values are explicit and not declared in numeric order, so iterating the members differs
        /// from sorting them by value.
        /// </summary>
        Plaintext = 0,
        Trait = 1003,
        Achievement = 1001,
        Skill = 1002,
        Family = 32,
        Wish = 1004,
        Event = 1005,
        Rel_Bit = 1006,
        Career = 1007,
        Sim = 31,
        Mtx_Consumable = 204,

        Object = 201,
        Persona = 1,
        Cas_Part = 202,
        Blueprint = 203,
        Neighborhood = 101,
        ZoneInstance = 102,
        Lot = 103,
        Memory = 205,
    }
}
