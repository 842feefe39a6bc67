/*
 * Lists save slots as an array of SaveGameSlotMetaData messages, plus one AllowIncompatible flag
 * for the whole list whose declared default is false.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class SaveGameSlotList : ProtoMessageBase<SaveGameSlotList> {
        [ProtoMember(1, ValueTypes.Object, Kind = LabelKinds.Array)]
        public SaveGameSlotMetaData[] Slots {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool AllowIncompatible {
            get;
            set;
        }
    }
}
