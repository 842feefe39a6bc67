/*
 * Contract for a household's saved state, with members grouped into common fields, gameplay data
 * and the fields carried when a household is shared through the exchange. Every member has both a
 * getter and a setter, so an implementation must store each value and any caller can replace it.
 */
namespace DRASANEX.Sims4.Interfaces.Persistence
{
    using DRASANEX.Sims4.Persistence.FileSerialization;
    using DRASANEX.Sims4.Persistence.GameplaySaveData;
    public interface IHouseholdData
    {
        #region Serialized Members
        #region Common
        ulong AccountId { get; set; }
        ulong HouseholdId { get; set; }
        string Name { get; set; }
        ulong HomeZone { get; set; }
        ulong Money { get; set; }
        DRASANEX.Sims4.Persistence.FileSerialization.ObjectList Inventory { get; set; }
        ulong CreationTime { get; set; }
        /// <summary>
        /// Typed as object, so callers must cast it to whatever type an implementation stores here.
        /// </summary>
        object Sims { get; set; }
        #endregion
        #region Gameplay
        GameplayHouseholdData GameplayData { get; set; }
        #endregion
        #region Exchange
        string Description { get; set; }
        ulong LastModifiedTime { get; set; }
        ulong CreatorId { get; set; }
        string CreatorName { get; set; }
        byte[] CreatorUuid { get; set; }
        ulong ModifierId { get; set; }
        string ModifierName { get; set; }
        RewardPartList RewardInventory { get; set; }
        bool Hidden { get; set; }
        bool IsUnplayed { get; set; }
        ulong PremadeHouseholdTemplateId { get; set; }
        #endregion
        #endregion
    }
}
