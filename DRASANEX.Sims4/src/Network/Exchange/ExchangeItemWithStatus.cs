/*
 * Pairs a byte-string RemoteId with a uint32 StatusCode and a byte-string TimestampId; each record
 * is one element of ExchangeItemListWebMessage.Items.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// Both byte fields default to null and StatusCode defaults to 0, and all three are optional.
    /// </summary>
    public class ExchangeItemWithStatus : ProtoMessageBase<ExchangeItemWithStatus>
    {
        // Field(1) type="bytes"
        [ProtoMember(1, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] RemoteId { get; set; }

        // Field(2) type="uint32"
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint StatusCode { get; set; }

        // Field(3) type="bytes"
        [ProtoMember(3, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] TimestampId { get; set; }
    }
}
