/*
 * Defines a one-field message naming a completed whim by a 64-bit id, carried under the same name
 * WhimGoal uses, WhimGuid64.
 */
using System.Runtime.CompilerServices;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.Animation;
using DRASANEX.Sims4.Network.Audio;
using DRASANEX.Sims4.Network.DistributorOps;
using DRASANEX.Sims4.Network.Math;
using Sims4.Common.Enums;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;


namespace DRASANEX.Sims4.Network.DistributorOps
{
    public class SetWhimComplete : ProtoMessageBase<SetWhimComplete>
    {
        /// <summary>
        /// 0 is both the declared default and the value of a new instance.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong WhimGuid64 { get; set; }

        public SetWhimComplete()
        {
        }
    }
}
