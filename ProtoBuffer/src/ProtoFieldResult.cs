/*
 * Holds one field as read from a stream: its raw tag, from which number and wire type are derived,
 * the decoded value, and a status set from the tag.
 */
using System.Diagnostics;

namespace ProtoBuffer.Serialization
{
    [DebuggerDisplay("number: {number}, tag: {tag}, type: {wire_type}, name: {name}, value: {value}")]
    public class ProtoFieldResult
    {
        public ProtoFieldResult() { }

        /// <summary>
        /// Tag -1 marks end of stream and tag 0 a bad format; success is not set here and stays
        /// false.
        /// </summary>
        public ProtoFieldResult(int tag)
        {
            this.tag = tag;
            if (tag == -1)
                error = ProtoResultError.EndOfStream;
            else if (tag == 0)
                error = ProtoResultError.BadFormat;
            else
                error = ProtoResultError.None;
        }

        public int? index { get; set; }
        public int tag { get; set; }
        /// <summary>
        /// For tag 26, number is 3 and wire_type is the enum value 2, taken from the low three
        /// bits.
        /// </summary>
        public int number => (this.tag >> 3);
        public WireType wire_type => (WireType) (this.tag & 0x7);
        public object value { get; set; }
        public bool success { get; set; }
        public ProtoResultError error { get; set; }
        public string name { get; set; }
    }
}
