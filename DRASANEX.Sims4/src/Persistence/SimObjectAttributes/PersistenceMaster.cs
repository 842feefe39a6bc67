/*
 * Defines the protocol-buffer message layout for persisted object data. An outer message holds a
 * repeated list of entries. Each entry carries an enum tag and up to sixty-seven optional
 * sub-messages. Every sub-message property is a typed view onto one private dictionary keyed by a
 * byte slot, and the slot is always the field number minus 21001, so field 21001 uses slot 0 and
 * field 21067 uses slot 66. Setters write into that dictionary, getters read from it, and a
 * separate read-only property exposes every stored value at once. The enum tag is a plain field,
 * and nothing here links it to which slots are filled.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    using global::System.Collections.Generic;

    /// <summary>
    /// Root message whose only property is the Data list, so everything persisted through it
    /// travels as PersistableData entries.
    /// </summary>
    public class PersistenceMaster : global::ProtoBuffer.Serialization.ProtoMessageBase<PersistenceMaster>
    {
        /// <summary>
        /// Declared as field 1 with a repeated message label, so on the wire it may occur zero or
        /// more times, one PersistableData per occurrence. The auto-property starts as null rather
        /// than an empty array, so code that walks Data must check for null until something assigns
        /// it.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public PersistableData[] Data
        {
            get;
            set;
        }

        /// <summary>
        /// One entry of the list. All sixty-seven sub-message properties share the persistables
        /// dictionary instead of having one backing field each. Slots that were never assigned have
        /// no key at all, so Persistables yields only what was actually set.
        /// </summary>
        public class PersistableData : global::ProtoBuffer.Serialization.ProtoMessageBase<PersistableData>
        {
            /// <summary>
            /// Maps a byte slot to the sub-message object for one property. The slot is the field
            /// number minus 21001, in the range 0 to 66, which fits in a byte. Only the typed
            /// setters below write to it, and each setter uses its own getter's key, so the object
            /// under a key always has the type that getter casts to.
            /// </summary>
            private Dictionary<byte, object> persistables;

            public PersistableData()
            {
                // Created once here and never reassigned in this class, so every getter and setter
                // can use it without a null check. A view obtained from Persistables earlier stays
                // attached to this same dictionary.
                this.persistables = new Dictionary<byte, object>();
            }

            /// <summary>
            /// Field 1, an optional enum held in its own auto-property. An entry that never had
            /// Type assigned holds 0, which names no DataType member. Type is independent of the
            /// slots: setting a sub-message leaves Type unchanged, and setting Type fills no slot,
            /// so keeping the two consistent is up to the caller.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Enum, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public DataType Type
            {
                get;
                set;
            }
            
            /// <summary>
            /// Field 21001 maps to slot 0, and every property below follows the same rule, slot =
            /// field number - 21001. A new field therefore takes the next field number and the
            /// matching next slot. Reusing a slot would make two properties overwrite each other,
            /// and the getter cast would then throw InvalidCastException whenever the other type
            /// sits in that slot.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21001, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableSimInfoAttributes PersistableSimInfoAttributes
            {
                get
                {
                    // GetValueOrDefault gives null when slot 0 has no key, so an absent
                    // sub-message reads as null instead of raising KeyNotFoundException, which the
                    // plain indexer would do.
                    return (PersistableSimInfoAttributes)this.persistables.GetValueOrDefault((byte)0);
                }
                set
                {
                    // The indexer adds the key or replaces the earlier value, so a second
                    // assignment overwrites the first. Assigning null still stores the key with a
                    // null value. The getter then reads null just as for an unset slot, but
                    // Persistables now yields that null as one of its values.
                    this.persistables[(byte)0] = value;
                }
            }
            /// <summary>
            /// Field 21002 sits in slot 1, because 21002 - 21001 = 1. Getter and setter must agree
            /// on the key. A getter that read another property's slot would cast that property's
            /// object and throw InvalidCastException whenever the slot is filled.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21002, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStateComponent PersistableStateComponent
            {
                get
                {
                    return (PersistableStateComponent)this.persistables.GetValueOrDefault((byte)1);
                }
                set
                {
                    this.persistables[(byte)1] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21003, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableRelationshipTracker PersistableRelationshipTracker
            {
                get
                {
                    return (PersistableRelationshipTracker)this.persistables.GetValueOrDefault((byte)2);
                }
                set
                {
                    this.persistables[(byte)2] = value;
                }
            }
            /// <summary>
            /// Relationship uses slot 3. The DataType member Relationship is 4, which equals 21004
            /// - 21000, but nothing in this class looks up a slot from Type or the reverse.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21004, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableRelationship PersistableRelationship
            {
                get
                {
                    return (PersistableRelationship)this.persistables.GetValueOrDefault((byte)3);
                }
                set
                {
                    this.persistables[(byte)3] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21005, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableCommodityTracker PersistableCommodityTracker
            {
                get
                {
                    return (PersistableCommodityTracker)this.persistables.GetValueOrDefault((byte)4);
                }
                set
                {
                    this.persistables[(byte)4] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21006, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStatisticsTracker PersistableStatisticsTracker
            {
                get
                {
                    return (PersistableStatisticsTracker)this.persistables.GetValueOrDefault((byte)5);
                }
                set
                {
                    this.persistables[(byte)5] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21007, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableObjectPreferences PersistableObjectPreferences
            {
                get
                {
                    return (PersistableObjectPreferences)this.persistables.GetValueOrDefault((byte)6);
                }
                set
                {
                    this.persistables[(byte)6] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21008, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableCraftingComponent PersistableCraftingComponent
            {
                get
                {
                    return (PersistableCraftingComponent)this.persistables.GetValueOrDefault((byte)7);
                }
                set
                {
                    this.persistables[(byte)7] = value;
                }
            }
            /// <summary>
            /// Reading an empty slot creates nothing. If slot 8 has no key, the getter yields null
            /// and the dictionary is unchanged, so a read never makes an entry appear in
            /// Persistables.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21009, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableObjectOwnership PersistableObjectOwnership
            {
                get
                {
                    return (PersistableObjectOwnership)this.persistables.GetValueOrDefault((byte)8);
                }
                set
                {
                    this.persistables[(byte)8] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21010, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStereo PersistableStereo
            {
                get
                {
                    return (PersistableStereo)this.persistables.GetValueOrDefault((byte)9);
                }
                set
                {
                    this.persistables[(byte)9] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21011, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableInventoryItemComponent PersistableInventoryItemComponent
            {
                get
                {
                    return (PersistableInventoryItemComponent)this.persistables.GetValueOrDefault((byte)10);
                }
                set
                {
                    this.persistables[(byte)10] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21012, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableLightingComponent PersistableLightingComponent
            {
                get
                {
                    return (PersistableLightingComponent)this.persistables.GetValueOrDefault((byte)11);
                }
                set
                {
                    this.persistables[(byte)11] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21013, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableEventDataTracker PersistableEventDataTracker
            {
                get
                {
                    return (PersistableEventDataTracker)this.persistables.GetValueOrDefault((byte)12);
                }
                set
                {
                    this.persistables[(byte)12] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21014, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableNameComponent PersistableNameComponent
            {
                get
                {
                    return (PersistableNameComponent)this.persistables.GetValueOrDefault((byte)13);
                }
                set
                {
                    this.persistables[(byte)13] = value;
                }
            }
            /// <summary>
            /// Setting slot 14 does not touch Type. An entry holding this sub-message can carry any
            /// DataType, or 0 if Type was never assigned.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21015, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStoredSimInfoComponent PersistableStoredSimInfoComponent
            {
                get
                {
                    return (PersistableStoredSimInfoComponent)this.persistables.GetValueOrDefault((byte)14);
                }
                set
                {
                    this.persistables[(byte)14] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21016, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistablePregnancyTracker PersistablePregnancyTracker
            {
                get
                {
                    return (PersistablePregnancyTracker)this.persistables.GetValueOrDefault((byte)15);
                }
                set
                {
                    this.persistables[(byte)15] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21017, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableSimPermissions PersistableSimPermissions
            {
                get
                {
                    return (PersistableSimPermissions)this.persistables.GetValueOrDefault((byte)16);
                }
                set
                {
                    this.persistables[(byte)16] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21018, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableTraitTracker PersistableTraitTracker
            {
                get
                {
                    return (PersistableTraitTracker)this.persistables.GetValueOrDefault((byte)17);
                }
                set
                {
                    this.persistables[(byte)17] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21019, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableCanvasComponent PersistableCanvasComponent
            {
                get
                {
                    return (PersistableCanvasComponent)this.persistables.GetValueOrDefault((byte)18);
                }
                set
                {
                    this.persistables[(byte)18] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21020, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableDeathTracker PersistableDeathTracker
            {
                get
                {
                    return (PersistableDeathTracker)this.persistables.GetValueOrDefault((byte)19);
                }
                set
                {
                    this.persistables[(byte)19] = value;
                }
            }
            /// <summary>
            /// Any number of slots can be filled on one entry at the same time, for example slots
            /// 0, 5 and 20 together. Nothing limits an entry to a single sub-message, so
            /// Persistables can yield up to 67 values.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21021, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableOwnableComponent PersistableOwnableComponent
            {
                get
                {
                    return (PersistableOwnableComponent)this.persistables.GetValueOrDefault((byte)20);
                }
                set
                {
                    this.persistables[(byte)20] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21022, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableFlowingPuddleComponent PersistableFlowingPuddleComponent
            {
                get
                {
                    return (PersistableFlowingPuddleComponent)this.persistables.GetValueOrDefault((byte)21);
                }
                set
                {
                    this.persistables[(byte)21] = value;
                }
            }
            /// <summary>
            /// For AdventureTracker, field 21023 minus 21000 gives 23, which is also its DataType
            /// value. This is the last property of the first run where that holds; the next field,
            /// 21024, no longer matches its enum member's number.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21023, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableAdventureTracker PersistableAdventureTracker
            {
                get
                {
                    return (PersistableAdventureTracker)this.persistables.GetValueOrDefault((byte)22);
                }
                set
                {
                    this.persistables[(byte)22] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21024, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableGenealogyTracker PersistableGenealogyTracker
            {
                get
                {
                    return (PersistableGenealogyTracker)this.persistables.GetValueOrDefault((byte)23);
                }
                set
                {
                    this.persistables[(byte)23] = value;
                }
            }
            /// <summary>
            /// No DataType member carries the SkillTracker name. The enum value 24, equal to this
            /// property's slot, is named StatisticComponent, and how the two relate is not
            /// expressed in this code.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21025, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableSkillTracker PersistableSkillTracker
            {
                get
                {
                    return (PersistableSkillTracker)this.persistables.GetValueOrDefault((byte)24);
                }
                set
                {
                    this.persistables[(byte)24] = value;
                }
            }
            /// <summary>
            /// The type name has no Persistable prefix, but storage follows the same rule: field
            /// 21026, slot 25. The DataType member of the same name is 27, so neither the field
            /// number nor the slot yields it by a fixed offset.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21026, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public SimKnowledge SimKnowledge
            {
                get
                {
                    return (SimKnowledge)this.persistables.GetValueOrDefault((byte)25);
                }
                set
                {
                    this.persistables[(byte)25] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21027, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableObjectRelationshipComponent PersistableObjectRelationshipComponent
            {
                get
                {
                    return (PersistableObjectRelationshipComponent)this.persistables.GetValueOrDefault((byte)26);
                }
                set
                {
                    this.persistables[(byte)26] = value;
                }
            }
            /// <summary>
            /// ObjectAgeComponent is DataType 28 and this is field 21028, so field minus 21000
            /// lines up again for this property and the next (GardeningComponent, 29). Slot 27
            /// keeps the usual minus-21001 offset regardless.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21028, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableObjectAgeComponent PersistableObjectAgeComponent
            {
                get
                {
                    return (PersistableObjectAgeComponent)this.persistables.GetValueOrDefault((byte)27);
                }
                set
                {
                    this.persistables[(byte)27] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21029, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableGardeningComponent PersistableGardeningComponent
            {
                get
                {
                    return (PersistableGardeningComponent)this.persistables.GetValueOrDefault((byte)28);
                }
                set
                {
                    this.persistables[(byte)28] = value;
                }
            }
            /// <summary>
            /// Slot 29. DataType has no UnlockTracker member, and its value 29 is
            /// GardeningComponent, whose property is field 21029 just above.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21030, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableUnlockTracker PersistableUnlockTracker
            {
                get
                {
                    return (PersistableUnlockTracker)this.persistables.GetValueOrDefault((byte)29);
                }
                set
                {
                    this.persistables[(byte)29] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21031, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableSpawnerComponent PersistableSpawnerComponent
            {
                get
                {
                    return (PersistableSpawnerComponent)this.persistables.GetValueOrDefault((byte)30);
                }
                set
                {
                    this.persistables[(byte)30] = value;
                }
            }
            /// <summary>
            /// The (byte) casts are constants from 0 to 66, well inside byte's range of 0 to 255,
            /// so field numbers can keep growing under the same offset for a long way before the
            /// key type becomes a limit.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21032, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableRoyaltyTracker PersistableRoyaltyTracker
            {
                get
                {
                    return (PersistableRoyaltyTracker)this.persistables.GetValueOrDefault((byte)31);
                }
                set
                {
                    this.persistables[(byte)31] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21033, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableOccultTracker PersistableOccultTracker
            {
                get
                {
                    return (PersistableOccultTracker)this.persistables.GetValueOrDefault((byte)32);
                }
                set
                {
                    this.persistables[(byte)32] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21034, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableMannequinComponent PersistableMannequinComponent
            {
                get
                {
                    return (PersistableMannequinComponent)this.persistables.GetValueOrDefault((byte)33);
                }
                set
                {
                    this.persistables[(byte)33] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21035, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableNotebookTracker PersistableNotebookTracker
            {
                get
                {
                    return (PersistableNotebookTracker)this.persistables.GetValueOrDefault((byte)34);
                }
                set
                {
                    this.persistables[(byte)34] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21036, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableAppearanceTracker PersistableAppearanceTracker
            {
                get
                {
                    return (PersistableAppearanceTracker)this.persistables.GetValueOrDefault((byte)35);
                }
                set
                {
                    this.persistables[(byte)35] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21037, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableRetailComponent PersistableRetailComponent
            {
                get
                {
                    return (PersistableRetailComponent)this.persistables.GetValueOrDefault((byte)36);
                }
                set
                {
                    this.persistables[(byte)36] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21038, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistablePortalLockingComponent PersistablePortalLockingComponent
            {
                get
                {
                    return (PersistablePortalLockingComponent)this.persistables.GetValueOrDefault((byte)37);
                }
                set
                {
                    this.persistables[(byte)37] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21039, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStoryProgressionTracker PersistableStoryProgressionTracker
            {
                get
                {
                    return (PersistableStoryProgressionTracker)this.persistables.GetValueOrDefault((byte)38);
                }
                set
                {
                    this.persistables[(byte)38] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21040, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableParentToSimHeadComponent PersistableParentToSimHeadComponent
            {
                get
                {
                    return (PersistableParentToSimHeadComponent)this.persistables.GetValueOrDefault((byte)39);
                }
                set
                {
                    this.persistables[(byte)39] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21041, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStolenComponent PersistableStolenComponent
            {
                get
                {
                    return (PersistableStolenComponent)this.persistables.GetValueOrDefault((byte)40);
                }
                set
                {
                    this.persistables[(byte)40] = value;
                }
            }
            /// <summary>
            /// Field 21042 uses slot 41, while DataType 42 is named RankedStatistic. From here
            /// through field 21051, the enum number equals field minus 21000 again, and the slot
            /// stays one lower than that.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21042, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableRankedStatisticTracker PersistableRankedStatisticTracker
            {
                get
                {
                    return (PersistableRankedStatisticTracker)this.persistables.GetValueOrDefault((byte)41);
                }
                set
                {
                    this.persistables[(byte)41] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21043, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableGameComponent PersistableGameComponent
            {
                get
                {
                    return (PersistableGameComponent)this.persistables.GetValueOrDefault((byte)42);
                }
                set
                {
                    this.persistables[(byte)42] = value;
                }
            }
            /// <summary>
            /// Field 21044 uses slot 43. Slots run densely from 0 to 66 with no gaps, so every
            /// integer in that range names exactly one property, and a reused or skipped key is
            /// easy to spot when adding a field.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21044, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableSicknessTracker PersistableSicknessTracker
            {
                get
                {
                    return (PersistableSicknessTracker)this.persistables.GetValueOrDefault((byte)43);
                }
                set
                {
                    this.persistables[(byte)43] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21045, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableRelicTracker PersistableRelicTracker
            {
                get
                {
                    return (PersistableRelicTracker)this.persistables.GetValueOrDefault((byte)44);
                }
                set
                {
                    this.persistables[(byte)44] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21046, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStoredObjectInfoComponent PersistableStoredObjectInfoComponent
            {
                get
                {
                    return (PersistableStoredObjectInfoComponent)this.persistables.GetValueOrDefault((byte)45);
                }
                set
                {
                    this.persistables[(byte)45] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21047, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStoredAudioComponent PersistableStoredAudioComponent
            {
                get
                {
                    return (PersistableStoredAudioComponent)this.persistables.GetValueOrDefault((byte)46);
                }
                set
                {
                    this.persistables[(byte)46] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21048, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableSituationSchedulerComponent PersistableSituationSchedulerComponent
            {
                get
                {
                    return (PersistableSituationSchedulerComponent)this.persistables.GetValueOrDefault((byte)47);
                }
                set
                {
                    this.persistables[(byte)47] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21049, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableLifestyleBrandTracker PersistableLifestyleBrandTracker
            {
                get
                {
                    return (PersistableLifestyleBrandTracker)this.persistables.GetValueOrDefault((byte)48);
                }
                set
                {
                    this.persistables[(byte)48] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21050, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableSuntanTracker PersistableSuntanTracker
            {
                get
                {
                    return (PersistableSuntanTracker)this.persistables.GetValueOrDefault((byte)49);
                }
                set
                {
                    this.persistables[(byte)49] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21051, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableObjectClaimComponent PersistableObjectClaimComponent
            {
                get
                {
                    return (PersistableObjectClaimComponent)this.persistables.GetValueOrDefault((byte)50);
                }
                set
                {
                    this.persistables[(byte)50] = value;
                }
            }
            /// <summary>
            /// Neither this property nor the next one (field 21053) has a DataType member of the
            /// same name. DataType 52 is DegreeTracker, whose property is two fields further on at
            /// 21054.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21052, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableFamiliarTracker PersistableFamiliarTracker
            {
                get
                {
                    return (PersistableFamiliarTracker)this.persistables.GetValueOrDefault((byte)51);
                }
                set
                {
                    this.persistables[(byte)51] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21053, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableFavoritesTracker PersistableFavoritesTracker
            {
                get
                {
                    return (PersistableFavoritesTracker)this.persistables.GetValueOrDefault((byte)52);
                }
                set
                {
                    this.persistables[(byte)52] = value;
                }
            }
            /// <summary>
            /// For this property, three numbering schemes give three different results: DataType
            /// DegreeTracker is 52, the slot is 53, and field minus 21000 is 54.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21054, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableDegreeTracker PersistableDegreeTracker
            {
                get
                {
                    return (PersistableDegreeTracker)this.persistables.GetValueOrDefault((byte)53);
                }
                set
                {
                    this.persistables[(byte)53] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21055, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableOrganizationTracker PersistableOrganizationTracker
            {
                get
                {
                    return (PersistableOrganizationTracker)this.persistables.GetValueOrDefault((byte)54);
                }
                set
                {
                    this.persistables[(byte)54] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21056, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableScholarshipLetterComponent PersistableScholarshipLetterComponent
            {
                get
                {
                    return (PersistableScholarshipLetterComponent)this.persistables.GetValueOrDefault((byte)55);
                }
                set
                {
                    this.persistables[(byte)55] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21057, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableObjectLockingComponent PersistableObjectLockingComponent
            {
                get
                {
                    return (PersistableObjectLockingComponent)this.persistables.GetValueOrDefault((byte)56);
                }
                set
                {
                    this.persistables[(byte)56] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21058, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableFixupTracker PersistableFixupTracker
            {
                get
                {
                    return (PersistableFixupTracker)this.persistables.GetValueOrDefault((byte)57);
                }
                set
                {
                    this.persistables[(byte)57] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21059, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableUtilitiesComponent PersistableUtilitiesComponent
            {
                get
                {
                    return (PersistableUtilitiesComponent)this.persistables.GetValueOrDefault((byte)58);
                }
                set
                {
                    this.persistables[(byte)58] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21060, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStoredInfoComponent PersistableStoredInfoComponent
            {
                get
                {
                    return (PersistableStoredInfoComponent)this.persistables.GetValueOrDefault((byte)59);
                }
                set
                {
                    this.persistables[(byte)59] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21061, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableObjectMarketplaceComponent PersistableObjectMarketplaceComponent
            {
                get
                {
                    return (PersistableObjectMarketplaceComponent)this.persistables.GetValueOrDefault((byte)60);
                }
                set
                {
                    this.persistables[(byte)60] = value;
                }
            }
            /// <summary>
            /// DataType has no TraitStatisticTracker member. Its value 61, the same number as this
            /// slot, is StoredActorLocationComponent, whose property is field 21064.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21062, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableTraitStatisticTracker PersistableTraitStatisticTracker
            {
                get
                {
                    return (PersistableTraitStatisticTracker)this.persistables.GetValueOrDefault((byte)61);
                }
                set
                {
                    this.persistables[(byte)61] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21063, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableModularObjectComponent PersistableModularObjectComponent
            {
                get
                {
                    return (PersistableModularObjectComponent)this.persistables.GetValueOrDefault((byte)62);
                }
                set
                {
                    this.persistables[(byte)62] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21064, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableStoredActorLocationComponent PersistableStoredActorLocationComponent
            {
                get
                {
                    return (PersistableStoredActorLocationComponent)this.persistables.GetValueOrDefault((byte)63);
                }
                set
                {
                    this.persistables[(byte)63] = value;
                }
            }
            /// <summary>
            /// Slot 64 equals the highest DataType value, AnimalObjectComponent = 64, but nothing
            /// links the two. The two properties after this one use slots 65 and 66.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21065, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableFishingLocationComponent PersistableFishingLocationComponent
            {
                get
                {
                    return (PersistableFishingLocationComponent)this.persistables.GetValueOrDefault((byte)64);
                }
                set
                {
                    this.persistables[(byte)64] = value;
                }
            }
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21066, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableAnimalPreferenceComponent PersistableAnimalPreferenceComponent
            {
                get
                {
                    return (PersistableAnimalPreferenceComponent)this.persistables.GetValueOrDefault((byte)65);
                }
                set
                {
                    this.persistables[(byte)65] = value;
                }
            }
            /// <summary>
            /// Last slot: 21067 - 21001 = 66, so the dictionary holds at most 67 keys. A further
            /// sub-message would take field 21068 and slot 67 to keep the rule.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(21067, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind = global::ProtoBuffer.Serialization.LabelKinds.Optional)]
            public PersistableAnimalObjectComponent PersistableAnimalObjectComponent
            {
                get
                {
                    return (PersistableAnimalObjectComponent)this.persistables.GetValueOrDefault((byte)66);
                }
                set
                {
                    this.persistables[(byte)66] = value;
                }
            }
            /// <summary>
            /// Returns the dictionary's live Values collection, not a snapshot, so values set later
            /// are seen by any enumeration started afterwards. Adding a new slot while a foreach
            /// over it is running makes that enumerator throw InvalidOperationException. Order
            /// follows the dictionary's own enumeration, not the slot or field number, and slots
            /// explicitly set to null appear as null values. It carries no member attribute, so it
            /// is not declared as a message field.
            /// </summary>
            public IEnumerable<object> Persistables
            {
                get
                {
                    return this.persistables.Values;
                }
            }

            /// <summary>
            /// Values for the Type field, with an int underlying type. Numbering runs 1 through 38,
            /// skips 39 to 41, then continues 42 through 64, for 61 members in all. Casting an int
            /// such as 40 or 0 to DataType gives an unnamed value rather than an error.
            /// </summary>
            public enum DataType : int
            {
                /// <summary>
                /// From SimInfoAttribute (1) to AdventureTracker (23), each value is its same-named
                /// property's field number minus 21000, or equally its slot plus one; for example
                /// StateComponent 2 pairs with field 21002 and slot 1.
                /// </summary>
                SimInfoAttribute = 1,
                StateComponent = 2,
                RelationshipTracker = 3,
                Relationship = 4,
                CommodityTracker = 5,
                StatisticsTracker = 6,
                ObjectPreferences = 7,
                CraftingComponent = 8,
                ObjectOwnership = 9,
                Stereo = 10,
                InventoryItemComponent = 11,
                LightingComponent = 12,
                EventDataTracker = 13,
                NameComponent = 14,
                StoredSimInfoComponent = 15,
                PregnancyTracker = 16,
                SimPermissions = 17,
                TraitTracker = 18,
                CanvasComponent = 19,
                DeathTracker = 20,
                OwnableComponent = 21,
                FlowingPuddleComponent = 22,
                AdventureTracker = 23,
                /// <summary>
                /// StatisticComponent is 24 and GenealogyTracker is 25, while the GenealogyTracker
                /// property is field 21024. The field-minus-21000 offset stops holding here.
                /// </summary>
                StatisticComponent = 24,
                GenealogyTracker = 25,
                ObjectRelationshipComponent = 26,
                /// <summary>
                /// SimKnowledge is 27, but its property is field 21026 in slot 25, and
                /// ObjectRelationshipComponent (26) pairs with field 21027. Neighbouring members
                /// are therefore not in field order.
                /// </summary>
                SimKnowledge = 27,
                ObjectAgeComponent = 28,
                GardeningComponent = 29,
                SpawnerComponent = 30,
                OccultTracker = 31,
                MannequinComponent = 32,
                AppearanceTracker = 33,
                /// <summary>
                /// From RetailComponent (34) to StolenComponent (38), each value is the same-named
                /// property's field minus 21003; for example 21037 - 21003 = 34. Fields 21030,
                /// 21032 and 21035 have no same-named member anywhere in the enum.
                /// </summary>
                RetailComponent = 34,
                PortalLockingComponent = 35,
                StoryProgressionTracker = 36,
                ParentToSimHeadComponent = 37,
                StolenComponent = 38,
                /// <summary>
                /// Resumes at 42 after the gap. From here through ObjectClaimComponent (51), each
                /// value equals its property's field number minus 21000; for example 21042 - 21000
                /// = 42.
                /// </summary>
                RankedStatistic = 42,
                GameComponent = 43,
                SicknessTracker = 44,
                RelicTracker = 45,
                StoredObjectInfoComponent = 46,
                StoredAudioComponent = 47,
                SituationSchedulerComponent = 48,
                LifestyleBrandTracker = 49,
                SuntanTracker = 50,
                ObjectClaimComponent = 51,
                /// <summary>
                /// From DegreeTracker (52) through ObjectMarketplaceComponent (59), each value is
                /// its same-named property's field minus 21002; for example 21054 - 21002 = 52.
                /// </summary>
                DegreeTracker = 52,
                OrganizationTracker = 53,
                ScholarshipLetterComponent = 54,
                ObjectLockingComponent = 55,
                FixupTracker = 56,
                UtilitiesComponent = 57,
                StoredInfoComponent = 58,
                ObjectMarketplaceComponent = 59,
                /// <summary>
                /// ModularObjectComponent (60) pairs with field 21063, so from here to the end the
                /// difference is 21003. Field 21062 lies between and has no same-named member.
                /// </summary>
                ModularObjectComponent = 60,
                StoredActorLocationComponent = 61,
                FishingLocationComponent = 62,
                AnimalPreferenceComponent = 63,
                /// <summary>
                /// The last member is 64 and pairs with field 21067 in slot 66. Enum value, field
                /// number and slot therefore need a lookup, not arithmetic, to convert between
                /// them.
                /// </summary>
                AnimalObjectComponent = 64,
            }
        }
    }
}
