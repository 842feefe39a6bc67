/*
 * Message with a required grubby flag and an optional filthy flag that reads as false when absent.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetGrubby : ProtoMessageBase<SetGrubby>
  {
    [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool IsGrubby { get; set; }

    [DefaultValue(false)]
    [ProtoMember(2, ValueTypes.Bool)]
    public bool IsFilthy { get; set; }
  }
}
