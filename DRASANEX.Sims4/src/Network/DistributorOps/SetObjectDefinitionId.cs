/*
 * Defines a one-field message carrying an object definition id.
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


namespace DRASANEX.Sims4.Network.DistributorOps
{
    public class SetObjectDefinitionId : ProtoMessageBase<SetObjectDefinitionId>
    {
        /// <summary>
        /// Its only member is numbered 3, so numbers 1 and 2 are not used by this type. The number
        /// 3 must stay for compatibility with the encoded form.
        /// </summary>
        [ProtoMember(3, (ProtoBuffer.Serialization.ValueTypes) 4, Kind = (LabelKinds) 2)]
        public ulong DefId { get; set; }

        public SetObjectDefinitionId()
        {
        }
    }
}
