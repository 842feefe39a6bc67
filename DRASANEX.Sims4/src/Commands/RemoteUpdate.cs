/*
 * Holds a list of command entries, each with a name under field 1 and description and usage
 * strings under fields 2 and 3.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Commands {
    public class RemoteUpdate : ProtoMessageBase<RemoteUpdate> {
        [ProtoMember(1, ValueTypes.Object, Kind = LabelKinds.Array)]
        public RemoteUpdate.Command[] Commands {
            get;
            set;
        }

        public class Command : ProtoMessageBase<RemoteUpdate.Command> {
            /// <summary>
            /// Name is the only field marked Optional. Desc and Usage instead declare a null
            /// default, so code that reads them must allow for null.
            /// </summary>
            [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Optional)]
            public string Name {
                get;
                set;
            }

            [ProtoMember(2, ValueTypes.String)]
            [DefaultValue(null)]
            public string Desc {
                get;
                set;
            }

            [ProtoMember(3, ValueTypes.String)]
            [DefaultValue(null)]
            public string Usage {
                get;
                set;
            }
        }
    }
}
