/*
 * Defines small message classes whose properties carry ProtoMember attributes with field numbers,
 * value types, label kinds and pack modes, in both spellings of the enum names. They are
 * round-tripped through ProtoFactory.CreateStream and CreateMessage. Several tests compare raw
 * bytes against the protobuf wire format, where each key byte is (field << 3) | wire type.
 * ProtoReader and the older ProtoMessage API are checked on the same bytes.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    public enum ProtoTestKind { None = 0, Household = 1, Lot = 2 }
    /// <summary>
    /// Female lies beyond the int range, so writing it depends on the enum's uint underlying type.
    /// </summary>
    public enum ProtoTestGender : uint { Male = 0x1000, Female = 0x80000000 }

    public class ProtoTestSim : ProtoMessageBase<ProtoTestSim>
    {
        [ProtoMember(1, ValueTypes.String)] public string FirstName { get; set; }
        [ProtoMember(2, ValueTypes.Enum)] public ProtoTestGender Gender { get; set; }
    }

    public class ProtoTestHousehold : ProtoMessageBase<ProtoTestHousehold>
    {
        [ProtoMember(1, ValueTypes.String)] public string Name { get; set; }
        [ProtoMember(2, ValueTypes.UInt64)] public ulong Id { get; set; }
        /// <summary>
        /// Nested messages are stored with the List kind in an array property.
        /// </summary>
        [ProtoMember(3, ValueTypes.Object, Kind = LabelKinds.List)] public ProtoTestSim[] Sims { get; set; }
        /// <summary>
        /// Packed uint32 values; uint.MaxValue takes the longest varint.
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt32, Kind = LabelKinds.Array, PackMode = ProtoPackMode.PACKED)] public uint[] Ids { get; set; }
        [ProtoMember(5, ValueTypes.ENUM)] public ProtoTestKind Kind { get; set; }
        /// <summary>
        /// Written with the upper-case spellings of ValueTypes and LabelKinds.
        /// </summary>
        [ProtoMember(6, ValueTypes.STRING, Kind = LabelKinds.REPEATED)] public string[] Tags { get; set; }
    }

    public class ProtoTestBlobs : ProtoMessageBase<ProtoTestBlobs>
    {
        /// <summary>
        /// Repeated bytes, each element its own byte array.
        /// </summary>
        [ProtoMember(1, ValueTypes.Bytes, Kind = LabelKinds.Repeated)] public byte[][] Blobs { get; set; }
    }

    // Like CCModsItemList: a list property with no [ProtoMember] is numbered automatically.
    public class ProtoTestStore : ProtoMessageBase<ProtoTestStore>
    {
        /// <summary>
        /// Required, with no ValueType given, so the type comes from the int property.
        /// </summary>
        [ProtoMember(1, Kind = LabelKinds.Required)] public int Version { get; set; }
        public List<ProtoTestSim> Sims { get; set; }
        public List<string> Urls { get; set; }
    }

    public class ProtoTestUnpacked : ProtoMessageBase<ProtoTestUnpacked>
    {
        /// <summary>
        /// Same field number and type as ProtoTestPacked, differing only in pack mode, so bytes
        /// written by one can be read as the other.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Normal)] public uint[] Values { get; set; }
    }

    public class ProtoTestPacked : ProtoMessageBase<ProtoTestPacked>
    {
        [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)] public uint[] Values { get; set; }
    }

    // No Kind given: the Repeated kind comes from the array type.
    public class ProtoTestNoKind : ProtoMessageBase<ProtoTestNoKind>
    {
        [ProtoMember(1, ValueType = ValueTypes.STRING)] public string[] Values { get; set; }
    }

    public class ProtoTestSigned : ProtoMessageBase<ProtoTestSigned>
    {
        /// <summary>
        /// SInt32 is zigzag-encoded, and Fixed32 takes four bytes.
        /// </summary>
        [ProtoMember(1, ValueTypes.SInt32)] public int Delta { get; set; }
        [ProtoMember(2, ValueTypes.Fixed32)] public uint Hash { get; set; }
    }

    // A plain object with no message interface, written through CreateStreamFromUnknown.
    public class ProtoTestPlain
    {
        [ProtoMember(1, ValueTypes.String)] public string Name { get; set; }
        [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Repeated)] public uint[] Ids { get; set; }
    }

    public class ProtoTestOldMessage : ProtoMessage
    {
        public string Name { get; set; }
        /// <summary>
        /// Lists the fields by property name instead of attributes; the fourth argument is false
        /// here and true for the packed field in PackedInt32WithANegativeElementReadsWhole.
        /// </summary>
        protected override ProtoFieldInfo[] CreateHelpers() =>
            new[] { new ProtoFieldInfo(1, ValueTypes.String, LabelKinds.Optional, false, "Name") };
    }

    public class ProtoFactoryTests
    {
        /// <summary>
        /// ToArray returns all written bytes regardless of the stream position.
        /// </summary>
        private static byte[] Write(IProtoSupportSerialization message) =>
            ((MemoryStream)ProtoFactory.CreateStream(message)).ToArray();

        /// <summary>
        /// Writes the message and reads the bytes back into a new instance of the same type,
        /// through the stream overload of CreateMessage.
        /// </summary>
        private static T RoundTrip<T>(T message) where T : IProtoSupportSerialization =>
            ProtoFactory.CreateMessage<T>(new MemoryStream(Write(message)));

        [Fact]
        public void MessageWithNestedMessagesArraysStringsAndEnumsRoundTrips()
        {
            var household = new ProtoTestHousehold
            {
                Name = "Goth", Id = 0x0123456789ABCDEF, Kind = ProtoTestKind.Lot,
                Sims = new[] { new ProtoTestSim { FirstName = "Bella" }, new ProtoTestSim { FirstName = "Mortimer" } },
                Ids = new uint[] { 1, 300, uint.MaxValue },
                Tags = new[] { "a", "b" },
            };

            // This overload of CreateMessage takes the bytes directly.
            var read = ProtoFactory.CreateMessage<ProtoTestHousehold>(Write(household));

            Assert.Equal("Goth", read.Name);
            Assert.Equal(0x0123456789ABCDEFUL, read.Id);
            Assert.Equal(ProtoTestKind.Lot, read.Kind);
            Assert.Equal(new[] { "Bella", "Mortimer" }, new[] { read.Sims[0].FirstName, read.Sims[1].FirstName });
            Assert.Equal(new uint[] { 1, 300, uint.MaxValue }, read.Ids);
            Assert.Equal(new[] { "a", "b" }, read.Tags);
        }

        [Fact]
        public void FactoryFaults()
        {
            // An enum whose underlying type is uint is written (was InvalidCastException).
            Assert.Equal(ProtoTestGender.Female, RoundTrip(new ProtoTestSim { Gender = ProtoTestGender.Female }).Gender);

            // Repeated bytes read into byte[][] (was ArrayTypeMismatchException).
            var blobs = RoundTrip(new ProtoTestBlobs { Blobs = new[] { new byte[] { 1, 2, 3 }, new byte[] { 4 } } }).Blobs;
            // xunit compares nested arrays element by element.
            Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 4 } }, blobs);

            // List<T> properties are filled, and properties without [ProtoMember] are numbered
            // automatically (were an append failure and a NullReferenceException).
            var store = RoundTrip(new ProtoTestStore
            {
                Version = 3,
                Sims = new List<ProtoTestSim> { new ProtoTestSim { FirstName = "Bella" } },
                Urls = new List<string> { "x", "y" },
            });
            Assert.Equal(3, store.Version);
            Assert.Equal("Bella", Assert.Single(store.Sims).FirstName);
            Assert.Equal(new[] { "x", "y" }, store.Urls);

            // Unpacked wire data read into a field declared packed (was NullReferenceException).
            var unpacked = Write(new ProtoTestUnpacked { Values = new uint[] { 7, 8 } });
            // Values written unpacked, one key per value, must still be read into the class that
            // declares the field packed.
            Assert.Equal(new uint[] { 7, 8 }, ProtoFactory.CreateMessage<ProtoTestPacked>(unpacked).Values);

            // An array with no Kind stays repeated, and ValueType sets the type.
            Assert.Equal(new[] { "p", "q" }, RoundTrip(new ProtoTestNoKind { Values = new[] { "p", "q" } }).Values);
        }

        [Fact]
        public void PlainObjectWithANullRepeatedPropertyWritesTheOtherFields()
        {
            // A null array is skipped as in CreateStream (was NullReferenceException).
            var stream = (MemoryStream)ProtoFactory.CreateStreamFromUnknown(new ProtoTestPlain { Name = "x" });
            // 0x0A is field 1 with wire type 2, 0x01 is the length, then 'x'; the null Ids array
            // adds nothing.
            Assert.Equal(new byte[] { 0x0A, 0x01, (byte)'x' }, stream.ToArray());
        }

        [Fact]
        public void PackedInt32WithANegativeElementReadsWhole()
        {
            // -1 takes ten varint bytes in a packed int32 field.
            byte[] data = { 0x0A, 0x0C, 0x01, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x01, 0x02 };
            // 0x0C covers 12 bytes: 0x01, then nine 0xFF and 0x01 for -1, then 0x02. The single
            // field entry must hold all three values.
            var field = Assert.Single(ProtoReader.ReadAllMessages(data, new ProtoFieldInfo(1, ValueTypes.Int32, LabelKinds.Repeated, true, "Values")));
            Assert.Equal(new[] { 1, -1, 2 }, field.value);
        }

        [Fact]
        public void WriterFlagsGiveZigZagAndFixedEncodings()
        {
            // sint32 -5 is zigzag 9; fixed32 is four little-endian bytes.
            Assert.Equal(new byte[] { 0x08, 0x09, 0x15, 0x04, 0x03, 0x02, 0x01 },
                Write(new ProtoTestSigned { Delta = -5, Hash = 0x01020304 }));
        }

        [Fact]
        public void UndeclaredFixed32AndFixed64FieldsWriteBack()
        {
            // Field 1 is the declared name; fields 7 (fixed32) and 8 (fixed64) are kept as raw bytes.
            byte[] data = { 0x0A, 0x01, (byte)'x', 0x3D, 1, 2, 3, 4, 0x41, 1, 2, 3, 4, 5, 6, 7, 8 };
            Assert.Equal(data, Write(ProtoFactory.CreateMessage<ProtoTestSim>(data)));
        }

        [Fact]
        public void OlderApiEntryPoints()
        {
            // Field 1, length-delimited, length 2, "hi".
            byte[] data = { 0x0A, 0x02, (byte)'h', (byte)'i' };

            // ProtoMessage.Deserialize returns a new message of the instance's own type.
            var message = (ProtoTestOldMessage)((IProtoDeserializable)new ProtoTestOldMessage()).Deserialize(data);
            Assert.Equal("hi", message.Name);

            // The isPrecise argument that MtxCatalog passes.
            var fields = new ProtoReader(new MemoryStream(data), isPrecise: true)
                .ReadAllMessages(new ProtoFieldInfo(1, ValueTypes.String, LabelKinds.Optional, false, "Name"));
            Assert.Equal("hi", Assert.Single(fields).value);
        }
    }
}
