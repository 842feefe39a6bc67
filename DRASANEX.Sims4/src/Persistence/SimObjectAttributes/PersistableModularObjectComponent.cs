/*
 * Lists the piece ids of a modular object as a packed Fixed64 array, so every id takes eight
 * bytes. For example, four pieces give a 32-byte payload after the tag and length.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableModularObjectComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableModularObjectComponent>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] PieceIds { get; set; }

        public PersistableModularObjectComponent()
            : base()
        {
        }
    }
}
