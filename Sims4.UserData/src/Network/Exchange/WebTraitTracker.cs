/*
 * Carries a trait's web-facing data: name, description and description origin, each as a hash plus
 * a string, two icon resource keys, and a signed trait_type. The same type serves as
 * TraySimMetadata's WebTraitTracker and as WebAspirationInfo's primary_trait.
 */
using ProtoBuf;
using Sims4.UserData.Network.ResourceKeys;
using System.ComponentModel;

namespace Sims4.UserData.Network.Exchange
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class WebTraitTracker
    {
        [ProtoMember(1)]
        public uint name_hash { get; set; }

        [ProtoMember(2)]
        public string name_string { get; set; }

        [ProtoMember(3)]
        public uint description_hash { get; set; }

        [ProtoMember(4)]
        public string description_string { get; set; }

        [ProtoMember(5)]
        public ResourceKey icon_key { get; set; }

        [ProtoMember(6)]
        public long trait_type { get; set; }

        [ProtoMember(7)]
        public uint description_origin_hash { get; set; }

        [ProtoMember(8)]
        public string description_origin_string { get; set; }

        [ProtoMember(9)]
        public ResourceKey cas_selected_icon_key { get; set; }

        public override string ToString()
        {
            // Returns name_string unchanged, so the label is null when no name string was sent.
            return name_string;
        }
    }
}
