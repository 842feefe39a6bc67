/*
 * Targets a sound channel on an object by ObjectId and Channel, both required. SoundStop carries
 * the same pair, and SoundStart holds it as optional fields.
 */
namespace DRASANEX.Sims4.Network.Audio
{
  public class SoundSkipToNext : ProtoBuffer.Serialization.ProtoMessageBase<SoundSkipToNext>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong ObjectId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint Channel { get; set; }
  }
}
