/*
 * Describes one field of a message schema. It holds the field number, value type, label kind and
 * whether the field is packed, plus the property name it maps to, an optional message type, a
 * default value and any nested field descriptors.
 */
using System.Diagnostics;

namespace ProtoBuffer.Serialization
{
    [DebuggerDisplay("number: {number}, kind: {kind}, type: {type}, ispacked: {ispacked}, name: {name}")]
    public class ProtoFieldInfo : IProtoFieldInfo
    {
        #region Properties

        /// <summary>
        /// Nested descriptors taken from the trailing params argument; a constructor call that
        /// passes none stores an empty array, not null.
        /// </summary>
        public ProtoFieldInfo[] field_infos { get; set; }

        public bool ispacked { get; set; }

        public LabelKinds kind { get; set; }

        public string name { get; set; }


        public int number { get; set; }
        public System.Type message_type { get; set; }

        public ValueTypes type { get; set; }

        public object default_value { get; set; }
        #endregion

        #region Constructors

        public ProtoFieldInfo() { }

        public ProtoFieldInfo(int number, ValueTypes type = ValueTypes.Int32, LabelKinds kind = LabelKinds.Optional, bool ispacked = false, string name = null, params ProtoFieldInfo[] fieldInfos)
        {
            this.number = number;
            this.type = type;
            this.kind = kind;
            this.ispacked = ispacked;
            this.name = name;
            this.field_infos = fieldInfos;
        }

        /// <summary>
        /// Overload resolution picks this constructor when the third argument is a string, e.g. new
        /// ProtoFieldInfo(4, ValueTypes.String, "title") leaves kind Optional and ispacked false.
        /// </summary>
        public ProtoFieldInfo(int number, ValueTypes type, string name = null, LabelKinds kind = LabelKinds.Optional, bool ispacked = false, params ProtoFieldInfo[] fieldInfos)
        {
            this.number = number;
            this.type = type;
            this.kind = kind;
            this.ispacked = ispacked;
            this.name = name;
            this.field_infos = fieldInfos;
        }

        /// <summary>
        /// Shared placeholder with number 0, Int32, Optional, unpacked, no name and an empty
        /// field_infos array; its setters are public, so any change to it is seen by every user.
        /// </summary>
        public static readonly ProtoFieldInfo None = new ProtoFieldInfo(0);
        #endregion
    }
}
