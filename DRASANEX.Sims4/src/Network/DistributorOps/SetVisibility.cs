/*
 * Message with a required visibility flag and two optional flags, for inheriting visibility and
 * for a drop shadow, which read as false when not sent.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetVisibility : ProtoMessageBase<SetVisibility>
  {
    [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool Visibility { get; set; }

    [DefaultValue(false)]
    [ProtoMember(2, ValueTypes.Bool)]
    public bool Inherits { get; set; }

    [DefaultValue(false)]
    [ProtoMember(3, ValueTypes.Bool)]
    public bool EnableDropShadow { get; set; }
  }
}
