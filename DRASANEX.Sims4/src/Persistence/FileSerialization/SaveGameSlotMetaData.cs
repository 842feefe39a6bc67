/*
 * Describes one save slot for listing. It holds the slot's id and name, a 64-bit timestamp, the
 * last household name, validity and compatibility flags, version and scratch numbers, and packed
 * arrays of required pack ids, patch changelists and scenario ids. Every scalar field declares a
 * default of 0, false or null instead of using the Optional label seen in other messages.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class SaveGameSlotMetaData : ProtoMessageBase<SaveGameSlotMetaData> {
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SlotId {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue(null)]
        public string SlotName {
            get;
            set;
        }

        /// <summary>
        /// ForceOverride and IncludeBackups live in the metadata of each slot, so they travel with
        /// that one entry rather than applying to the whole list.
        /// </summary>
        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ForceOverride {
            get;
            set;
        }

        [ProtoMember(4, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IncludeBackups {
            get;
            set;
        }

        /// <summary>
        /// Timestamp is an unsigned 64-bit count whose unit and epoch this class does not fix, so
        /// writers and readers must agree on them.
        /// </summary>
        [ProtoMember(5, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong Timestamp {
            get;
            set;
        }

        [ProtoMember(6, ValueTypes.String)]
        [DefaultValue(null)]
        public string LastHouseholdName {
            get;
            set;
        }

        [ProtoMember(7, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsValid {
            get;
            set;
        }

        [ProtoMember(8, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int ScratchId {
            get;
            set;
        }

        [ProtoMember(9, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int SlotVersion {
            get;
            set;
        }

        [ProtoMember(10, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool Incompatible {
            get;
            set;
        }

        [ProtoMember(11, ValueTypes.UInt32, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
        public uint[] RequiredPackIds {
            get;
            set;
        }

        [ProtoMember(12, ValueTypes.UInt32, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
        public uint[] CdsPatchBaseChangelists {
            get;
            set;
        }

        [ProtoMember(13, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool CdsContentPatchMounted {
            get;
            set;
        }

        [ProtoMember(14, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
        public ulong[] ScenarioIds {
            get;
            set;
        }
    }
}
