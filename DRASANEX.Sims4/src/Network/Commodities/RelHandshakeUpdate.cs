using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.Commodities;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// This natively communicates that there is a new relationship between two Sims.
    /// </summary>
    public class RelHandshakeUpdate : ProtoMessageBase<RelHandshakeUpdate>
    {
        /// <summary>
        /// Sent in BitStatus as integers, not names. None is 0, then 1 to 4 in declaration order.
        /// Only add new members at the end; inserting or reordering them changes what existing
        /// messages mean.
        /// </summary>
        public enum HandshakeStatus
        {
            /// <summary>
            /// 0, which is also the value of an uninitialised status.
            /// </summary>
            None,
            Pending,
            Accepted,
            Denied,
            PendingReciever
        };

        /// <summary>
        /// The first sim in the relationship
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ActorSimId { get; set; }

        /// <summary>
        /// The second sim in the relationship
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong TargetSimId { get; set; }

        /// <summary>
        /// The Sim's relationship bits between the two sims
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public uint[] BitIds { get; set; }

        /// <summary>
        /// The Bits that are ready for handshake satisfaction per each sim
        /// </summary>
        [ProtoMember(4, ValueTypes.Enum, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public HandshakeStatus[] BitStatus { get; set; }
    }
}
