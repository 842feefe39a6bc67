/*
 * Holds a repeated list of nested LockData messages, each written as its own length-delimited
 * record under field 1.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistablePortalLockingComponent : ProtoMessageBase<PersistablePortalLockingComponent>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public LockData[] LockData { get; set; }
  }
}
