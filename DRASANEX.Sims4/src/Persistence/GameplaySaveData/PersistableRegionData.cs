/*
 * Pairs a region id with a commodity tracker as a serializable message, and
 * PersistableRegionService holds a repeated array of these. RegionId starts at 0 and
 * CommodityTracker starts null.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    
    
    public class PersistableRegionData : ProtoBuffer.Serialization.ProtoMessageBase<PersistableRegionData> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong RegionId {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableCommodityTracker  CommodityTracker {
            get; set;
        }
    }
    
}

#pragma warning restore CS1591
