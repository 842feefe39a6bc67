/*
 * Pairs a 32-bit lot id with a 64-bit zone instance id, both required. ZoneConnectedData holds a
 * repeated list of these under its field 4.
 */
namespace DRASANEX.Sims4.Network.Area
{
  public class ConnectedNeighborhoodLot : ProtoBuffer.Serialization.ProtoMessageBase<ConnectedNeighborhoodLot>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint LotId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong ZoneInstanceId { get; set; }
  }
}
