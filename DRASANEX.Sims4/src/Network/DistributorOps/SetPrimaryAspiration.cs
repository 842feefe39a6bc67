/*
 * Defines a one-field message naming a primary aspiration by an unsigned 64-bit id.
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
    public class SetPrimaryAspiration : ProtoMessageBase<SetPrimaryAspiration>
    {
        /// <summary>
        /// 0 is both the declared default and the value of a new instance, so an unset id and an id
        /// of 0 cannot be told apart on the object.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong AspirationId { get; set; }

        public SetPrimaryAspiration()
        {
        }
    }
}
