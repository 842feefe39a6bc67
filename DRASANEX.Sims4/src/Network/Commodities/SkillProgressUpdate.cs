using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// Communicates that a skill is changing at the passed rate, which is probably decided by the 
    /// skill time tuning[skill.time since last update * skill decay), temporary negative or 
    /// positive event modifiers(tutorial), skill preferences/sensitivities.
    /// This can be called up to 3 times a seconds, unless the sim is training, then it 
    /// can be called 30 times a second.
    /// </summary>
    public class SkillProgressUpdate : ProtoMessageBase<SkillProgressUpdate>
    {
        /// <summary>
        ///The skill resource id of the skill update
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong SkillId { get; set; }

        /// <summary>
        ///The rate at which the skill is changing.
        /// </summary>
        [ProtoMember(2, ValueTypes.Float, Kind = LabelKinds.Required)]
        public float ChangeRate { get; set; }

        /// <summary>
        /// Use for one-time updates
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint CurrPoints { get; set; }

        /// <summary>
        ///Do not show the progress bar when updating the skill. This is used if the point value of the skill updates, just not the value the player should see 
        /// </summary>
        [ProtoMember(4, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool HideProgressBar { get; set; }
    }
}
