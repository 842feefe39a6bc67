/*
 * Root message of a saved game, nesting the slot, account and world content as sub-messages or
 * arrays of messages under fixed field numbers. Lists of plain ids, such as uninstalled region ids
 * and sims removed from travel groups, are packed 64-bit arrays. Sub-messages declare a null
 * default, so any of them can be absent after reading.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using DRASANEX.Sims4.Persistence.FileSerialization;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;

namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class SaveGameData : ProtoMessageBase<SaveGameData> {
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Guid {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Object)]
        [DefaultValue(null)]
        public SaveSlotData SaveSlot {
            get;
            set;
        }

        [ProtoMember(3, ValueTypes.Object)]
        [DefaultValue(null)]
        public AccountData Account {
            get;
            set;
        }

        [ProtoMember(4, ValueTypes.Object, Kind = LabelKinds.Array)]
        public NeighborhoodData[] Neighborhoods {
            get;
            set;
        }

        [ProtoMember(5, ValueTypes.Object, Kind = LabelKinds.Array)]
        public HouseholdData[] Households {
            get;
            set;
        }

        [ProtoMember(6, ValueTypes.Object, Kind = LabelKinds.Array)]
        public SimData[] Sims {
            get;
            set;
        }

        [ProtoMember(7, ValueTypes.Object, Kind = LabelKinds.Array)]
        public ZoneData[] Zones {
            get;
            set;
        }

        [ProtoMember(8, ValueTypes.Object, Kind = LabelKinds.Array)]
        public OpenStreetsData[] Streets {
            get;
            set;
        }

        [ProtoMember(9, ValueTypes.Object, Kind = LabelKinds.Array)]
        public TravelGroupData[] TravelGroups {
            get;
            set;
        }

        [ProtoMember(10, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
        public ulong[] UninstalledRegionIds {
            get;
            set;
        }

        [ProtoMember(11, ValueTypes.Object)]
        [DefaultValue(null)]
        public ObjectFallbackDataList ObjectFallbacks {
            get;
            set;
        }

        [ProtoMember(12, ValueTypes.Object, Kind = LabelKinds.Array)]
        public GameplayDestinationCleanUpData[] DestinationCleanUpData {
            get;
            set;
        }

        /// <summary>
        /// Field numbers jump from 12 to 14 and number 13 is not used by this class, so a new
        /// property needs an unused number; renumbering an existing property would change how
        /// stored saves are read.
        /// </summary>
        [ProtoMember(14, ValueTypes.Object)]
        [DefaultValue(null)]
        public GameplayData GameplayData {
            get;
            set;
        }

        [ProtoMember(15, ValueTypes.Object, Kind = LabelKinds.Array)]
        public MannequinSimData[] Mannequins {
            get;
            set;
        }

        [ProtoMember(16, ValueTypes.Object)]
        [DefaultValue(null)]
        public SimRelationshipGraphData Relgraph {
            get;
            set;
        }

        /// <summary>
        /// TutorialTips uses Fixed64, which always takes eight bytes per value, unlike the varint
        /// UInt64 arrays around it; switching one to the other changes the encoding, so stored data
        /// would no longer match.
        /// </summary>
        [ProtoMember(17, ValueTypes.Fixed64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
        public ulong[] TutorialTips {
            get;
            set;
        }

        [ProtoMember(18, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
        public ulong[] SimsRemovedFromTravelGroups {
            get;
            set;
        }

        [ProtoMember(19, ValueTypes.Object)]
        [DefaultValue(null)]
        public PlayerCustomColors CustomColors {
            get;
            set;
        }

        /// <summary>
        /// Start and end tracking share the GigObjectsTrackingData type but sit under separate
        /// field numbers, 20 and 21, so the two snapshots stay apart when encoded.
        /// </summary>
        [ProtoMember(20, ValueTypes.Object, Kind = LabelKinds.Array)]
        public GigObjectsTrackingData[] GigStartObjectsTrackingData {
            get;
            set;
        }

        [ProtoMember(21, ValueTypes.Object, Kind = LabelKinds.Array)]
        public GigObjectsTrackingData[] GigEndObjectsTrackingData {
            get;
            set;
        }

        [ProtoMember(22, ValueTypes.Object, Kind = LabelKinds.Array)]
        public GigRestrictionsData[] GigRestrictionsData {
            get;
            set;
        }
    }
}
