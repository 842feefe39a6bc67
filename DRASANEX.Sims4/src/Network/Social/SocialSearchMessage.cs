/*
 * Declares a protobuf message that pairs a Prefix string with SearchResults, a repeated list of
 * LocalizedStringToken messages from the Localization namespace.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialSearchMessage : ProtoMessageBase<SocialSearchMessage> {

        [ProtoMember(1, ValueTypes.String)]
        [DefaultValue(null)]
        public string Prefix { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public LocalizedStringToken[] SearchResults { get; set; }
    }
}
