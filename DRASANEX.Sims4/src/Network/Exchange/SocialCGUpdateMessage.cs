/*
 * Combines a repeated list of SocialCGVotePeriodMessage entries with an optional
 * SocialCandidateReportMessage and an optional SocialCandidatesBroadcast.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// ChallengePeriod declares no default and is null until assigned, while both nested messages
    /// default to null. The class requires neither of them to be set.
    /// </summary>
    public class SocialCGUpdateMessage : ProtoMessageBase<SocialCGUpdateMessage>
    {
        // Field(1) type="repeated,message,DRASANEX.Sims4.Network.Exchange.SocialCGVotePeriodMessage,"
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SocialCGVotePeriodMessage[] ChallengePeriod { get; set; }

        // Field(2) type="message,DRASANEX.Sims4.Network.Exchange.SocialCandidateReportMessage,"
        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public SocialCandidateReportMessage ReportMsg { get; set; }

        // Field(3) type="message,DRASANEX.Sims4.Network.Exchange.SocialCandidatesBroadcast,"
        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public SocialCandidatesBroadcast CandidateBroadcastMsg { get; set; }
    }
}
