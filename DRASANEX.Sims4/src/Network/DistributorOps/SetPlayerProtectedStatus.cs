/*
 * Carries one IsPlayerProtected boolean under tag 1, the message's only field.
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
    /// Required flag, so every message must carry it explicitly, including false.
    /// </summary>
    public class SetPlayerProtectedStatus : ProtoMessageBase<SetPlayerProtectedStatus>
    {
        /// <summary>
        /// Encoded like SetPlayedStatus.IsPlayed and SetIsNpc.IsNpc; a new instance starts at
        /// false, the C# default for bool, so set it to true before sending when protection is
        /// meant.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 8, Kind = (LabelKinds) 2)]
        public bool IsPlayerProtected { get; set; }

        public SetPlayerProtectedStatus()
        {
        }
    }
}
