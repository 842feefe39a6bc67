/*
 * Message wrapping one required outfit list from the persistence outfits namespace as field 1.
 */
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Persistence.Outfits;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetSimOutfits : ProtoMessageBase<SetSimOutfits>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Required)]
    public OutfitList Outfits { get; set; }
  }
}
