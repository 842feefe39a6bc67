/*
 * Lists players as a repeated nested message. Each PlayerInfo entry carries account text, an
 * online presence enum, a second status string, a 64-bit id, a bio and two flags. The outer class
 * only wraps the array, and all per-player data lives in the nested type.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Social {
public class SocialPlayerInfoList : ProtoMessageBase<SocialPlayerInfoList> {

    public class PlayerInfo : ProtoMessageBase<PlayerInfo> {

        [ProtoMember(1, ValueTypes.STRING)]
        [System.ComponentModel.DefaultValue(null)]
        public string AccountName { get; set; }

        [ProtoMember(2, ValueTypes.STRING)]
        [System.ComponentModel.DefaultValue(null)]
        public string AccountNotes { get; set; }

        [ProtoMember(3, ValueTypes.ENUM)]
        [System.ComponentModel.DefaultValue(0)]
        public Consts.OnlinePresenceStatus Presence { get; set; }

        [ProtoMember(4, ValueTypes.STRING)]
        [System.ComponentModel.DefaultValue(null)]
        public string OnlineStatus2 { get; set; }

        /// <summary>
        /// Numbering jumps from 4 to 9. The number, not the declaration order, identifies a field
        /// on the wire, so keep these numbers unchanged.
        /// </summary>
        [ProtoMember(9, ValueTypes.UINT64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong NucleusId { get; set; }

        [ProtoMember(10, ValueTypes.STRING)]
        [System.ComponentModel.DefaultValue(null)]
        public string PlayerBio { get; set; }

        [ProtoMember(11, ValueTypes.BOOL)]
        [System.ComponentModel.DefaultValue(false)]
        public bool ExcludeReported { get; set; }

        [ProtoMember(12, ValueTypes.BOOL)]
        [System.ComponentModel.DefaultValue(false)]
        public bool IsUserBlocked { get; set; }

    }

    [ProtoMember(1, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public PlayerInfo[] Players { get; set; }

}
}
