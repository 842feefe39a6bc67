/*
 * Declares venue and room category enums for tray blueprint metadata, plus an extension method on
 * TrayBlueprintMetadata that yields a VenueType. The venue enum holds a large legacy set of
 * identifiers and a small current set side by side.
 */
namespace DRASANEX.Sims4.Network.Exchange
{
    public static class TrayBluePrintMetadataExtension
    {
        public static VenueType GetCommonVenueType(this TrayBlueprintMetadata trayBPmeta)
        {
            return default(VenueType);
        }
    }

    /// <summary>
    /// The ulong backing is needed because several legacy values, such as 17118486300993891057,
    /// exceed long.MaxValue (9223372036854775807).
    /// </summary>
    public enum VenueType : ulong
    {
        // old
        Residential_Old = 9199874835966321189,
        Nightclub_Old = 17118486300993891057,
        Museum_Old = 9062092596425276869,
        Gym_Old = 14462824576067774414,
        Library_Old = 6985233094742415382,
        Park_Old = 1004273252698292569,
        Bar_Old = 10978703245831780935,
        Lounge_Old = 14467596456533263872,
        Generic_Old = 14412837649824287284,
        /// <summary>
        /// Numerically Generic_Old plus one.
        /// </summary>
        GenericUnknown = 14412837649824287285,

        // new
        Residential = 0x6FC6,
        Nightclub = 0x41E6,
        Museum = 0x41EC,
        Gym = 0x41E9, 
        Library = 0x41EA,
        Park = 0x64F7,
        Bar = 0x41E5,
        Lounge = 0x41EB,
        Generic = 0x243F,
        Retail = 0x19AC5,
        RentalCabin = 0x194FB,
        ForestPark = 0x1A3BD,
        RelaxationCenter = 0x1CD77,
        Pool = 0x1E392,
        Restaurant = 0x1FE99
    }

    public enum RoomType : uint
    {
        Kitchen = 0x112,
        Bathroom = 0x10F,
        Bedroom = 0x110,
        LivingRoom = 0x10E,
        DiningRoom = 0x111,
        Study = 0x114,
        Outdoors = 0x113,
        KidsRoom = 0x360,
        CareerAndMisc = 0x117
    }
}
