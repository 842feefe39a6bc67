/*
 * Carries a batch of LocalizedString messages as one repeated field under tag 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Localization
{
    public class LocalizedStringValidate : ProtoMessageBase<LocalizedStringValidate>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public LocalizedString[] LocalizedStrings { get; set; }
    }
}
