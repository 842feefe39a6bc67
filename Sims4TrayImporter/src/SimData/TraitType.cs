/*
 * Names trait categories as 64-bit codes: sequential small values, a separate 4096 code, and an
 * invalid marker.
 */
namespace Sims4TrayImporter.SimData
{
    public enum TraitType : ulong
    {
        Personality = 0U,
        GamePlay = 1U,
        WalkStyle = 2U,
        unk3 = 3U,
        Hidden = 4U,
        reserved1 = 5U,
        Aspiration = 6U,
        reserved3 = 7U,
        reserved4 = 8U,
        reserved5 = 9U,
        PrimaryAspiration = 4096U,
        /// <summary>
        /// Equals ulong.MaxValue, with every bit set.
        /// </summary>
        Invalid = 18446744073709551615U
    }
}
