/*
 * Message with a required 64-bit id, an optional orientation quaternion and an optional float
 * time; when the optional fields are absent they read as null and zero.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.Math;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class RouteCancel : ProtoMessageBase<RouteCancel>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt64, Kind = LabelKinds.Required)]
    public ulong Id { get; set; }

    [DefaultValue(null)]
    [ProtoMember(2, ValueTypes.Message)]
    public Quaternion Orientation { get; set; }

    [DefaultValue(0f)]
    [ProtoMember(3, ValueTypes.Float)]
    public float Time { get; set; }
  }
}
