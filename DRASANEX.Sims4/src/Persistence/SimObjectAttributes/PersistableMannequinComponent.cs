/*
 * Wraps a single nested MannequinSimData message in field 1, with null as the declared default
 * when no data is set.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableMannequinComponent : ProtoMessageBase<PersistableMannequinComponent>
  {
    [ProtoMember(1, ValueTypes.Message)]
    [DefaultValue(null)]
    public MannequinSimData SimInfoData { get; set; }
  }
}
