/*
 * Carries an aspiration's web-facing data: display name and description, each as a hash plus a
 * string, a normal and a high-resolution icon resource key, and the primary trait as a
 * WebTraitTracker.
 */
using ProtoBuf;
using Sims4.UserData.Network.ResourceKeys;
using System.ComponentModel;

namespace Sims4.UserData.Network.Exchange
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class WebAspirationInfo
    {
        [ProtoMember(1)]
        public uint display_hash { get; set; }

        [ProtoMember(2)]
        public string display_string { get; set; }

        [ProtoMember(3)]
        public uint description_hash { get; set; }

        [ProtoMember(4)]
        public string description_string { get; set; }

        [ProtoMember(5)]
        public ResourceKey icon { get; set; }

        [ProtoMember(6)]
        public ResourceKey icon_high_res { get; set; }

        [ProtoMember(7)]
        public WebTraitTracker primary_trait { get; set; }

        public override string ToString()
        {
            // Returns display_string as stored, so the label is null when that field was never
            // set.
            return display_string;
        }
    }
}
