/*
 * Defines test messages that mix low and high field numbers, packed and unpacked repeated fields,
 * and optional and repeated submessages. SparseMessageData holds a packed integer list, and the
 * two test messages embed it under field numbers 1 and 2002.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Sparse {
public class SparseMessageData : ProtoMessageBase<SparseMessageData> {

    public enum FieldNumbers : int {

        /// <summary>
        /// The values 1 and 2002 equal the field numbers under which the two test messages store
        /// SparseData.
        /// </summary>
        Zero = 1,

        One = 15,

        Two = 2002,

    }

    /// <summary>
    /// Packed encoding writes all values in one length-delimited record. For example, {1, 2002}
    /// becomes one tag and a length of 3, followed by 1 as one varint byte and 2002 as two.
    /// </summary>
    [ProtoMember(1, ValueTypes.INT32, Kind = LabelKinds.REPEATED, PackMode = ProtoPackMode.TRUE)]
    public int [] SetFields { get; set; }

}

public class TestSparseMessage : ProtoMessageBase<TestSparseMessage> {

    /// <summary>
    /// DefaultValueAttribute does not set a property, so the constructor assigns 10 to make a new
    /// instance agree with the declared defaults.
    /// </summary>
    public TestSparseMessage() {
        IntFieldC = 10;
        IntFieldD = 10;
    }

    [ProtoMember(1, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public SparseMessageData SparseData { get; set; }

    [ProtoMember(2, ValueTypes.INT32)]
    [System.ComponentModel.DefaultValue(0)]
    public int IntFieldA { get; set; }

    [ProtoMember(3, ValueTypes.INT32)]
    [System.ComponentModel.DefaultValue(0)]
    public int IntFieldB { get; set; }

    [ProtoMember(4, ValueTypes.INT32)]
    [System.ComponentModel.DefaultValue(10)]
    public int IntFieldC { get; set; }

    [ProtoMember(5, ValueTypes.INT32)]
    [System.ComponentModel.DefaultValue(10)]
    public int IntFieldD { get; set; }

    [ProtoMember(6, ValueTypes.INT32, Kind = LabelKinds.REPEATED, PackMode = ProtoPackMode.TRUE)]
    public int [] IntRepA { get; set; }

    [ProtoMember(7, ValueTypes.INT32, Kind = LabelKinds.REPEATED, PackMode = ProtoPackMode.TRUE)]
    public int [] IntRepB { get; set; }

    [ProtoMember(20, ValueTypes.STRING)]
    [System.ComponentModel.DefaultValue(null)]
    public string StrField { get; set; }

    [ProtoMember(21, ValueTypes.STRING, Kind = LabelKinds.REPEATED)]
    public string [] StrRep { get; set; }

    [ProtoMember(10, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public TestSparseMessage2 SparseMsgOpt { get; set; }

    [ProtoMember(11, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public TestSparseMessage2 [] SparseMsgRep { get; set; }

}

public class TestSparseMessage2 : ProtoMessageBase<TestSparseMessage2> {

    /// <summary>
    /// Field 2002 needs a two-byte tag: (2002 &lt;&lt; 3) | 2 is 16018, which is below 16384 and so
    /// fits in two varint bytes.
    /// </summary>
    [ProtoMember(2002, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public SparseMessageData SparseData { get; set; }

    [ProtoMember(2, ValueTypes.STRING)]
    [System.ComponentModel.DefaultValue(null)]
    public string StrField { get; set; }

}
}
