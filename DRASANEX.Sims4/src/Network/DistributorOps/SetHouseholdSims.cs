/*
 * Lists a household's sims as an array of 64-bit ids under tag 1.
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
    /// <summary>
    /// Packed list of sim ids; order and duplicates are kept as sent.
    /// </summary>
    public class SetHouseholdSims : ProtoMessageBase<SetHouseholdSims>
    {
        /// <summary>
        /// Packed, so all ids travel in one length-prefixed entry; they use the same integer
        /// encoding as the ZoneId and AccountId fields. With no DefaultValue, an absent list may
        /// leave the property null.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 6, Kind = (LabelKinds) 3, PackMode = (ProtoPackMode) 2)]
        public ulong[] SimIds { get; set; }

        public SetHouseholdSims()
        {
        }
    }
}
