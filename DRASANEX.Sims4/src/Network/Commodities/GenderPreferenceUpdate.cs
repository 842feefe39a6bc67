/*
 * Protobuf message that sets a sim's gender preference, with both fields marked Required.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Commodities
{
    public class GenderPreferenceUpdate : ProtoMessageBase<GenderPreferenceUpdate>
    {
        public enum GenderPreferenceUpdateGenderPreference
        {
            /// <summary>
            /// Neither is pinned to 0, so Guys, Girls and Both take 1, 2 and 3. Reordering these
            /// members changes their wire values.
            /// </summary>
            Neither = 0,
            Guys,
            Girls,
            Both
        }

        /// <summary>
        /// The identifier for the associated sim
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong SimId { get; set; }

        [ProtoMember(2, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public GenderPreferenceUpdateGenderPreference GenderPreference { get; set; }
    }
}
