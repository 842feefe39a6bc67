/*
 * Message pairing a required unsigned type code with a list of unsigned 32-bit values.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetActorData : ProtoMessageBase<SetActorData>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint Type { get; set; }

    /// <summary>
    /// Packed, so all the values are written together in one length-delimited block rather than
    /// with one tag each.
    /// </summary>
    [ProtoMember(2, ValueTypes.UnsignedInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public uint[] Data { get; set; }
  }
}
