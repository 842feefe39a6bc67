using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.Localization;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// Communicates that an instanced life skill is updated. This message will
    /// send both the static information about the life skill instances state to
    /// the client and will also update that instance.
    /// </summary>
    public class LifeSkillUpdate : ProtoMessageBase<LifeSkillUpdate>
    {
        /// <summary>
        /// Every field in LifeSkillUpdate is optional. Ids, values and rates read as 0 when they
        /// are not sent, so 0 cannot be told apart from "not sent".
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }
        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong LifeSkillId { get; set; }
        [ProtoMember(3, ValueTypes.Float)]
        [DefaultValue((float)0)]
        public float CurrValue { get; set; }
        [ProtoMember(4, ValueTypes.Float)]
        [DefaultValue((float)0)]
        public float RateOfChange{ get; set; }
        /// <summary>
        /// Reads as false when absent.
        /// </summary>
        [ProtoMember(5, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsFromAdd { get; set; }
    }
    /// <summary>
    /// Communicates that an instance life skill is being removed.
    /// </summary>
    public class LifeSkillDelete : ProtoMessageBase<LifeSkillDelete>
    {
        /// <summary>
        /// Both ids are optional and read as 0 when absent.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }
        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong LifeSkillId { get; set; }
    }
}
