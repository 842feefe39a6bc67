/*
 * Message with one required unsigned 32-bit actor type as field 1.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetActorType : ProtoMessageBase<SetActorType>
  {
    public SetActorType()
    {
      // Matches the DefaultValue below, so a new instance already holds the declared default.
      this.ActorType = 200706046;
    }

    [DefaultValue(200706046L)]
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint ActorType { get; set; }
  }
}
