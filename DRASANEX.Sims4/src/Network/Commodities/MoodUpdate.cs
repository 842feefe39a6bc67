using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// This represents the global mood for a given sim.
    /// </summary>
    public class MoodUpdate : ProtoMessageBase<MoodUpdate>
    {
        /// <summary>
        /// The client-side runtime id of the sim in question. If set to 0, then not associated with a sim.
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }

        /// <summary>
        /// The Guid associated with a mood configuration.  
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong MoodKey { get; set; }

        /// <summary>
        /// The current setting for mood intensity.
        /// </summary>
        [ProtoMember(5, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint MoodIntensity { get; set; }
    }
}
