/*
 * Pairs a 64-bit tag id (field 1) with an int count (field 2); GigObjectsTrackingData holds an
 * array of these for each zone.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class GigTagCount : ProtoMessageBase<GigTagCount> {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Optional)]
        public ulong TagId {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Int32, Kind = LabelKinds.Optional)]
        public int TagCount {
            get;
            set;
        }
    }
}
