/*
 * Message carrying one required unsigned 32-bit hash of a geometry state name.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetGeometryState : ProtoMessageBase<SetGeometryState>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint StateNameHash { get; set; }
  }
}
