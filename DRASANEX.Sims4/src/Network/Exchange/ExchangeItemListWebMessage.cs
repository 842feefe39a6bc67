/*
 * Carries a list of ExchangeItemWithStatus entries together with a uint32 MaxItems and a single
 * byte-string LastItem, and is sent as field 25 of ExchangeControlMessage.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// MaxItems defaults to 0 and LastItem to null, and Items stays null until assigned. Nothing in
    /// this class checks Items.Length against MaxItems.
    /// </summary>
    public class ExchangeItemListWebMessage : ProtoMessageBase<ExchangeItemListWebMessage>
    {
        // Field(1) type="repeated,message,DRASANEX.Sims4.Network.Exchange.ExchangeItemWithStatus,"
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public ExchangeItemWithStatus[] Items { get; set; }

        // Field(2) type="uint32"
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint MaxItems { get; set; }

        // Field(3) type="bytes"
        [ProtoMember(3, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] LastItem { get; set; }
    }
}
