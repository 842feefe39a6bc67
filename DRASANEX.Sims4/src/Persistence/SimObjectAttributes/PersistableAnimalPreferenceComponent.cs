/*
 * Defines a nested set of protobuf messages for an animal's preferences. The component wraps one
 * required AnimalPreferenceData. That message holds liked, disliked and favorite values plus
 * PreferenceKnowledge entries keyed by household, and each of those can carry CategoryKnowledge
 * tag and timestamp pairs. Repeated scalar fields are packed, which in protobuf writes all their
 * values as one length-delimited record.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableAnimalPreferenceComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableAnimalPreferenceComponent>
    {
        /// <summary>
        /// This field is required, yet the constructor leaves it null, so it must be assigned
        /// before the component is written. Protobuf treats a message that lacks a required field
        /// as incomplete.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.AnimalPreferenceData PreferencesData { get; set; }

        public PersistableAnimalPreferenceComponent()
            : base()
        {
        }
    }

    public class AnimalPreferenceData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.AnimalPreferenceData>
    {
        /// <summary>
        /// The liked and disliked lists are separate packed uint arrays. On a new instance they are
        /// null, not empty.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public uint[] LikePreferences { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public uint[] DislikePreferences { get; set; }

        /// <summary>
        /// This is a required scalar with no DefaultValue attribute. Because it is required, it
        /// counts as present even when its value is zero.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
        public uint FavoritePreference { get; set; }

        /// <summary>
        /// Each entry carries a required HouseholdId. Nothing in these classes stops two entries
        /// from sharing the same household.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.PreferenceKnowledge[] PreferenceKnowledge { get; set; }

        public AnimalPreferenceData()
            : base()
        {
        }
    }

    public class PreferenceKnowledge : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PreferenceKnowledge>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong HouseholdId { get; set; }

        /// <summary>
        /// Unknown and known tags are kept in two independent packed arrays. These classes do not
        /// check that a tag appears in only one of them.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public uint[] UnknownTags { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public uint[] KnownTags { get; set; }

        /// <summary>
        /// This is one optional timestamp for the entry as a whole, with a default of zero.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong GeneralTimestamp { get; set; }

        /// <summary>
        /// Each CategoryKnowledge element pairs a category tag with its own timestamp, alongside
        /// the single GeneralTimestamp.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.CategoryKnowledge[] CategoryTimestamp { get; set; }

        public PreferenceKnowledge()
            : base()
        {
        }
    }

    /// <summary>
    /// Both fields are required, so every element must carry a tag and a timestamp, and a value of
    /// zero in either is still written.
    /// </summary>
    public class CategoryKnowledge : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.CategoryKnowledge>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
        public uint CategoryTag { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong Timestamp { get; set; }

        public CategoryKnowledge()
            : base()
        {
        }
    }
}
