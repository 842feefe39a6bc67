/*
 * Message carrying a single required count of retail lots owned.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class OwnedRetailLotCountMessage : ProtoMessageBase<OwnedRetailLotCountMessage>
    {
        [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Required)]
        public uint OwnedLotCount { get; set; }
    }
}
