/*
 * Describes fields whose value is itself a message. ProtoMessageInfo fixes its type to Message and
 * its default value to null, and carries the nested field descriptors in fields. The two obsolete
 * structs keep an older flat layout of the same data.
 */
using System;
using System.Diagnostics;

namespace ProtoBuffer.Serialization
{
    [Obsolete]
    [DebuggerDisplay("number: {number}, kind: {kind}, type: {type}, name: {name}")]
    public struct ProtoMessageInfoOLD
    {
        public int number;
        public LabelKinds kind;
        /// <summary>
        /// Computed, not stored, so every instance reports Message.
        /// </summary>
        public ValueTypes type => ValueTypes.Message;

        /// <summary>
        /// Descriptors of the nested message's own fields.
        /// </summary>
        public ProtoFieldInfo[] fields;

        public string name;


    }

    [Obsolete]
    [DebuggerDisplay("number: {number}, kind: {kind}, type: {type}, name: {name}")]
    public struct ProtoFieldInfoOLD
    {
        public int number;
        public LabelKinds kind;
        public ValueTypes type;
        public bool ispacked;
        public string name;

        public ProtoFieldInfoOLD(int number, ValueTypes type = Serialization.ValueTypes.Int32, LabelKinds kind = Serialization.LabelKinds.Optional, bool ispacked = false, string name = null)
        {
            this.number = number;
            this.type = type;
            this.kind = kind;
            this.ispacked = ispacked;
            this.name = name;
        }

        /// <summary>
        /// A string as the third argument selects this overload, e.g. new ProtoFieldInfoOLD(2,
        /// ValueTypes.String, "id") gives kind Optional and ispacked false.
        /// </summary>
        public ProtoFieldInfoOLD(int number, ValueTypes type = Serialization.ValueTypes.Int32, string name = null)
        {
            this.number = number;
            this.type = type;
            this.kind = Serialization.LabelKinds.Optional;
            this.ispacked = false;
            this.name = name;
        }

    }

    [DebuggerDisplay("number: {number}, kind: {kind}, type: {type}, name: {name}")]
    public class ProtoMessageInfo : IProtoFieldInfo
    {
        public int number { get; set; }
        public LabelKinds kind { get; set; }
        /// <summary>
        /// Computed rather than stored, so it always reads Message and cannot be set.
        /// </summary>
        public ValueTypes type => ValueTypes.Message;
        public ProtoFieldInfo[] fields { get; set; }
        public string name { get; set; }
        public Type message_type { get; set; }
        /// <summary>
        /// Always null; message fields carry no default value here.
        /// </summary>
        public object default_value => null;
    }
}
