/*
 * Message for one body part entry: a required 64-bit id and body type, plus an optional 64-bit
 * color shift, as protocol buffer fields 1 to 3.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;
using Sims4.GameData.Enums;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class PartData : ProtoMessageBase<PartData>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt64, Kind = LabelKinds.Required)]
    public ulong Id { get; set; }

    /// <summary>
    /// The BodyType enum is written as an unsigned 32-bit value, so its values must fit that range.
    /// </summary>
    [ProtoMember(2, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public BodyType BodyType { get; set; }

    [DefaultValue(4.611686E+18f)]
    [ProtoMember(3, ValueTypes.UnsignedInt64)]
    public ulong ColorShift { get; set; }
  }
}
