/*
 * Protobuf message for a recipe picker dialog: a list of PickerColumn definitions, the
 * RecipePickerRowData rows, a skill id, a packed list of column sort values and two display flags.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;

namespace DRASANEX.Sims4.Network.Dialog {
    public class RecipePickerData : ProtoMessageBase<RecipePickerData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public PickerColumn[] ColumnList { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public RecipePickerRowData[] RowData { get; set; }

        [ProtoMember(3, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SkillId { get; set; }

        /// <summary>
        /// Packed repeated uint, written as a single length-delimited run of varints.
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public uint[] ColumnSortList { get; set; }

        [ProtoMember(5, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool DisplayIngredientCheck { get; set; }

        [ProtoMember(6, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool DisplayFunds { get; set; }

        /// <summary>
        /// Both display flags are declared to default to true, which a bare bool would not, so they
        /// are set here.
        /// </summary>
        public RecipePickerData() {
            this.DisplayIngredientCheck = true;
            this.DisplayFunds = true;
        }
    }
}
