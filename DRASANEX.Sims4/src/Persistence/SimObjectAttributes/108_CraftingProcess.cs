/*
 * Declares the protobuf messages that save a crafting run in progress. CraftingProcess is the root
 * and records the recipe, the current and previous phase, the crafter and a statistics tracker. It
 * nests SimInfoNameData for the crafter's name, and lists of ingredient, bucks-refund and
 * generic-ingredient messages. BucksRefundData and GenericIngredientData only appear as entries in
 * those lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    /// <summary>
    /// One refund entry: which Sim, which bucks type, and how much is returned when the crafting is
    /// cancelled.
    /// </summary>
    public class BucksRefundData : ProtoMessageBase<BucksRefundData>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong SimId
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint BucksType
        {
            get;
            set;
        }

        [ProtoMember(3, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint Amount
        {
            get;
            set;
        }
    }

    public class GenericIngredientData : ProtoMessageBase<GenericIngredientData>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong IngredientId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Field numbers run 1 to 4 and then 6 to 14. No property uses 5, so giving 5 to a new property
    /// would hand it any data already stored under that number.
    /// </summary>
    public class CraftingProcess : ProtoMessageBase<CraftingProcess>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong RecipeId
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint PhaseId
        {
            get;
            set;
        }

        [ProtoMember(3, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint PreviousPhaseId
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed64, so this value is always written as eight bytes, even when it is small.
        /// </summary>
        [ProtoMember(4, ValueType=ValueTypes.Fixed64), DefaultValue(0)]
        public ulong CurrentIco
        {
            get;
            set;
        }

        [ProtoMember(6, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong CrafterSimId
        {
            get;
            set;
        }

        /// <summary>
        /// Nested message, so the tracker's own field numbers are independent of CraftingProcess's.
        /// </summary>
        [ProtoMember(7, ValueType=ValueTypes.Message), DefaultValue(null)]
        public PersistableStatisticsTracker StatisticTracker
        {
            get;
            set;
        }

        /// <summary>
        /// Repeated message field: each array element is written as its own entry under number 8,
        /// and order is kept.
        /// </summary>
        [ProtoMember(8, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public IngredientData[] UsedIngredients
        {
            get;
            set;
        }

        [ProtoMember(9, ValueType=ValueTypes.String), DefaultValue(null)]
        public string Inscription
        {
            get;
            set;
        }

        [ProtoMember(10, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint CraftedValue
        {
            get;
            set;
        }

        /// <summary>
        /// Reuses the same name record as the stored-Sim component, so a change to
        /// SimInfoNameData's fields changes both formats.
        /// </summary>
        [ProtoMember(11, ValueType=ValueTypes.Message), DefaultValue(null)]
        public SimInfoNameData CrafterInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Refund entries to apply if the craft is cancelled. There can be several, for example one
        /// per Sim and bucks type.
        /// </summary>
        [ProtoMember(12, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public BucksRefundData[] BucksRefundOnCancel
        {
            get;
            set;
        }

        [ProtoMember(13, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public GenericIngredientData[] GenericRecipeIngredients
        {
            get;
            set;
        }

        [ProtoMember(14, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong SituationId
        {
            get;
            set;
        }
    }
}
