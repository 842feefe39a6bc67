/*
 * Describes a friend-related social request as a protobuf message: two 64-bit identifiers, three
 * optional strings and a flag. Each is bound to a fixed field number from 1 to 6, and those
 * numbers must stay stable for existing senders and readers.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Social {
public class SocialFriendMessage : ProtoMessageBase<SocialFriendMessage> {

    [ProtoMember(1, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong SimId { get; set; }

    [ProtoMember(2, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong Nucleusid { get; set; }

    [ProtoMember(3, ValueTypes.STRING)]
    [System.ComponentModel.DefaultValue(null)]
    public string Note { get; set; }

    [ProtoMember(4, ValueTypes.STRING)]
    [System.ComponentModel.DefaultValue(null)]
    public string Prefix { get; set; }

    [ProtoMember(5, ValueTypes.STRING)]
    [System.ComponentModel.DefaultValue(null)]
    public string Persona { get; set; }

    /// <summary>
    /// The declared default is false, which is also the C# default for bool, so a new instance
    /// already holds the declared value.
    /// </summary>
    [ProtoMember(6, ValueTypes.BOOL)]
    [System.ComponentModel.DefaultValue(false)]
    public bool CheatForce { get; set; }

}
}
