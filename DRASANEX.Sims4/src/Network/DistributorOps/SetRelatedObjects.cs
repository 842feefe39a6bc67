/*
 * Defines a message linking a list of related object ids to a target sim id.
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
    public class SetRelatedObjects : ProtoMessageBase<SetRelatedObjects>
    {
        /// <summary>
        /// Null on a new instance. It uses the same Kind and PackMode settings as the other
        /// unsigned id arrays in these messages.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 6, Kind = (LabelKinds) 3, PackMode = (ProtoPackMode) 2)]
        public ulong[] RelatedObjectIds { get; set; }

        /// <summary>
        /// 0 is the declared default and the value of a new instance.
        /// </summary>
        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 6)]
        [DefaultValue(0)]
        public ulong TargetSimId { get; set; }

        public SetRelatedObjects()
        {
        }
    }
}
