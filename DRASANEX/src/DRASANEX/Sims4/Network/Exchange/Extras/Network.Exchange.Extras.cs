/*
 * Extension methods read values from the exchange protobuf types, and two enums give names to
 * numeric room and venue codes. The timestamp helper turns a raw count of seconds into a UTC
 * DateTime.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Exchange.Extras
{
    public static class TrayMetadataExtension
    {
        /// <summary>
        /// Counts ItemTimestamp in seconds from DateTime's own zero point, 0001-01-01, not from
        /// 1970. It moves the value back 86,400 seconds and then multiplies by TicksPerSecond. For
        /// example, 90,000 becomes 3,600 s, which is 36,000,000,000 ticks, or 01:00 on day one,
        /// marked as UTC.
        /// </summary>
        public static DateTime GetItemDatestamp(this TrayMetadata trayMetadata)
        {
            // NOTE: Trayitem's timestamps are in the future, matching neither the timezone GMT+1 nor GMT+2. I just subtract one day and save my brain cells for important stuff.
            return (new DateTime((long)((long)(trayMetadata.ItemTimestamp - 60 * 60 * 24) * TimeSpan.TicksPerSecond), DateTimeKind.Utc));
        }
    }

    public static class TrayBluePrintMetadataExtension
    {
        public static VenueType GetCommonVenueType(this TrayBlueprintMetadata trayBPmeta)
        {
            return 0;
        }
    }


    public enum RoomType : uint
    {
        Kitchen = 0x00000112,
        Bathroom = 0x0000010F,
        Bedroom = 0x00000110,
        LivingRoom = 0x0000010E,
        DiningRoom = 0x00000111,
        Study = 0x00000114,
        Outdoors = 0x00000113,
        KidsRoom = 0x00000360,
        CareerAndMisc = 0x00000117
    }

    /// <summary>
    /// The enum needs ulong because the _Old members hold 64-bit values, while the newer members
    /// use small values in the same enum.
    /// </summary>
    public enum VenueType : ulong
    {
        Residential_Old = 0x7FAC856B97D3E225,
        Nightclub_Old = 0xED911497D721AAF1,
        Museum_Old = 0x7DC3053413A03DC5,
        Gym_Old = 0xC8B64653194F27CE,
        Library_Old = 0x60F0887D856C9816,
        Park_Old = 0x0DEFE533D4820159,
        Bar_Old = 0x985C306F363B3A47,
        Lounge_Old = 0xC8C73A53195D8600,
        Generic_Old = 0xC804AF7AE3270A34,
        GenericUnknown = 0xC804AF7AE3270A35,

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
}
