/*
 * One zone inside a world: its id, plain and localized names, world id, and a fixed64 lot
 * description id.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class ZoneInfo : ProtoMessageBase<ZoneInfo>
    {
        [DefaultValue(0), ProtoMember(1, ValueTypes.UInt64)]
        public ulong Id { get; set; }

        [DefaultValue(null), ProtoMember(3, ValueTypes.String)]
        public string Name { get; set; }

        [DefaultValue(null), ProtoMember(4, ValueTypes.Message)]
        public LocalizedString DefaultName { get; set; }

        [DefaultValue(0), ProtoMember(5, ValueTypes.UInt32)]
        public uint WorldId { get; set; }

        /// <summary>
        /// Marked Obsolete, so the compiler warns wherever this property is used; it keeps
        /// ProtoMember tag 6, so that tag stays bound to this property.
        /// </summary>
        [Obsolete("Removed 2020-08-03"), DefaultValue(0), ProtoMember(6, ValueTypes.UInt32)]
        public uint LotTemplateId { get; set; }

        [DefaultValue(0), ProtoMember(7, ValueTypes.Fixed64)]
        public ulong LotDescriptionId { get; set; }
    }
}
