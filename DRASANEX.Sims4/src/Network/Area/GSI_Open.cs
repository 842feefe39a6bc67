/*
 * Holds an Ip string and a Port as required fields, plus an optional ZoneId and an optional
 * AdditionalParams string.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Area
{
  public class GSI_Open : ProtoBuffer.Serialization.ProtoMessageBase<GSI_Open>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.String, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public string Ip { get; set; }

    /// <summary>
    /// Port is a 32-bit unsigned field with no range check here, so values above 65535 encode
    /// without complaint.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint Port { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong ZoneId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.String)]
    [DefaultValue(null)]
    public string AdditionalParams { get; set; }
  }
}
