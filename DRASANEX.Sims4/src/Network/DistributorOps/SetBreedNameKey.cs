/*
 * Message carrying one required unsigned 32-bit breed name key as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetBreedNameKey : ProtoMessageBase<SetBreedNameKey>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint BreedNameKey { get; set; }
  }
}
