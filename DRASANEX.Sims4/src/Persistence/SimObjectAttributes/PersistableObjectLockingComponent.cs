/*
 * Keeps an object's locks as a repeated field of LockData messages. As messages they are written
 * unpacked, one tagged record per entry, and the array is null on a new instance.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableObjectLockingComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableObjectLockingComponent>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.LockData[] LockData { get; set; }

        public PersistableObjectLockingComponent()
            : base()
        {
        }
    }
}
