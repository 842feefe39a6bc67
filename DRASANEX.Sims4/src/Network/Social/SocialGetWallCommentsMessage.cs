/*
 * Declares a protobuf message for paging wall comments. It names the wall by owner id and
 * byte-array GalleryId and gives a starting uuid and a result count. It carries the returned
 * SocialWallCommentMessage entries along with two boolean filters.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialGetWallCommentsMessage : ProtoMessageBase<SocialGetWallCommentsMessage> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Nucleusid { get; set; }

        [ProtoMember(2, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] GalleryId { get; set; }

        [ProtoMember(3, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] StartingUuid { get; set; }

        /// <summary>
        /// NumResults is an unsigned 32-bit count, with zero as its declared default.
        /// </summary>
        [ProtoMember(4, ValueTypes.Uint32)]
        [DefaultValue(0)]
        public uint NumResults { get; set; }

        /// <summary>
        /// This field has no DefaultValue because a repeated field has no single default value.
        /// </summary>
        [ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SocialWallCommentMessage[] Messages { get; set; }

        [ProtoMember(6, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool Hidden { get; set; }

        [ProtoMember(7, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ExcludeReported { get; set; }
    }
}
