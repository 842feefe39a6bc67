/*
 * Message wrapping one required pelt layer list, a message type from the persistence outfits
 * namespace.
 */
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Persistence.Outfits;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetPeltLayers : ProtoMessageBase<SetPeltLayers>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Required)]
    public PeltLayerDataList PeltLayers { get; set; }
  }
}
