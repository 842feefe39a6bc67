/*
 * Saves one flag, RequiresClaiming, as a protobuf bool in field 1, with false as its declared
 * default.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableObjectClaimComponent : ProtoMessageBase<PersistableObjectClaimComponent>
  {
    [DefaultValue(false)]
    [ProtoMember(1, ValueTypes.Bool)]
    public bool RequiresClaiming { get; set; }
  }
}
