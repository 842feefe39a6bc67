/*
 * Holds one animation event entry as a protocol buffer message of three required fields.
 * AnimationRequestBlock carries a repeated list of these under its field 2.
 */
namespace DRASANEX.Sims4.Network.Animation
{
  public class AnimationEventHandler : ProtoBuffer.Serialization.ProtoMessageBase<AnimationEventHandler>
  {
    /// <summary>
    /// Field numbers 1 to 3 fix each value's place on the wire, so renumbering breaks exchange with
    /// peers using this schema.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint EventType { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint EventId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong Tag { get; set; }
  }
}
