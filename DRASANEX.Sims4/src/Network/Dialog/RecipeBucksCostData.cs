/*
 * Protobuf pair of a required bucks type and an amount, carried as repeated entries in
 * RecipePickerRowData.BucksCosts.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using System.ComponentModel;
using DRASANEX.Sims4.Network.UI;
using System;

namespace DRASANEX.Sims4.Network.Dialog {
    
    public class RecipeBucksCostData : ProtoMessageBase<RecipeBucksCostData> {
        
        [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Required)]
        public uint BucksType { get; set; }

        /// <summary>
        /// Optional; the declared default is 0.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Amount { get; set; }

    }
}
