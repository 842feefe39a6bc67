/*
 * Summarizes a tray household as protobuf fields 1 to 3: family size, a TraySimMetadata entry per
 * sim, and the count of pending babies.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Network.Exchange
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TrayHouseholdMetadata
    {
        [ProtoMember(1)]
        public uint FamilySize { get; set; }

        [ProtoMember(2)]
        public List<TraySimMetadata> SimData { get; set; }

        [ProtoMember(3)]
        public uint PendingBabies { get; set; }

        public override string ToString()
        {
            // Only the two counts appear, e.g. "family_size: 4, pending_babies: 1"; SimData is
            // left out.
            return "family_size: " + FamilySize + ", pending_babies: " + PendingBabies;
        }
    }
}
