/*
 * Pairs a 32-bit lot id with a 64-bit version number, both required. ZoneConnectedData carries a
 * repeated list of these as LotVersions.
 */
namespace DRASANEX.Sims4.Network.Area
{
  public class ZoneConnectedLotVersionData : ProtoBuffer.Serialization.ProtoMessageBase<ZoneConnectedLotVersionData>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint LotID { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong Version { get; set; }
  }
}
