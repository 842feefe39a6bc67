/*
 * Protobuf message describing a trait for display: its name, description and description origin
 * each arrive as a uint32 hash plus an optional string, next to resource keys for the trait icon
 * and the CAS selected icon and a signed 64-bit trait type.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Exchange
{
    public class WebTraitTracker : ProtoMessageBase<WebTraitTracker>
    {
        [DefaultValue(0), ProtoMember(1, ValueTypes.UInt32)]
        public uint NameHash { get; set; }

        [DefaultValue(null), ProtoMember(2, ValueTypes.String)]
        public string NameString { get; set; }

        [DefaultValue(0), ProtoMember(3, ValueTypes.UInt32)]
        public uint DescriptionHash { get; set; }

        [DefaultValue(null), ProtoMember(4, ValueTypes.String)]
        public string DescriptionString { get; set; }

        [DefaultValue(null), ProtoMember(5, ValueTypes.Message)]
        public ResourceKey IconKey { get; set; }

        /// <summary>
        /// Int64 is a plain varint, so a negative TraitType takes ten bytes on the wire.
        /// </summary>
        [DefaultValue(0), ProtoMember(6, ValueTypes.Int64)]
        public long TraitType { get; set; }

        [DefaultValue(0), ProtoMember(7, ValueTypes.UInt32)]
        public uint DescriptionOriginHash { get; set; }

        [DefaultValue(null), ProtoMember(8, ValueTypes.String)]
        public string DescriptionOriginString { get; set; }

        [DefaultValue(null), ProtoMember(9, ValueTypes.Message)]
        public ResourceKey CasSelectedIconKey { get; set; }
    }
}
