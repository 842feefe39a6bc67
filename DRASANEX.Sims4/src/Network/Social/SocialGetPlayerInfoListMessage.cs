/*
 * Declares a protobuf message that pairs a requesting PlayerNucleusId with a repeated list of
 * nested PlayerInfo entries. Each PlayerInfo holds a 64-bit NucleusId and two persona strings.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialGetPlayerInfoListMessage : ProtoMessageBase<SocialGetPlayerInfoListMessage> {
        /// <summary>
        /// This nested message numbers its tags 1 to 3 on its own, apart from the tags of the outer
        /// message.
        /// </summary>
        public class PlayerInfo : ProtoMessageBase<PlayerInfo> {

            [ProtoMember(1, ValueTypes.Uint64)]
            [DefaultValue(0)]
            public ulong NucleusId { get; set; }

            [ProtoMember(2, ValueTypes.String)]
            [DefaultValue(null)]
            public string OriginPersona { get; set; }

            [ProtoMember(3, ValueTypes.String)]
            [DefaultValue(null)]
            public string FirstPartyPersona { get; set; }
        }

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong PlayerNucleusId { get; set; }

        /// <summary>
        /// Each PlayerInfo in this repeated field is written as its own length-delimited entry
        /// under tag 2.
        /// </summary>
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public PlayerInfo[] PlayerInfoList { get; set; }
    }
}
