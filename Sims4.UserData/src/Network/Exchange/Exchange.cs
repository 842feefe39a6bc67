/*
 * Numeric codes for room and venue kinds. RoomType is backed by uint and VenueType by ulong, so
 * casts must use those widths.
 */
using Sims4.UserData.Persistence;
using Sims4.UserData.Network.Exchange;
using Sims4.UserData.Network.LotTemplatePB;
using Sims4.UserData.Network.ResourceKeys;

namespace Sims4.UserData.Network.Exchange
{
    public enum RoomType : uint 
    {
        /// <summary>
        /// Declaration order does not follow value order: LivingRoom at 0x010E sits below Bedroom
        /// at 0x0110, and KidsRoom at 0x0360 is 864.
        /// </summary>
        Bedroom = 0x0110, // 272
        LivingRoom = 0x010E, // 270
        DiningRoom = 0x0111, // 273
        Kitchen = 0x0112, // 274
        Study = 0x0114, // 276
        Outdoors = 0x0113, // 275
        KidsRoom = 0x0360,
        Bathroom = 0x010f,
        CareerAndMisc = 0x0117,
    }

    public enum VenueType : ulong {
        /// <summary>
        /// The _Old members hold 64-bit values that need the ulong base type, while the unsuffixed
        /// members below all fit in 32 bits.
        /// </summary>
        Residential_Old = 9199874835966321189ul,
        Nightclub_Old = 17118486300993891057ul,
        Museum_Old = 9062092596425276869ul,
        Gym_Old = 14462824576067774414ul,
        Library_Old = 6985233094742415382ul,
        Park_Old = 1004273252698292569ul,
        Bar_Old = 10978703245831780935ul,
        Lounge_Old = 14467596456533263872ul,
        Generic_Old = 14412837649824287284ul,
        /// <summary>
        /// GenericUnknown is Generic_Old plus one: 14412837649824287284 + 1 = 14412837649824287285.
        /// </summary>
        GenericUnknown = 14412837649824287285ul, 
        
        Residential = 28614ul,
        Nightclub = 0x000041E6, //16870
        Museum = 0x000041EC, //16876
        Gym = 0x000041E9, //16873
        Library = 0x000041EA, //16874
        Park = 25847ul,
        Bar = 0x000041E5, //16869
        Lounge = 0x000041EB, //16875
        Generic = 0x0000243F, //9279
        Retail = 105157ul,
        RentalCabin = 103675ul,
        ForestPark = 107453ul,
        RelaxationCenter = 118135ul,
        Pool = 123794ul,
        Restaurant = 130713ul,
    }
}
