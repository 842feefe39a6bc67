/*
 * Returns a list of persona strings, each written as its own field 1 entry.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Social {
public class SocialPersonaResponseMessage : ProtoMessageBase<SocialPersonaResponseMessage> {

    [ProtoMember(1, ValueTypes.STRING, Kind = LabelKinds.REPEATED)]
    public string [] Personas { get; set; }

}
}
