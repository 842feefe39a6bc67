/*
 * Groups one street's saved state as a serializable message: a street id, its civic policy
 * provider data and its eco footprint data. Both nested members are null on a new instance. A
 * PersistableCivicPolicyProviderData, with its RequiresInitialLayerSetup of true, exists here only
 * once one is assigned.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    
    
    public class PersistableStreetData : ProtoBuffer.Serialization.ProtoMessageBase<PersistableStreetData> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong StreetId {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableCivicPolicyProviderData  CivicProviderData {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableStreetEcoFootprintData  StreetEcoFootprintData {
            get; set;
        }
    }
    
}

#pragma warning restore CS1591
