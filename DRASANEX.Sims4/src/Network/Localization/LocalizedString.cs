/*
 * Localized text as a required uint32 hash, with repeated LocalizedStringToken messages as its
 * tokens.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Localization
{
    public class LocalizedString : ProtoMessageBase<LocalizedString>
    {
        [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint Hash { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public LocalizedStringToken[] Tokens { get; set; }
    }
}
