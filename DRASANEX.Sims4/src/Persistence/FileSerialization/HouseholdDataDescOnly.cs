/*
 * Maps household and scenario records onto protobuf fields, binding each property to a field
 * number and wire type. HouseholdDataDescOnly nests a ScenarioDataDescOnly at field 33, and
 * ScenarioData carries an array of SimRolePair messages.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public class HouseholdDataDescOnly : ProtoMessageBase<HouseholdDataDescOnly>
    {
        /// <summary>
        /// Required and encoded as Fixed64, so a serialized household must contain this id and it
        /// always takes eight bytes, unlike the varint UInt64 fields in this file.
        /// </summary>
        [ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong HouseholdId
        {
            get;
            set;
        }

        [ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.String)]
        [System.ComponentModel.DefaultValue(null)]
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Field 33 nests a ScenarioDataDescOnly, whose only field has the same number 1 and type
        /// UInt64 as ScenarioData.ScenarioId, so both types encode that id the same way.
        /// </summary>
        [ProtoMember(33, ProtoBuffer.Serialization.ValueTypes.Message)]
        [System.ComponentModel.DefaultValue(null)]
        public FileSerialization.ScenarioDataDescOnly ScenarioData
        {
            get;
            set;
        }
    }


    public class SimRolePair : ProtoMessageBase<SimRolePair>
    {
        [ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong SimId
        {
            get;
            set;
        }


        [ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong RoleId
        {
            get;
            set;
        }
    }


    public class ScenarioDataDescOnly : ProtoMessageBase<ScenarioDataDescOnly>
    {
        [ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong ScenarioId
        {
            get;
            set;
        }
    }


    public class ScenarioData : ProtoMessageBase<ScenarioData>
    {
        [ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong ScenarioId
        {
            get;
            set;
        }


        /// <summary>
        /// Repeated message field: each SimRolePair is written as its own field-2 entry, in array
        /// order.
        /// </summary>
        [ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SimRolePair[] SimRolePairs
        {
            get;
            set;
        }


        [ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong InstanceId
        {
            get;
            set;
        }
    }
}
