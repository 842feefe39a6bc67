/*
 * Describes animal assignments as serializable messages. PersistableAnimalService holds a repeated
 * array of PersistableAssignedAnimals, and each entry records an object id, a home id, an animal
 * type, an owner household, a zone and an open street id. Both classes use auto-properties, so the
 * ulong fields start at 0 and the array starts null.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    
    
    /// <summary>
    /// All six ulong members share one value-type argument and DefaultValueAttribute(0), which
    /// matches the 0 an auto-property of type ulong starts with.
    /// </summary>
    public class PersistableAssignedAnimals : ProtoBuffer.Serialization.ProtoMessageBase<PersistableAssignedAnimals> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong ObjId {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong HomeId {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong AnimalType {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong OwnerHouseholdId {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong ZoneId {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong OpenStreetId {
            get; set;
        }
    }
    
    /// <summary>
    /// AnimalData has no DefaultValueAttribute and stays null, not empty, until it is assigned.
    /// </summary>
    public class PersistableAnimalService : ProtoBuffer.Serialization.ProtoMessageBase<PersistableAnimalService> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableAssignedAnimals[]  AnimalData {
            get; set;
        }
    }
}

#pragma warning restore CS1591
