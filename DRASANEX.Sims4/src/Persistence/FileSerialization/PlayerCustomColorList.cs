/*
 * Maps one part, identified by a ResourceKey message under field 1, to a packed array of 64-bit
 * color shift values under field 2; PlayerCustomColors holds a list of these.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class PlayerCustomColorList : ProtoMessageBase<PlayerCustomColorList> {
        [ProtoMember(1, ValueTypes.Object, Kind = LabelKinds.Optional)]
        public ResourceKey PartId {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
        public ulong[] ColorShifts {
            get;
            set;
        }
    }
}
