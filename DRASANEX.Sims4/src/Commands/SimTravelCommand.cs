/*
 * Requests travel to a destination zone id (unsigned 64-bit, field 1) for the sims given in one
 * string (field 2), so any list of several sims has to fit inside that single text.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Commands {
    public class SimTravelCommand : ProtoMessageBase<SimTravelCommand> {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Optional)]
        public ulong DestZoneID {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.String, Kind = LabelKinds.Optional)]
        public string SelectedSims {
            get;
            set;
        }
    }
}
