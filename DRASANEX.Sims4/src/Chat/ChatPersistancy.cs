#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Chat {
    public class ChatPersistancy : ProtoMessageBase<ChatPersistancy> {
        [ProtoMember(1, ValueTypes.Object, Kind = LabelKinds.Array)]
        public ChatPersistancy.ChatGroup[] Groups {
            get;
            set;
        }

        public class ChatGroup : ProtoMessageBase<ChatPersistancy.ChatGroup> {
            [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Optional)]
            public string GroupName {
                get;
                set;
            }

            /// <summary>
            /// Users are an array rather than a keyed collection, so nothing in the type stops the
            /// same user from appearing twice in one group.
            /// </summary>
            [ProtoMember(2, ValueTypes.Object, Kind = LabelKinds.Array)]
            public ChatPersistancy.ChatGroup.ChatGroupUser[] Users {
                get;
                set;
            }

            public class ChatGroupUser : ProtoMessageBase<ChatPersistancy.ChatGroup.ChatGroupUser> {
                [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Optional)]
                public ulong NucleusId {
                    get;
                    set;
                }

                [ProtoMember(2, ValueTypes.String)]
                [DefaultValue(null)]
                public string Name {
                    get;
                    set;
                }
            }
        }
    }
}
