/*
 * Persists the candidate fish for a fishing location. The component requires one FishingData
 * message, and that message holds a packed array of fish ids.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class FishingData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.FishingData>
    {
        /// <summary>
        /// Fixed64 writes each id as exactly eight bytes instead of a varint. For example, three
        /// ids always pack into a 24-byte payload, whatever their values.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] PossibleFishIds { get; set; }

        public FishingData()
            : base()
        {
        }
    }

    public class PersistableFishingLocationComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableFishingLocationComponent>
    {
        /// <summary>
        /// This field is required but null on a new component, so it must be set before the message
        /// is complete.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.FishingData FishingData { get; set; }

        public PersistableFishingLocationComponent()
            : base()
        {
        }
    }
}
