using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.UI;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace DRASANEX.Sims4.Network.Clubs
{
    /// <summary>
    /// The criterion value can arrive as ResourceValue, EnumValue or ResourceId. All three are
    /// optional and independent on the wire, so the reader decides which one to use. Absent message
    /// fields read as null and absent numbers as 0.
    /// </summary>
    public class ClubCriteriaInfo : ProtoMessageBase<ClubCriteriaInfo>
    {
        /// <summary>
        /// The display name for this criteriaInfo
        /// </summary>
        [ProtoMember(1, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString Name { get; set; }

        /// <summary>
        /// The icon that can be used to display this criteria
        /// </summary>
        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public ResourceKey Icon { get; set; }

        /// <summary>
        /// Present in cases where the tuned criteria is a resource.
        /// </summary>
        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public ResourceKey ResourceValue { get; set; }

        /// <summary>
        /// Enum value is the actual integer value - used for all other values.
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint EnumValue { get; set; }

        /// <summary>
        /// Instance may be used in place of enum value if tuningId is 0.
        /// </summary>
        [ProtoMember(5, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ResourceId { get; set; }

        /// <summary>
        /// The tooltip name for this criteria
        /// </summary>
        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString TooltipName { get; set; }
    }
}
