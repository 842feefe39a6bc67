/*
 * Describes a social notification with a required type and LocalizedString, plus optional account
 * id, sim id and event uid.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Area
{
  public class SocialNotification : ProtoBuffer.Serialization.ProtoMessageBase<SocialNotification>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Enum, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public SocialNotificationType Type { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public DRASANEX.Sims4.Network.Localization.LocalizedString LocalizedString { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong AccountId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong SimId { get; set; }

    /// <summary>
    /// Numbering skips 5, so EventUid goes on the wire under tag 6. Renumbering it to close the gap
    /// would break exchange with peers that expect tag 6.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint EventUid { get; set; }
  }
}
