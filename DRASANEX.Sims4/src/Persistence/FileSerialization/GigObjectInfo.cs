/*
 * Pairs an object's 64-bit id (field 1) with a 64-bit definition value (field 2);
 * GigObjectsTrackingData keeps these in its Objects array.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class GigObjectInfo : ProtoMessageBase<GigObjectInfo> {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Optional)]
        public ulong ObjId {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Optional)]
        public ulong ObjDef {
            get;
            set;
        }
    }

}
