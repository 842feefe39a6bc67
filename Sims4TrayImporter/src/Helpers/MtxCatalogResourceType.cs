/*
 * Names the 32-bit resource type codes an MTX catalog can refer to. The enum is typed as uint so a
 * raw type field casts straight to a member and back. It does no work of its own.
 */
using Sims4.Common.Enums;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.Resources;
using Sims4.GameData.PackageHelper;
using File = System.IO.File;

namespace Sims4TrayImporter.Helpers
{
    /// <summary>
    /// Members are exact codes, not flags, so values are compared whole. A code not listed here
    /// still casts, but to an unnamed value.
    /// </summary>
    public enum MtxCatalogResourceType : uint
    {
        CASPART = 0x034AEECB,
        FEATURED_LOOK = 0x71BDB8A2,
        BLOCK = 0x07936CE0,
        CEILING_RAIL = 0x3F0C529A,
        COLUMN = 0x1D6DF1CF,
        DECO_TRIM = 0x13CF0ED2,
        FENCE = 0x0418FE2A,
        FLOOR_PATTERN = 0xB4F762C9,
        FLOOR_TRIM = 0x84C23219,
        FOUNDATION = 0x2FAE983E,
        PLATFORM = 0x99C07284,
        FOUNTAIN_TRIM = 0xE7ADA79D,
        FRIEZE = 0xA057811C,
        HALFWALL_TRIM = 0xFE33068E,
        LOCATOR = 0x48C28979,
        MODULAR_PIECE = 0xA0451CBD,
        MTX_BUNDLE = 0xAC03A936,
        OBJECT = 0x319E4F1D,
        POOL_TRIM = 0xA5DFFCF3,
        RAILING = 0x1C1CF1F7,
        ROOF = 0x91EDBD3E,
        ROOF_PATTERN = 0xF1EDBD86,
        ROOF_TRIM = 0xB0311D0F,
        LADDER = 0xCC09004D,
        STAIR = 0x9A20CD1C,
        STYLE = 0x9F5CFF10,
        STYLED_ROOM = 0x74050B1F,
        TERRAIN_PAINT = 0xEBCBB16C,
        WALL = 0x9151E6BC,
        WALL_PATTERN = 0xD5F0F921,
        WINDOW_SET = 0xA8F7B517,

        EXCHANGE_BLUEPRINT = 0x92352EA3,
        PATTERN = 0x515CA4CD,
        SHARED_ROOM = 0xDEADBEEF,
        SLOT_TYPE_SET = 0x3F163505,
    }
}
