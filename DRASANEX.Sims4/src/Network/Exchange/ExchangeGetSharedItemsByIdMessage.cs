/*
 * Carries a repeated list of opaque byte-string ids and is sent as field 24 of
 * ExchangeControlMessage.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// Each element of RemoteIds is its own byte array, the same form as
    /// ExchangeItemWithStatus.RemoteId.
    /// </summary>
    public class ExchangeGetSharedItemsByIdMessage : ProtoMessageBase<ExchangeGetSharedItemsByIdMessage>
    {
        // Field(1) type="repeated,bytes,"
        [ProtoMember(1, ValueTypes.Bytes, Kind = LabelKinds.Repeated)]
        public byte[][] RemoteIds { get; set; }
    }
}
