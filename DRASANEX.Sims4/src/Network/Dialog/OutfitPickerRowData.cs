/*
 * Protobuf row for an outfit picker that identifies one outfit by sim id, category and index, on
 * top of the required shared row fields.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using DRASANEX.Sims4.Network.Localization;
using System.ComponentModel;
using Sims4.GameData.Enums;

namespace DRASANEX.Sims4.Network.Dialog
{
    public class OutfitPickerRowData : ProtoMessageBase<OutfitPickerRowData>  {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
        public PickerBaseRowData BaseData { get; set; }

        /// <summary>
        /// Fixed64 always takes eight bytes on the wire, whatever the value.
        /// </summary>
        [ProtoMember(2, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public UInt64 OutfitSimId { get; set; }

        /// <summary>
        /// An enum property sent as UInt32, so the enum's numeric value is what goes on the wire.
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public OutfitCategory OutfitCategory { get; set; }

        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint OutfitIndex { get; set; }        
    }
}
