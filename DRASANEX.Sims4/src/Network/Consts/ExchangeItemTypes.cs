namespace DRASANEX.Sims4.Network.Consts
{
    /// <summary>
    /// AllTypes = 4 is a query value, and ItemTypeMax = 5 is the bound.
    /// </summary>
    public enum ExchangeItemTypes
    {
        InvalidType = 0,
        Household = 1,
        Blueprint = 2,
        Room = 3,
        AllTypes = 4,
        ItemTypeMax = 5,

        // Names the callers use for the same values.
        Unknown = InvalidType,
        HouseHold = Household,
        SimHousehold = Household,
        Residential = Household,
        HouseholdThumbnail = Household,
        Lot = Blueprint,
        LotBlueprintFile = Blueprint,
        BuildThumbnail = Blueprint,
        RoomThumbnail = Room,
        // Last of the thumbnail range Residential..VideoImage, as HouseholdThumbnail..RoomThumbnail.
        VideoImage = Room,
        Sublot = AllTypes,
        Both = AllTypes,
        // Household plus lot or room, tested with HhMetadata as Sublot is in TrayItem.GetFiles.
        GalleryLot = AllTypes,
    }

    public static class ExchangeItemTypesNames
    {
        static readonly string[] Names = { "InvalidType", "Household", "Blueprint", "Room", "AllTypes", "ItemTypeMax" };

        /// <summary>
        /// The type under the enum's own name: ToString of a value the alias members share may give any of their names.
        /// </summary>
        public static string GetName(this ExchangeItemTypes type) => (uint)type < Names.Length ? Names[(int)type] : type.ToString();
    }
}
