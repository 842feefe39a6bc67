/*
 * Carries a challenge name, a uint64 LastRequestedEpochSec, a uint32 CandidateLastViews, and a
 * byte-string uuid and uint32 category under the RemoveCandidate names. It is nested in
 * SocialCGUpdateMessage as CandidateBroadcastMsg.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// Strings and bytes default to null and the numbers to 0. LastRequestedEpochSec is a full
    /// uint64, while the other numeric fields are uint32.
    /// </summary>
    public class SocialCandidatesBroadcast : ProtoMessageBase<SocialCandidatesBroadcast>
    {
        // Field(1) type="string"
        [ProtoMember(1, ValueTypes.String)]
        [DefaultValue(null)]
        public string ChallengeName { get; set; }

        // Field(2) type="uint64"
        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong LastRequestedEpochSec { get; set; }

        // Field(3) type="uint32"
        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint CandidateLastViews { get; set; }

        // Field(4) type="bytes"
        [ProtoMember(4, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] RemoveCandidateUuid { get; set; }

        // Field(5) type="uint32"
        [ProtoMember(5, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint RemoveCandidateCategory { get; set; }
    }
}
