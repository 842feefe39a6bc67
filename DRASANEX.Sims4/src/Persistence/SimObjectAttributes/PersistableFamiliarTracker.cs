/*
 * Stores a sim's familiars as protobuf. PersistableFamiliarTracker holds a repeated list of
 * FamiliarData entries next to a single active uid. Nothing in these classes ties that uid to an
 * entry in the list, and on a new tracker the list is null.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class FamiliarData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.FamiliarData>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong FamiliarUid { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint FamiliarType { get; set; }

        /// <summary>
        /// This is the only string field here. Its declared default is null, which is also what a
        /// new instance holds.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string FamiliarName { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong PetFamiliarId { get; set; }

        public FamiliarData()
            : base()
        {
        }
    }

    /// <summary>
    /// The active uid and the list are independent fields 1 and 2, written in field-number order
    /// with the list repeated unpacked.
    /// </summary>
    public class PersistableFamiliarTracker : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableFamiliarTracker>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong ActiveFamiliarUid { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.FamiliarData[] Familiars { get; set; }

        public PersistableFamiliarTracker()
            : base()
        {
        }
    }
}
