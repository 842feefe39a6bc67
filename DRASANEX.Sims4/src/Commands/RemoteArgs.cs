/*
 * Encodes a list of arguments where each Arg has one property per primitive type, numbered 1
 * through 7. Nothing in Arg records which property holds the value. Unset properties read as their
 * declared defaults (false, 0, 0f or null), so an argument that really is zero looks the same as
 * one left unset unless the reader already knows which type to expect.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Commands {
    public class RemoteArgs : ProtoMessageBase<RemoteArgs> {
        [ProtoMember(1, ValueTypes.Object, Kind = LabelKinds.Array)]
        public RemoteArgs.Arg[] Args {
            get;
            set;
        }

        public class Arg : ProtoMessageBase<RemoteArgs.Arg> {
            [ProtoMember(1, ValueTypes.Bool)]
            [DefaultValue(false)]
            public bool Bool {
                get;
                set;
            }

            [ProtoMember(2, ValueTypes.Int32)]
            [DefaultValue(0)]
            public int Int32 {
                get;
                set;
            }

            [ProtoMember(3, ValueTypes.Int64)]
            [DefaultValue(0)]
            public long Int64 {
                get;
                set;
            }

            [ProtoMember(4, ValueTypes.UInt32)]
            [DefaultValue(0)]
            public uint Uint32 {
                get;
                set;
            }

            [ProtoMember(5, ValueTypes.UInt64)]
            [DefaultValue(0)]
            public ulong Uint64 {
                get;
                set;
            }

            [ProtoMember(6, ValueTypes.Float)]
            [DefaultValue(0f)]
            public float Float {
                get;
                set;
            }

            /// <summary>
            /// String is the only reference-typed slot, and it reads as null when it is unset.
            /// </summary>
            [ProtoMember(7, ValueTypes.String)]
            [DefaultValue(null)]
            public string String {
                get;
                set;
            }
        }
    }
}
