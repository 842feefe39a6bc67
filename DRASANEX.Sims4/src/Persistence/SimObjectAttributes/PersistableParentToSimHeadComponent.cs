/*
 * Links an object to a parent sim info id and a bone hash. Both are Fixed64, so each always takes
 * exactly 8 bytes on the wire.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableParentToSimHeadComponent : ProtoMessageBase<PersistableParentToSimHeadComponent>
  {
    [ProtoMember(1, ValueTypes.Fixed64)]
    [DefaultValue(0)]
    public ulong ParentSimInfoId { get; set; }

    [ProtoMember(2, ValueTypes.Fixed64)]
    [DefaultValue(0)]
    public ulong BoneHash { get; set; }
  }
}
