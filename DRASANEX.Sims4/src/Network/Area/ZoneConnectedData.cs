/*
 * Groups the data for a connected zone. It holds a required GameInstanceInfoPB and the active lot
 * id. Repeated ZoneConnectedLotVersionData entries pair lot ids with versions, and repeated
 * ConnectedNeighborhoodLot entries pair lot ids with zone instance ids.
 */
namespace DRASANEX.Sims4.Network.Area
{
  public class ZoneConnectedData : ProtoBuffer.Serialization.ProtoMessageBase<ZoneConnectedData>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public DRASANEX.Sims4.S4Common.GameInstanceInfoPB InstanceInfo { get; set; }

    /// <summary>
    /// ActiveLotId is a uint, like the lot ids in both lists. Nothing here checks that it appears
    /// in either list.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint ActiveLotId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public ZoneConnectedLotVersionData[] LotVersions { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public ConnectedNeighborhoodLot[] NeighborhoodLots { get; set; }
  }
}
