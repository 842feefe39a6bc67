/*
 * Holds every street's saved state as one repeated array of PersistableStreetData, which is null
 * until assigned and has no DefaultValueAttribute.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    
    
    public class PersistableStreetService : ProtoBuffer.Serialization.ProtoMessageBase<PersistableStreetService> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableStreetData[]  StreetData {
            get; set;
        }
    }
    
}

#pragma warning restore CS1591
