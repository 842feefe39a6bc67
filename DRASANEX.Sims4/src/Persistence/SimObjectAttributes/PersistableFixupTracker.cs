/*
 * Holds an object's pending fixups as one packed repeated field of unsigned 64-bit values. The
 * field is null on a new instance and is written as a single length-delimited record.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableFixupTracker : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableFixupTracker>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] PendingFixups { get; set; }

        public PersistableFixupTracker()
            : base()
        {
        }
    }
}
