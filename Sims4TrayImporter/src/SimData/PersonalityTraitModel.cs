/*
 * Trait models for a Sim that add an optional SimPersonality to BaseTraitModel, built from an id
 * or by copying another SimTraitModel and filled from network exchange records through Parse.
 * IsCustomContent and IsMissing are computed from the trait's data until a value is set, which
 * then overrides the computation.
 */
using Sims4TrayImporter.TraitData;
using System;

namespace Sims4TrayImporter.SimData
{
    /// <summary>
    /// The copy constructors go through SimTraitModel's, which also copies type; Personality is not
    /// taken from baseTrait and stays null unless passed in.
    /// </summary>
    public class PersonalityTraitModel : SimTraitModel
    {
        public PersonalityTraitModel(SimPersonality personality, ulong id) : base(id)
        {
            Personality = personality;
        }
        public PersonalityTraitModel(ulong id) : base(id)
        {
        }

        public PersonalityTraitModel(SimPersonality personality, SimTraitModel baseTrait) : base(baseTrait)
        {
            Personality = personality;
        }
        public PersonalityTraitModel(SimTraitModel baseTrait) : base(baseTrait)
        {
        }
    }

    public class SimTraitModel : BaseTraitModel
    {
        public SimTraitModel(ulong id) : base(id)
        {
        }

        public SimTraitModel(SimTraitModel baseTrait) : base(baseTrait)
        {
            type = baseTrait.type;
        }
        
        public SimTraitModel(SimPersonality personality, ulong id) : base(id)
        {
            Personality = personality;
        }
        /// <summary>
        /// Chains through the copy constructor so type is copied before Personality is set.
        /// </summary>
        public SimTraitModel(SimPersonality personality, SimTraitModel baseTrait) : this(baseTrait)
        {
            Personality = personality;
        }

        public SimPersonality Personality { get; set; }

        public override bool IsSimTrait => true;

        public override bool IsCustomContent
        {
            get
            {
                if (isCC.HasValue)
                    return isCC.Value;
                // Without a set value, the id decides: 1048576 counts as custom content, 1048575
                // does not.
                return Id > 1048575UL;
            }
            set
            {
                isCC = value;
            }
        }

        public override bool IsMissing
        {
            get 
            {
                if (isMissing.HasValue)
                    return isMissing.Value;
                // Without a set value, a trait is missing when its image or display name is null;
                // aspirations and traits of type 0 are also missing without a description.
                return image == null 
                    || displayName == null 
                    || ((Type == TraitType.Aspiration || (UInt64)Type == 0UL) 
                        && description == null);
            }
            set
            {
                isMissing = value;
            }
        }

        /// <summary>
        /// Copies hashes, fallback strings and icon key; unlike the tracker overload, type is left
        /// unchanged.
        /// </summary>
        internal void Parse(DRASANEX.Sims4.Network.Exchange.WebAspirationInfo aspirationInfo)
        {
            DisplayNameHash = aspirationInfo.DisplayHash;
            DescriptionHash = aspirationInfo.DescriptionHash;
            FallbackDisplayName = aspirationInfo.DisplayString;
            FallbackDescription = aspirationInfo.DescriptionString;
            ImageKey = aspirationInfo.Icon;
        }

        internal void Parse(DRASANEX.Sims4.Network.Exchange.WebTraitTracker tracker)
        {
            DisplayNameHash = tracker.NameHash;
            DescriptionHash = tracker.DescriptionHash;
            FallbackDisplayName = tracker.NameString;
            FallbackDescription = tracker.DescriptionString;
            ImageKey = tracker.IconKey;
            // The tracker's trait type is kept as a raw ulong.
            type = (ulong)tracker.TraitType;
        }
    }
}
