/*
 * Message that selects a material state by a required name hash, with optional opacity and
 * transition floats that read as zero when absent.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetMaterialState : ProtoMessageBase<SetMaterialState>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint StateNameHash { get; set; }

    [DefaultValue(0f)]
    [ProtoMember(2, ValueTypes.Float)]
    public float Opacity { get; set; }

    [DefaultValue(0f)]
    [ProtoMember(3, ValueTypes.Float)]
    public float Transition { get; set; }
  }
}
