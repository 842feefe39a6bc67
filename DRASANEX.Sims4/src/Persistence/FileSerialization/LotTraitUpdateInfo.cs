/*
 * Pairs a lot's info with its trait IDs. LotTraits is packed, so all the Fixed64 trait IDs go into
 * one length-prefixed block under tag 1, eight bytes each.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class LotTraitUpdateInfo : ProtoBuffer.Serialization.ProtoMessageBase<LotTraitUpdateInfo> {
        // Methods
        public LotTraitUpdateInfo() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public LotOwnerInfo LotOwnerInfo { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] LotTraits { get; set; }
    }
}
