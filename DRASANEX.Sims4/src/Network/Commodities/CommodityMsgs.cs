using System;
using DRASANEX.Sims4.Network.Commodities;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// Sent from server to client when we have a new state to commodity
    /// index corelation
    /// </summary>
    public class CommodityUpdate : ProtoMessageBase<CommodityUpdate>
    {
        /// <summary>
        /// server to client
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public uint[] CommodityIds { get; set; }

        /// <summary>
        /// Packed, so all rates travel in one length-delimited field. Only array position links a
        /// rate to an entry in CommodityIds or the other arrays.
        /// </summary>
        [ProtoMember(2, ValueTypes.Float, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public float[] ChangeRate { get; set; }

        /// <summary>
        /// Packed in the same way as the rates. Its link to the other arrays is also by position
        /// only.
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public uint[] CommodityImageIndex { get; set; }

        /// <summary>
        /// ulong values, while CommodityIds holds uint values.
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public ulong[] CommodityGuids { get; set; }
    }

    /// <summary>
    /// A commodity progress indicates a current state of emperical naturally changing commodity.
    /// 
    /// The full commodity update list is sent, so the entire commodity list is expected in any given
    /// command of this type.
    /// </summary>
    public class CommodityProgressUpdate : ProtoMessageBase<CommodityProgressUpdate>
    {
        // define the type of update in the CommdityProgress update
        public enum CommodityProgressUpdateType
        {
            /// <summary>
            /// 0, so it equals both the declared field default and an uninitialised enum.
            /// </summary>
            Update,
            /// <summary>
            /// 1 on the wire. Add new members after this one so existing values keep their meaning.
            /// </summary>
            Remove
        };

        public CommodityProgressUpdate()
        {
            UpdateType = CommodityProgressUpdateType.Update;
            // Without this, a new instance would hold false, while a reader of a message lacking
            // tag 8 assumes true.
            AffectsPlumbobColor = true;
        }

        /// <summary>
        /// The commodity id of the ManagerCommodity we're talking about
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong CommodityId { get; set; }

        /// <summary>
        /// The current value that the commodity is now at.
        /// </summary>
        [ProtoMember(2, ValueTypes.Float, Kind = LabelKinds.Required)]
        public float CurrentValue { get; set; }

        /// <summary>
        /// The current rate of change
        /// </summary>
        [ProtoMember(3, ValueTypes.Float, Kind = LabelKinds.Required)]
        public float RateOfChange { get; set; }

        /// <summary>
        /// the index of the Commodity State we're now in. The commodity states are matched to set of 
        /// IconInfo as part of the ManagerCommodity's configuration
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint CommodityStateIndex { get; set; }

        /// <summary>
        /// changes when a user updates a preference on an existing commodity (aspiration level up)
        /// </summary>
        [ProtoMember(5, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsRateChange { get; set; }

        /// <summary>
        /// Update or Remove, Update is the default option.
        /// </summary>
        [ProtoMember(6, ValueTypes.Enum)]
        [DefaultValue(CommodityProgressUpdateType.Update)]
        public CommodityProgressUpdateType UpdateType { get; set; }

        /// <summary>
        /// Adjusted state index for the want's icon
        /// </summary>
        [ProtoMember(7, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint AdjustedStateIndex { get; set; }

        /// <summary>
        /// Flag to indicate UI is to determine if the plumbob color is to be changed based on
        /// this progress update. Negative wants should ALWAYS have this flag set to true.
        /// </summary>
        [ProtoMember(8, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool AffectsPlumbobColor { get; set; }
    }

    /// <summary>
    /// The grouping for a list of Commodity update that a SimId has
    /// </summary>
    public class CommodityListUpdate : ProtoMessageBase<CommodityListUpdate>
    {
        /// <summary>
        /// The client-side runtime id of the sim in question. Will be 0 if there are no commoditys currently
        /// (e.g. to remove an association between a commodity message list and a sim).
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }

        /// <summary>
        /// An array of commodity updates associated with a given sim.
        /// </summary>
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public CommodityProgressUpdate[] Commodities { get; set; }
    }
}
