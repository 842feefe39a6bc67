/*
 * Declares the shape of a trait for display and the trait kinds it can have. ITraitModel groups
 * resolved text and image fields, hash and resource key fields, and fallback values along with
 * load and missing flags. TraitType keeps Sim-side kinds in the low 32 bits and lot-side kinds in
 * the high 32 bits.
 */
using System.Drawing;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace Sims4TrayImporter.TraitData
{
    public interface ITraitModel
    {
        #region Properties
        #region Complete
        ulong Id { get; set; }
        string Name { get; set; }
        string DisplayName { get; set; }
        string Description { get; set; }
        Image Image { get; set; }
        #endregion
        #region Optimize
        uint DisplayNameHash { get; set; }
        uint DescriptionHash { get; set; }
        ResourceKey ImageKey { get; set; }
        bool IsPrimaryAspiration { get; set; }
        bool IsAspirationBonus { get; set; }
        bool IsCustomContent { get; set; }
        #endregion
        #region Fallback
        bool IsMissing { get; set; }
        bool IsLoaded { get; set; }
        string FallbackDisplayName { get; set; }
        string FallbackDescription { get; set; }
        Image FallbackImage { get; set; }

        #endregion
        #endregion
    }

    /// <summary>
    /// Sim-side kinds are tested against SimTraitMask and lot-side kinds against LotTraitMask. For
    /// example, LotTrait &amp; LotTraitMask is nonzero, while LotTrait &amp; SimTraitMask is 0.
    /// PrimaryAspiration (0x1000) falls in the Sim half, and Invalid sets every bit, so it matches
    /// both masks.
    /// </summary>
    public enum TraitType : ulong
    {
        // Personality Traits
        Personality = 0x0000,

        // GamePlay Traits
        GamePlay = 0x0001,

        // Walkstyle Traits
        WalkStyle = 0x0002,

        unk3 = 0x0003,

        // Hidden Traits
        Hidden = 0x0004,
        reserved1 = 0x0005,
        Aspiration = 0x0006,

        reserved3 = 0x0007,

        reserved4 = 0x0008,

        reserved5 = 0x0009,

        reserved6 = 0x000A,

        reserved7 = 0x000B,

        // Primary Aspiration Bonus (0x1000)
        PrimaryAspiration = 0x1000,

        // Lot Trait (0x100000000)
        LotTrait = 0x0000000100000000,

        // Environment score badge (TraitView draws it with a wider shadow); a lot-side kind,
        // so it matches LotTraitMask.
        EnvironmentScore = 0x0000000200000000,

        Invalid = 0xFFFFFFFFFFFFFFFF,

        SimTraitMask = 0x00000000FFFFFFFF,
        LotTraitMask = 0xFFFFFFFF00000000
    }
}
