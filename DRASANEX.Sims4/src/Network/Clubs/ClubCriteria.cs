using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Clubs
{
    /// <summary>
    /// A club membership or conduct criterion (ClubBuildingInfo, ClubConductRule, Club). Its fields are not mapped: they are kept in UninterpretedFields and written back unchanged.
    /// </summary>
    public class ClubCriteria : ProtoMessageBase<ClubCriteria>
    {
    }
}
