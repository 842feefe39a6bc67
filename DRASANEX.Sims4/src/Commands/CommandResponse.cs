/*
 * Carries the outcome of a command as a boolean result under field 1 and a text string under field
 * 2, whose declared default is null.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Commands {
    public class CommandResponse : ProtoMessageBase<CommandResponse> {
        [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Optional)]
        public bool Resultcode {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue(null)]
        public string ResultString {
            get;
            set;
        }
    }
}
