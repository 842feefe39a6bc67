/*
 * Holds the id of the moving family and an in-game eviction flag; both fields are optional and
 * default to 0 and false.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class MoveInMoveOutInfo : ProtoMessageBase<MoveInMoveOutInfo>
    {
        [DefaultValue(0), ProtoMember(1, ValueTypes.UInt64)]
        public ulong MovingFamilyId { get; set; }

        [DefaultValue(false), ProtoMember(2, ValueTypes.Bool)]
        public bool IsInGameEvict { get; set; }
     }
}
