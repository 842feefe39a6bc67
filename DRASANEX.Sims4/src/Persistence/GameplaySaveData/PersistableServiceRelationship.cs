using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
    /// <summary>
    /// One relationship record of PersistableRelationshipService. Its fields are not mapped: they are kept in UninterpretedFields and written back unchanged.
    /// </summary>
    public class PersistableServiceRelationship : ProtoMessageBase<PersistableServiceRelationship>
    {
    }
}
