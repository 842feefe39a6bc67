/*
 * Carries an opaque byte payload for an object as one optional bytes field that is null by
 * default. This class does not interpret the payload's contents.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableStoredInfoComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableStoredInfoComponent>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Bytes), System.ComponentModel.DefaultValue(null)]
        public byte[] CustomData { get; set; }

        public PersistableStoredInfoComponent()
            : base()
        {
        }
    }
}
