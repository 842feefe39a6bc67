/*
 * Records usage permissions for each utility. The component holds a repeated list of
 * AllowUtilityUsageData entries, each pairing a 32-bit utility value with an allow flag that
 * defaults to false.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class AllowUtilityUsageData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.AllowUtilityUsageData>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint UtilityEnum { get; set; }

        /// <summary>
        /// Because the default is false, an entry built without setting this flag reads as not
        /// allowed. Nothing stops two entries from naming the same utility.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool AllowUsage { get; set; }

        public AllowUtilityUsageData()
            : base()
        {
        }
    }

    public class PersistableUtilitiesComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableUtilitiesComponent>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.AllowUtilityUsageData[] AllowUtilityUsageList { get; set; }

        public PersistableUtilitiesComponent()
            : base()
        {
        }
    }
}
