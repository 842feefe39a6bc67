/*
 * Protobuf messages that carry a commodity's static display data: its required id, positive,
 * neutral and negative icons, a localized name, one IconInfo per commodity state and a threshold
 * index. CommodityStaticDataList batches many of these into one message.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.UI;
using DRASANEX.Sims4.Network.Localization;

namespace DRASANEX.Sims4.Network.Commodities
{
    public class CommodityStaticData : ProtoMessageBase<CommodityStaticData>
    {
        /// <summary>
        /// This is the only Required member, so it is the one value every message must carry; the
        /// optional members declare a DefaultValue instead.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint CommodityId { get; set; }

        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo PosIconInfo { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo NeutralIconInfo { get; set; }

        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo NegIconInfo { get; set; }

        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString CommodityName { get; set; }

        /// <summary>
        /// This is a repeated field, so it maps to an array whose order is the state order that a
        /// state index points into.
        /// </summary>
        [ProtoMember(6, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public IconInfo[] CommodityStates { get; set; }

        [ProtoMember(7, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint ThresholdIndex { get; set; }
    }

    /// <summary>
    /// This is a wrapper that sends many CommodityStaticData entries as one repeated field.
    /// </summary>
    public class CommodityStaticDataList : ProtoMessageBase<CommodityStaticDataList>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public CommodityStaticData[] CommodityData { get; set; }
    }
}
