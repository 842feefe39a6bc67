using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// This is for removing a skill that presumably shouldn't exist after the player has reconfigured her sim
    /// </summary>
    public class SkillDelete : ProtoMessageBase<SkillDelete>
    {
        /// <summary>
        ///The skill resource id of the skill to remove
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong SkillId { get; set; }
    }

}
