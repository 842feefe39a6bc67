/*
 * Stops sound on an object channel, given a required 64-bit ObjectId and a required 32-bit
 * Channel, with no sound id of its own.
 */
namespace DRASANEX.Sims4.Network.Audio
{
  public class SoundStop : ProtoBuffer.Serialization.ProtoMessageBase<SoundStop>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong ObjectId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint Channel { get; set; } // What channel to stop
  }
}
