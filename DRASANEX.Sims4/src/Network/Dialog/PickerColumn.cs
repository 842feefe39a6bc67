/*
 * Protobuf message describing one picker column: its display type, the names of the row data and
 * icon it reads, a label, an icon, a tooltip, a width and a sortable flag. The constructor seeds
 * three fields with the same values their DefaultValue attributes declare. Two private
 * ShouldSerialize methods report whether the two string names differ from those defaults.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace DRASANEX.Sims4.Network.Dialog {
    public class PickerColumn : ProtoMessageBase<PickerColumn>
    {
        [ProtoMember(1, ValueTypes.Enum, Kind=LabelKinds.Required)]
        [DefaultValue(ColumnType.IconAndText)]
        public PickerColumn.ColumnType Type { get; set; }

        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue("name")]
        public string ColumnDataName { get; set; }

        [ProtoMember(3, ValueTypes.String)]
        [DefaultValue("icon")]
        public string ColumnIconName { get; set; }

        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString Label { get; set; }

        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public ResourceKey Icon { get; set; }

        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString Tooltip { get; set; }

        [ProtoMember(7, ValueTypes.Float)]
        [DefaultValue(0f)]
        public float Width { get; set; }

        [ProtoMember(8, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool Sortable { get; set; }

        // Constructors
        public PickerColumn() {
            // IconAndText has the value 3. The enum starts at 1, so 0 is not a named member.
            this.Type = PickerColumn.ColumnType.IconAndText;
            this.ColumnDataName = "name";
            this.ColumnIconName = "icon";
        }

        // Methods

        private bool ShouldSerializeColumnDataName() {
            // Follows the .NET ShouldSerialize naming pattern, which is looked up by reflection.
            // It returns false for the default "name" and true for any other value, such as
            // "price" or null.
            return (this.ColumnDataName != "name");
        }

        private bool ShouldSerializeColumnIconName() {
            return (this.ColumnIconName != "icon");
        }

        // Nested Types
        public enum ColumnType
        {
            Text = 1,
            Icon = 2,
            IconAndText = 3
        }
    }
}
