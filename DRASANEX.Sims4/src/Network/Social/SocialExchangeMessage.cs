/*
 * Declares a protobuf message that wraps one nested ExchangeSocialEnvelope message from the
 * Exchange namespace under tag 1, null by default.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Exchange;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialExchangeMessage : ProtoMessageBase<SocialExchangeMessage> {

        [ProtoMember(1, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeSocialEnvelope Envelope { get; set; }
    }
}
