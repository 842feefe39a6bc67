/*
 * Carries a household's description as one string under tag 1.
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
    /// <summary>
    /// Required string under tag 1 with no length bound here; null must not be sent.
    /// </summary>
    public class SetHouseholdDescription : ProtoMessageBase<SetHouseholdDescription>
    {
        /// <summary>
        /// Marked required with no DefaultValue, unlike the optional ClothFileName string in
        /// SetBabySkinTone; to clear the text, send an empty string rather than leaving the
        /// property unset.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 9, Kind = (LabelKinds) 2)]
        public string Description { get; set; }

        public SetHouseholdDescription()
        {
        }
    }
}
