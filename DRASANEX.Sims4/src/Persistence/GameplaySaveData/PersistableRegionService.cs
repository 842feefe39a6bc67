/*
 * Holds all region entries as one repeated array of PersistableRegionData, which is null until
 * assigned and has no DefaultValueAttribute.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    
    
    public class PersistableRegionService : ProtoBuffer.Serialization.ProtoMessageBase<PersistableRegionService> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableRegionData[]  RegionData {
            get; set;
        }
    }
    
}

#pragma warning restore CS1591
