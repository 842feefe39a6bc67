/*
 * Protobuf row for a purchase picker that adds a definition id, owned and available counts, tags,
 * an object id and price fields to the required shared row fields.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;

namespace DRASANEX.Sims4.Network.Dialog {
    public class PurchasePickerRowData : ProtoMessageBase<PurchasePickerRowData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
        public PickerBaseRowData BaseData { get; set; }
        
        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public UInt64 DefId { get; set; }

        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint NumOwned { get; set; }
        
        [ProtoMember(4, ValueTypes.UInt32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public uint[] TagList { get; set; }

        /// <summary>
        /// Signed Int32 so that it can hold the declared default of -1, unlike the unsigned
        /// NumOwned. As a varint, a negative int32 takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(5, ValueTypes.Int32)]
        [DefaultValue(-1)]
        public int NumAvailable { get; set; }

        [ProtoMember(6, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public UInt64 ObjectId { get; set; }

        [ProtoMember(7, ValueTypes.Int32)]
        [DefaultValue(-1)]
        public int CustomPrice { get; set; }

        [ProtoMember(8, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsDiscounted { get; set; }

        [ProtoMember(9, ValueTypes.Int32)]
        [DefaultValue(-1)]
        public int PrediscountedPrice { get; set; }


        /// <summary>
        /// Sets the three -1 defaults; without this, a bare object would leave them at 0 and not
        /// match the DefaultValue attributes.
        /// </summary>
        public PurchasePickerRowData() {
            this.NumAvailable = -1;
            this.CustomPrice = -1;
            this.PrediscountedPrice = -1;
        }
    }
}
