#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using DRASANEX.Sims4.Persistence.FileSerialization;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;

namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    // Class having the fields from SaveGameData commonly needed to create a list of save files on the client for preview.
    public class SaveGameDataDescOnly : ProtoMessageBase<SaveGameDataDescOnly>
    {
        /// <summary>
        /// Reads only fields 1, 2 and 5 of a full save, and the parser skips the rest. Each number
        /// and type must match SaveGameData.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Guid
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Object)]
        [DefaultValue(null)]
        public SaveSlotDataDescOnly SaveSlot
        {
            get;
            set;
        }

        [ProtoMember(5, ValueTypes.Object, Kind = LabelKinds.Array)]
        public HouseholdDataDescOnly[] Households
        {
            get;
            set;
        }
    }
}
