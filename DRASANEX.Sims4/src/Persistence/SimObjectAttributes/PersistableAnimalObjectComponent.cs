/*
 * Stores one unsigned 64-bit home id for an animal object as optional protobuf field 1. Its
 * declared default of zero is also what a newly constructed instance holds.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableAnimalObjectComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableAnimalObjectComponent>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong AssignedHomeId { get; set; }

        public PersistableAnimalObjectComponent()
            : base()
        {
        }
    }
}
