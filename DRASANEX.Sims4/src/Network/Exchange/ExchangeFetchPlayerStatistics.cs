/*
 * Holds one player's statistics record: a uint64 Playerid and four uint32 counters, all optional
 * and defaulting to zero.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// Used directly as field 19 of ExchangeControlMessage and as the element type of
    /// ExchangeFetchSubcriptionStats. Each counter is a uint32, so it ranges from 0 to
    /// 4,294,967,295.
    /// </summary>
    public class ExchangeFetchPlayerStatistics : ProtoMessageBase<ExchangeFetchPlayerStatistics>
    {
        // Field(1) type="uint64"
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong Playerid { get; set; }

        // Field(2) type="uint32"
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Downloads { get; set; }

        // Field(3) type="uint32"
        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Shared { get; set; }

        // Field(4) type="uint32"
        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Followers { get; set; }

        // Field(5) type="uint32"
        [ProtoMember(5, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Communityevent1 { get; set; }
    }
}
