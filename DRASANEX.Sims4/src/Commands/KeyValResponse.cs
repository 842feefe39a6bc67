/*
 * Returns string pairs as a repeated message of Key/Value entries instead of a map, so array order
 * is kept and nothing in the type forbids two entries with the same key.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Commands {
    public class KeyValResponse : ProtoMessageBase<KeyValResponse> {
        [ProtoMember(1, ValueTypes.Object, Kind = LabelKinds.Array)]
        public KeyValResponse.KeyVal[] Keyvals {
            get;
            set;
        }

        public class KeyVal : ProtoMessageBase<KeyValResponse.KeyVal> {
            /// <summary>
            /// Both Key and Value are Optional, so an entry may arrive with either one absent.
            /// </summary>
            [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Optional)]
            public string Key {
                get;
                set;
            }

            [ProtoMember(2, ValueTypes.String, Kind = LabelKinds.Optional)]
            public string Value {
                get;
                set;
            }
        }
    }
}
