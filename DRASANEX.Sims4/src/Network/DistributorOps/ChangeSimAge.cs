/*
 * Defines a one-field message carrying a sim age as an unsigned integer, encoded under field
 * number 1.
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
    public class ChangeSimAge : ProtoMessageBase<ChangeSimAge>
    {
        /// <summary>
        /// It has no DefaultValue attribute, and a new instance holds 0, the C# default for uint.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 13, Kind = (LabelKinds) 2)]
        public uint Age { get; set; }

        public ChangeSimAge()
        {
        }
    }
}
