using System;
using DRASANEX.Sims4.Network.UI;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// This is for deleting a relationship from one sim to the other.
    /// </summary>
    public class RelationshipDelete : ProtoMessageBase<RelationshipDelete>
    {
        /// <summary>
        /// Sim ID of the actor in the relationship update/delete
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ActorSimId { get; set; }

        /// <summary>
        /// Sim ID of the target of the relationship update/delete.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong TargetId { get; set; }
    }
}
