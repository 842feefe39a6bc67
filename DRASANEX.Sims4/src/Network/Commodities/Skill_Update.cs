using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// Required SkillId is sent as a varint UInt64. SkillProgressUpdate and SkillDelete send the
    /// skill id as Fixed64, so the two encodings are not interchangeable.
    /// </summary>
    public class Skill_Update : ProtoMessageBase<Skill_Update>
    {
        /// <summary>
        ///A native resource id of the skill being updated
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong SkillId { get; set; }

        /// <summary>
        ///The number of points that the skill currently has.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint CurrPoints { get; set; }

        /// <summary>
        /// Optional. A reader gets 0 when no sim id was sent.
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }
    }
}
