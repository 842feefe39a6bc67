/*
 * Decodes protocol buffer wire data into flat arrays of ProtoFieldResult records, one per field
 * key found, without generated message classes. The static ReadAllMessages overloads wrap bytes or
 * segments in a MemoryStream and funnel into the Stream overload. That overload loops reading a
 * varint key, matches it against optional ProtoFieldInfo entries by field number, and dispatches
 * on wire type to ReadVariant, ReadFixed32, ReadFixed64 or ReadBinary. Length-delimited payloads
 * go through ReadPayload and can become strings, packed arrays or, recursively, nested record
 * arrays. Instance methods read from the constructor's stream, and Dispose closes that stream only
 * when leaveOpen was false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

namespace ProtoBuffer.Serialization
{
    public class ProtoReader : IDisposable
    {
        public const string MergeNotImplemented = "Warning: Message should be merged, but this is not yet implemented!";
        /// <summary>
        /// Source for the instance methods. It is null after the parameterless constructor or after
        /// Dispose; then instance ReadAllMessages returns an empty array, because the static loop
        /// swallows the resulting exception, while ReadNextMessage lets the exception escape.
        /// </summary>
        Stream m_BaseStream;
        /// <summary>
        /// Read only by Dispose; when true the stream outlives this reader.
        /// </summary>
        bool _leaveOpen;
        #region Constructor
        /// <summary>
        /// Creates a new reader against a stream
        /// </summary>
        /// <param name="stream">The source stream to read from</param>
        /// <param name="leaveOpen">Indicates whether the source stream be left open when this instance is disposed</param>
        /// <param name="isPrecise">Accepted for callers that pass it; reading is the same either way.</param>
        public ProtoReader(System.IO.Stream stream, bool leaveOpen = true, bool isPrecise = false)
        {
            // A null stream is rejected here, unlike with the parameterless constructor; isPrecise
            // is not stored anywhere.
            if (stream == null)
                throw new ArgumentNullException("stream");

            this.m_BaseStream = stream;
            this._leaveOpen = leaveOpen;
        }

        /// <summary>
        /// Creates a new reader against an empty stream
        /// </summary>
        public ProtoReader()
        {
            // With no stream, Dispose does nothing for this instance and the reading methods are
            // handed null.
            this.m_BaseStream = null;
            this._leaveOpen = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns null after Dispose.
        /// </summary>
        public Stream BaseStream
        {
            get { return m_BaseStream; }
        }
        #endregion

        #region Static Methods
        #region ReadAllMessages
        /// <summary>
        /// Parses all possible protocol buffer messages from the byte array
        /// </summary>
        /// <param name="data">A byte array that contains raw protocol buffer data</param>
        /// <param name="fields">An array of <see cref="ProtoFieldInfo"/> that defines the message field info</param>
        /// <returns>A collection of message records parsed from the raw protcol buffer data</returns>
        public static ProtoFieldResult[] ReadAllMessages(byte[] data, params ProtoFieldInfo[] fields)
        {
            ProtoFieldResult[] result = null;
            // The read-only MemoryStream wraps the caller's array without copying it. Payload
            // values in the results are still fresh arrays because ReadPayload allocates them, so
            // disposing the stream before returning is fine.
            using (MemoryStream stream = new MemoryStream(data, false))
            {
                // Nested messages are still expanded here when a matched field carries non-empty
                // field_infos, since ReadBinary also parses when it receives field definitions.
                result = ReadAllMessages(stream, fields, false);
            }
            return result;
        }

        public static ProtoFieldResult[] ReadAllMessages(byte[] data, ProtoFieldInfo[] fields, bool parseChildMessages)
        {
            ProtoFieldResult[] result = null;
            using (MemoryStream stream = new MemoryStream(data, false))
            {
                result = ReadAllMessages(stream, fields, parseChildMessages);
            }
            return result;
        }

        /// <summary>
        /// Parses all possible protocol buffer messages from the ArraySegment
        /// </summary>
        /// <param name="data">An ArraySegment that contains raw protocol buffer data</param>
        /// <param name="fields">An array of <see cref="ProtoFieldInfo"/> that defines the message field info</param>
        /// <returns>A collection of message records parsed from the raw protcol buffer data</returns>
        public static ProtoFieldResult[] ReadAllMessages(ArraySegment<byte> data, params ProtoFieldInfo[] fields)
        {

            ProtoFieldResult[] result = null;
            // Only the Count bytes starting at Offset are visible to the parser, so the segment
            // bounds mark the end of the message.
            using (MemoryStream stream = new MemoryStream(data.Array, data.Offset, data.Count, false))
            {
                result = ReadAllMessages(stream, fields, false);
            }
            return result;
        }

        public static ProtoFieldResult[] ReadAllMessages(ArraySegment<byte> data, ProtoFieldInfo[] fields, bool parseChildMessages)
        {

            ProtoFieldResult[] result = null;
            using (MemoryStream stream = new MemoryStream(data.Array, data.Offset, data.Count, false))
            {
                result = ReadAllMessages(stream, fields, parseChildMessages);
            }
            return result;
        }


        /// <summary>
        /// Parses all possible protocol buffer messages from the stream
        /// </summary>
        /// <param name="s">The stream to read from</param>
        /// <param name="fields">An array of <see cref="ProtoFieldInfo"/> that defines the message field info</param>
        /// <returns>A collection of message records parsed from the raw protcol buffer data</returns>
        public static ProtoFieldResult[] ReadAllMessages(Stream s, params ProtoFieldInfo[] fields)
        {
            return ReadAllMessages(s, fields, false);
        }

        /// <summary>
        /// Reads key/value records until the stream ends. parseChildMessages asks ReadBinary to
        /// expand Message-typed payloads even when no nested field definitions are supplied.
        /// </summary>
        public static ProtoFieldResult[] ReadAllMessages(Stream s, ProtoFieldInfo[] fields, bool parseChildMessages)
        {

            List<ProtoFieldResult> results = new List<ProtoFieldResult>();

            // Ordinal of each record in read order, starting at 0; only records that were actually
            // created get a number.
            int index = 0;
            // Any exception raised while decoding, including the explicit ones below, ends the
            // loop and returns the records gathered so far. Callers get a shorter array, never an
            // exception.
            try
            {
                while (true)
                {
                    // ReadVarInt32 yields -1 when the stream ends, whether before the key or
                    // partway through it, and that is the normal way out of the loop.
                    int tag = ReadVarInt32(s);
                    if (tag == -1)
                    {
                        break;
                    }

                    // Field number 0 is not valid in the protocol buffer encoding, so a zero key
                    // is treated as corrupt data; the catch below turns this into the end of
                    // parsing.
                    if (tag == 0)
                    {
                        throw new InvalidDataException("Tag is zero.");
                    }

                    // The record is built from the raw key and supplies the number and wire_type
                    // used for lookup and dispatch.
                    ProtoFieldResult r = new ProtoFieldResult(tag);
                    r.index = index++;

                    // The first definition with a matching number wins, so later definitions with
                    // the same number are never consulted; a null fields array means every record
                    // is read untyped.
                    var field = fields == null ? null : fields.FirstOrDefault(k => k.number == r.number);
                    // Definitions numbered 0 or below never take the typed path. Unmatched fields
                    // are read with no type, so their values stay raw longs or byte arrays.
                    if (field != null && field.number > 0)
                    {
                        if (r.number != field.number)
                        {
                            throw new Exception("Expected field Number doesn't match!");

                        }
                        r.name = field.name;
                        // The definition supplies the value type, the packed flag and the nested
                        // field definitions.
                        ReadMessageValue(s, ref r, field, parseChildMessages);
                    }
                    else
                    {
                        ReadMessageValue(s, ref r);
                    }

                    // success is false only when ReadVariant found a varint value cut short by the
                    // end of the stream. That record is dropped and parsing stops.
                    if (r.success == false)
                        break;
                    results.Add(r);
                }
            }
            catch (Exception)
            {
            }
            return results.ToArray();
        }
        #endregion

        #endregion

        #region Instance Methods

        #region ReadAllMessages
        /// <summary>
        /// Reads to the end of the constructor's stream, so a second call on the same stream starts
        /// wherever the first one stopped.
        /// </summary>
        public ProtoFieldResult[] ReadAllMessages(params ProtoFieldInfo[] fields)
        {
            return ReadAllMessages(m_BaseStream, fields, false);
        }

        public ProtoFieldResult[] ReadAllMessages(ProtoFieldInfo[] fields, bool parseChildMessages)
        {
            return ReadAllMessages(m_BaseStream, fields, parseChildMessages);
        }
        #endregion

        #region ReadChildMessages
        /// <summary>
        /// Parses nested child message and any child messages within the child message
        /// </summary>
        /// <param name="childData">A byte array that contains nested protobuffer datas</param>
        /// <param name="fields">An array of <see cref="ProtoFieldInfo"/> that defines the message field info</param>
        /// <returns>A collection of message records parsed from the raw protcol buffer data</returns>
        public ProtoFieldResult[] ReadChildMessages(byte[] childData, params ProtoFieldInfo[] fields)
        {
            ProtoFieldResult[] result = null;
            // Works like the static byte-array overload; the reader's own stream is not touched.
            using (MemoryStream stream = new MemoryStream(childData, false))
            {
                result = ReadAllMessages(stream, fields);
            }
            return result;
        }

        /// <summary>
        /// Parses nested child message and any child messages within the child message
        /// </summary>
        /// <param name="childData">A ArraySegment that defines the nested child message</param>
        /// <param name="fields">An array of <see cref="ProtoFieldInfo"/> that defines the message field info</param>
        /// <returns>A collection of message records parsed from the raw protcol buffer data</returns>
        public ProtoFieldResult[] ReadChildMessages(ArraySegment<byte> childData, params ProtoFieldInfo[] fields)
        {

            ProtoFieldResult[] result = null;
            using (MemoryStream stream = new MemoryStream(childData.Array, childData.Offset, childData.Count, false))
            {
                result = ReadAllMessages(stream, fields);
            }
            return result;
        }

        /// <summary>
        /// Parses from the current position of s to its end, not just one nested message, so s must
        /// hold only the child's bytes.
        /// </summary>
        public ProtoFieldResult[] ReadChildMessages(Stream s, params ProtoFieldInfo[] fields)
        {
            return ReadAllMessages(s, fields);
        }
        #endregion

        /// <summary>
        /// Reads exactly one record from the reader's stream, without field definitions. At end of
        /// stream the key is -1, so the result comes back with no value read and the caller must
        /// check tag. Unlike ReadAllMessages, decoding errors reach the caller.
        /// </summary>
        public ProtoFieldResult ReadNextMessage()
        {
            ProtoFieldResult result = new ProtoFieldResult(ReadVarInt32(m_BaseStream));
            if (result.tag > 0)
            {
                ReadMessageValue(m_BaseStream, ref result);
            }
            return result;
        }

        #endregion

        #region SubRoutines
        /// <summary>
        /// Untyped dispatch used for fields without a definition and by ReadNextMessage. With the
        /// default type each reader takes its fallback: a long for varints and raw bytes otherwise.
        /// Any wire type other than the four handled throws, which ReadAllMessages turns into the
        /// end of parsing.
        /// </summary>
        static void ReadMessageValue(Stream s, ref ProtoFieldResult r, ValueTypes type = ValueTypes.None, bool ispacked = false, params ProtoFieldInfo[] fieldInfos)
        {
            switch (r.wire_type)
            {
                case WireType.Variant:
                    ReadVariant(s, ref r, type, ispacked);
                    break;
                case WireType.Fixed64:
                    ReadFixed64(s, ref r, type, ispacked);
                    break;
                case WireType.String:
                    ReadBinary(s, ref r, type, ispacked, false, fieldInfos);
                    break;
                case WireType.Fixed32:
                    ReadFixed32(s, ref r, type, ispacked);
                    break;
                default:
                    throw new NotSupportedException(r.wire_type.ToString() + " is not supported or is deprecated.");
            }
        }

        /// <summary>
        /// Typed dispatch. The declared type decides how the bytes are interpreted, but the wire
        /// type from the key alone decides how many bytes are consumed. A definition that disagrees
        /// with the data therefore changes the value's form without losing position in the stream.
        /// </summary>
        static void ReadMessageValue(Stream s, ref ProtoFieldResult r, ProtoFieldInfo field, bool parseChildMessages)
        {
            switch (r.wire_type)
            {
                case WireType.Variant:
                    ReadVariant(s, ref r, field.type, field.ispacked);
                    break;
                case WireType.Fixed64:
                    ReadFixed64(s, ref r, field.type, field.ispacked);
                    break;
                case WireType.String:
                    ReadBinary(s, ref r, field.type, field.ispacked, parseChildMessages, field.field_infos);
                    break;
                case WireType.Fixed32:
                    ReadFixed32(s, ref r, field.type, field.ispacked);
                    break;
                default:
                    throw new NotSupportedException(r.wire_type.ToString() + " is not supported or is deprecated.");
            }
        }

        /// <summary>
        /// r.success records whether the varint was complete. The switch still runs on a partial
        /// value, and the caller discards the record when success is false.
        /// </summary>
        static void ReadVariant(Stream s, ref ProtoFieldResult r, ValueTypes type, bool ispacked = false)
        {
            long v64;
            r.success = TryReadVarInt64(s, out v64);
            switch (type)
            {
                // Truncation to 32 bits. A negative int32 is encoded as a ten-byte varint of its
                // 64-bit sign extension, so reading 64 bits and then casting recovers the negative
                // value.
                case ValueTypes.Int32:
                case ValueTypes.Enum:
                    r.value = (int)v64;
                    break;
                case ValueTypes.Int64:
                    r.value = v64;
                    break;
                case ValueTypes.UInt32:
                    r.value = (UInt32)v64;
                    break;
                case ValueTypes.UInt64:
                    r.value = (UInt64)v64;
                    break;
                // Only exactly 1 maps to true; 2 or any other non-zero value reads as false.
                case ValueTypes.Bool:
                    r.value = (v64 == 1) ? true : false;
                    break;
                case ValueTypes.SInt32:
                    // ZigZag decoding. & binds tighter than ^, so this is (-(v & 1)) ^ ((v >> 1) &
                    // 0x7fffffff). Encoded 3 gives -1 ^ 1 = -2, and encoded 4 gives 0 ^ 2 = 2.
                    r.value = ((-((int)v64 & 0x1)) ^ ((int)v64 >> 1) & 0x7fffffff);
                    break;
                case ValueTypes.SInt64:
                    // Same ZigZag decoding at 64 bits; the mask clears the sign bit that the
                    // arithmetic shift would copy from a value whose top bit is set.
                    r.value = ((-((long)v64 & 0x1)) ^ (v64 >> 1) & 0x7fffffffffffffff);
                    break;
                default:
                    // Untyped and unrecognised types keep the raw 64-bit value.
                    r.value = v64;
                    break;
            }
        }

        static void ReadFixed32(Stream s, ref ProtoFieldResult r, ValueTypes type, bool ispacked = false)
        {
            // A single Read call must return all 4 bytes; a stream that delivers them in smaller
            // pieces is treated as too short. BitConverter interprets them in the machine's byte
            // order.
            byte[] t = new byte[4];
            // Read 4 bytes
            if (s.Read(t, 0, 4) != 4)
                throw new InvalidDataException("Stream too short! Expected 4 bytes.");

            switch (type)
            {
                case ValueTypes.Fixed32:
                    r.value = BitConverter.ToUInt32(t, 0);
                    break;
                case ValueTypes.SFixed32:
                    r.value = BitConverter.ToInt32(t, 0);
                    break;
                case ValueTypes.Float:
                    r.value = BitConverter.ToSingle(t, 0);
                    break;
                default:
                    // Without a matching type, the four raw bytes are kept as the value.
                    r.value = t;
                    break;
            }
            r.success = true;
        }

        static void ReadFixed64(Stream s, ref ProtoFieldResult r, ValueTypes type, bool ispacked = false)
        {
            // Same rules as ReadFixed32 with eight bytes: one Read call must fill the buffer, and
            // unrecognised types keep the raw array.
            byte[] t = new byte[8];
            // Read 8 bytes
            if (s.Read(t, 0, 8) != 8)
                throw new InvalidDataException("Stream too short! Expected 8 bytes.");

            switch (type)
            {
                case ValueTypes.Fixed64:
                    r.value = BitConverter.ToUInt64(t, 0);
                    break;
                case ValueTypes.SFixed64:
                    r.value = BitConverter.ToInt64(t, 0);
                    break;
                case ValueTypes.Double:
                    r.value = BitConverter.ToDouble(t, 0);
                    break;
                default:
                    r.value = t;
                    break;
            }
            r.success = true;
        }

        /// <summary>
        /// Reads a length prefix and then that many payload bytes, and shapes them by type and the
        /// packed flag. A missing or negative length makes ReadPayload throw.
        /// </summary>
        static void ReadBinary(Stream s, ref ProtoFieldResult r, ValueTypes type, bool ispacked = false, bool parseChildMessages = false, params ProtoFieldInfo[] fieldInfos)
        {
            int n = ReadVarInt32(s);
            byte[] t = ReadPayload(s, n);

            // Packed repeated fields. Fixed-width types are sized from the byte count and filled
            // by the block copy after the switch. Varint types are decoded one value at a time and
            // return early.
            if (ispacked)
            {
                Array x;
                switch (type)
                {
                    case ValueTypes.Fixed32:
                        // The element count is n / 4 rounded down, so n = 12 gives 3 values; the
                        // 8-byte types use n >> 3.
                        x = new UInt32[n >> 2];
                        break;
                    case ValueTypes.SFixed32:
                        x = new Int32[n >> 2];
                        break;
                    case ValueTypes.Float:
                        x = new Single[n >> 2];
                        break;
                    case ValueTypes.Fixed64:
                        x = new UInt64[n >> 3];
                        break;
                    case ValueTypes.SFixed64:
                        x = new Int64[n >> 3];
                        break;
                    case ValueTypes.Double:
                        x = new Double[n >> 3];
                        break;
                    case ValueTypes.Bool:
                        // One byte per bool, copied as is by the block copy below.
                        x = new bool[n];
                        break;
                    case ValueTypes.Int32:
                    case ValueTypes.Enum:
                    case ValueTypes.SInt32:
                        // The capacity is only an initial size guess; the list grows as values are
                        // decoded.
                        List<int> ls32 = new List<int>(t.Length >> 2);
                        using (MemoryStream msx32 = new MemoryStream(t))
                        {
                            int v32;
                            // SInt32 uses the 32-bit reader plus ZigZag decoding. Int32 and Enum
                            // use the 64-bit reader, so a ten-byte negative value is consumed
                            // whole before truncation.
                            if (type == ValueTypes.SInt32)
                            {
                                // The loop stops at the end of the payload, or on a varint left
                                // unterminated there, whose partial value is dropped.
                                while (TryReadVarInt32(msx32, out v32))
                                {
                                    ls32.Add((-(v32 & 0x1)) ^ (v32 >> 1) & 0x7fffffff);
                                }
                            }
                            else
                            {
                                long v64x;
                                while (TryReadVarInt64(msx32, out v64x))
                                {
                                    ls32.Add((int)v64x);
                                }
                            }
                        }
                        x = ls32.ToArray();
                        r.value = x;
                        r.success = true;
                        return;
                    case ValueTypes.UInt32:
                        List<UInt32> lu32 = new List<UInt32>(t.Length >> 2);
                        using (MemoryStream msu32 = new MemoryStream(t))
                        {
                            while (true)
                            {
                                int vu32;
                                // UInt32 values are read with the 32-bit reader and reinterpreted.
                                // The five bytes for 4294967295 produce int -1, which the cast
                                // turns back into 4294967295.
                                if (!TryReadVarInt32(msu32, out vu32))
                                    break;
                                lu32.Add((uint)vu32);
                            }
                        }
                        x = lu32.ToArray();
                        r.value = x;
                        r.success = true;
                        return;
                    case ValueTypes.Int64:
                    case ValueTypes.SInt64:
                        List<Int64> l64 = new List<long>(t.Length >> 3);
                        using (MemoryStream ms64 = new MemoryStream(t))
                        {
                            long v64;
                            // Same split as in the 32-bit case: SInt64 is ZigZag-decoded, and
                            // Int64 is kept as read.
                            if (type == ValueTypes.SInt64)
                            {
                                while (TryReadVarInt64(ms64, out v64))
                                {
                                    l64.Add((-(v64 & 0x1)) ^ (v64 >> 1) & 0x7fffffffffffffff);
                                }
                            }
                            else
                            {
                                while (TryReadVarInt64(ms64, out v64))
                                {
                                    l64.Add(v64);
                                }
                            }
                        }
                        x = l64.ToArray();
                        r.value = x;
                        r.success = true;
                        return;
                    case ValueTypes.UInt64:
                        List<UInt64> lu64 = new List<ulong>(t.Length >> 3);
                        using (MemoryStream msu64 = new MemoryStream(t))
                        {
                            while (true)
                            {
                                long vu64;
                                if (!TryReadVarInt64(msu64, out vu64))
                                    break;
                                // The cast reinterprets the bits, so a ten-byte varint with the
                                // top bit set yields a value above long.MaxValue.
                                lu64.Add((ulong)vu64);
                            }
                        }
                        x = lu64.ToArray();
                        r.value = x;
                        r.success = true;
                        return;
                    // Other types, including Bytes, String and Message, come back as the raw
                    // payload even when packed is set.
                    default:
                        r.value = t;
                        r.success = true;
                        return;
                }
                // Copies the raw bytes into the typed array; only the fixed-width and Bool cases
                // reach here, because every other case returns early.
                if (x != null && x.Length > 0)
                {
                    Buffer.BlockCopy(t, 0, x, 0, t.Length);
                }
                r.value = x;
            }
            else
            {
                switch (type)
                {
                    case ValueTypes.Bytes:
                        r.value = t;
                        break;
                    case ValueTypes.Message:
                        // The payload is parsed as a nested message when child parsing is
                        // requested or nested definitions exist. The value is then a
                        // ProtoFieldResult[] rather than bytes, produced by the same
                        // exception-swallowing loop, so a malformed child yields a partial array.
                        if (parseChildMessages || (fieldInfos != null && fieldInfos.Length > 0))
                        {
                            r.value = ReadAllMessages(t, fieldInfos, parseChildMessages);
                        }
                        else
                        {
                            r.value = t;
                        }
                        break;
                    case ValueTypes.String:
                        // Decoded as UTF-8; invalid byte sequences follow Encoding.UTF8's
                        // replacement-character behaviour.
                        r.value = System.Text.Encoding.UTF8.GetString(t);
                        break;
                    default:
                        r.value = t;
                        break;
                }
            }
            r.success = true;
        }

        /// <summary>
        /// Reads exactly n bytes into a new array or throws InvalidDataException. A -1 length from
        /// ReadVarInt32 at end of stream is caught by the first check.
        /// </summary>
        private static byte[] ReadPayload(Stream s, int n)
        {
            // On seekable streams the length is checked against the remaining bytes before
            // anything is allocated. With Length 10, Position 8 and n = 5 this throws, since only
            // 2 bytes remain.
            if (n < 0 || (s.CanSeek && n > s.Length - s.Position))
                throw new InvalidDataException("Stream too short! Expected " + n + " byte(s).");

            if (s.CanSeek)
            {
                byte[] t = new byte[n];
                // Here too, a single Read must return all n bytes.
                if (s.Read(t, 0, n) != n)
                    throw new InvalidDataException("Stream too short! Expected " + n + " byte(s).");
                return t;
            }

            // Non-seekable streams cannot report what remains, so bytes are gathered in chunks of
            // at most 81920. Memory then grows with the data actually received rather than with
            // the declared length.
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] buf = new byte[Math.Min(n, 81920)];
                int remaining = n;
                while (remaining > 0)
                {
                    int read = s.Read(buf, 0, Math.Min(remaining, buf.Length));
                    // A zero from Read means the stream ended before n bytes arrived.
                    if (read <= 0)
                        throw new InvalidDataException("Stream too short! Expected " + n + " byte(s).");
                    ms.Write(buf, 0, read);
                    remaining -= read;
                }
                return ms.ToArray();
            }
        }
        #endregion

        #region GetPackedValue
        /// <summary>
        /// Decodes a packed field body that starts with its length varint, not with the field key;
        /// the data array is wrapped without copying.
        /// </summary>
        public T[] GetPackedValue<T>(byte[] data, ValueTypes type)
        {
            T[] result = null;
            using (MemoryStream stream = new MemoryStream(data))
            {
                result = this.GetPackedValue<T>(stream, type);
            }
            return result;
        }

        /// <summary>
        /// T is expected to match the element type built in each case (uint, int, float, ulong,
        /// long, double or bool), because each array is returned through an as-cast to T[]. A type
        /// not listed throws a plain Exception.
        /// </summary>
        public T[] GetPackedValue<T>(Stream s, ValueTypes type)
        {
            int n = ReadVarInt32(s);
            byte[] t = ReadPayload(s, n);

            switch (type)
            {
                case ValueTypes.Fixed32:
                    // Values sit at byte offsets k * 4, so the third value starts at offset 8.
                    // Trailing bytes that do not fill a whole value are ignored.
                    UInt32[] arr32 = new uint[n >> 2];
                    for (int k = 0; k < arr32.Length; k++)
                    {
                        arr32[k] = BitConverter.ToUInt32(t, k << 2);
                    }
                    return arr32 as T[];
                case ValueTypes.SFixed32:
                    Int32[] arrS32 = new int[n >> 2];
                    for (int k = 0; k < arrS32.Length; k++)
                    {
                        arrS32[k] = BitConverter.ToInt32(t, k << 2);
                    }
                    return arrS32 as T[];
                case ValueTypes.Float:
                    Single[] arrF32 = new float[n >> 2];
                    for (int k = 0; k < arrF32.Length; k++)
                    {
                        arrF32[k] = BitConverter.ToSingle(t, k << 2);
                    }
                    return arrF32 as T[];
                case ValueTypes.Fixed64:
                    UInt64[] arr64 = new UInt64[n >> 3];
                    for (int k = 0; k < arr64.Length; k++)
                    {
                        arr64[k] = BitConverter.ToUInt64(t, k << 3);
                    }
                    return arr64 as T[];
                case ValueTypes.SFixed64:
                    Int64[] arrS64 = new Int64[n >> 3];
                    for (int k = 0; k < arrS64.Length; k++)
                    {
                        arrS64[k] = BitConverter.ToInt64(t, k << 3);
                    }
                    return arrS64 as T[];
                case ValueTypes.Double:
                    Double[] arrD64 = new double[n >> 3];
                    for (int k = 0; k < arrD64.Length; k++)
                    {
                        arrD64[k] = BitConverter.ToDouble(t, k << 3);
                    }
                    return arrD64 as T[];
                case ValueTypes.Bool:
                    bool[] arrB = new bool[n];
                    // Each payload byte becomes one bool, copied bit for bit.
                    Buffer.BlockCopy(t, 0, arrB, 0, n);
                    return arrB as T[];
                case ValueTypes.Int32:
                case ValueTypes.UInt32:
                case ValueTypes.Enum:
                case ValueTypes.SInt32:
                    // Unlike ReadBinary, every 32-bit type here is read with the 64-bit varint
                    // reader and then truncated, so ten-byte negative values are consumed whole.
                    var vals32 = new List<int>();
                    using (MemoryStream ms = new MemoryStream(t))
                    {
                        long v64r;
                        while (TryReadVarInt64(ms, out v64r))
                        {
                            int v32 = (int)v64r;
                            if (type == ValueTypes.SInt32) vals32.Add((-(v32 & 0x1)) ^ (v32 >> 1) & 0x7fffffff);
                            else vals32.Add(v32);
                        }
                    }
                    // UInt32 values are decoded as ints, and their bits are copied into a uint
                    // array; int -1 becomes 4294967295.
                    if (type == ValueTypes.UInt32)
                    {
                        uint[] arru32 = new uint[vals32.Count];
                        Buffer.BlockCopy(vals32.ToArray(), 0, arru32, 0, vals32.Count * 4);
                        return arru32 as T[];
                    }
                    return vals32.ToArray() as T[];
                case ValueTypes.Int64:
                case ValueTypes.UInt64:
                case ValueTypes.SInt64:
                    var vals64 = new List<long>();
                    using (MemoryStream ms = new MemoryStream(t))
                    {
                        while (true)
                        {
                            long v64;
                            if (!TryReadVarInt64(ms, out v64))
                                break;
                            if (type == ValueTypes.SInt64)
                                vals64.Add((-(v64 & 0x1)) ^ (v64 >> 1) & 0x7fffffffffffffff);
                            else
                                vals64.Add(v64);
                        }
                    }
                    // UInt64 is produced the same way, copying the long bits, 8 bytes per value,
                    // into a ulong array.
                    if (type == ValueTypes.UInt64)
                    {
                        var u64 = new UInt64[vals64.Count];
                        Buffer.BlockCopy(vals64.ToArray(), 0, u64, 0, vals64.Count * 8);
                        return u64 as T[];
                    }
                    return vals64.ToArray() as T[];
            }
            throw new Exception();
        }
        #endregion

        #region UnPackValues
        /// <summary>
        /// Alias of GetPackedValue for callers that use the unpack naming.
        /// </summary>
        public T[] UnPackValue<T>(byte[] data, ValueTypes type)
        {
            return GetPackedValue<T>(data, type);
        }

        public T[] UnPackValue<T>(System.IO.Stream s, ValueTypes type)
        {
            return this.GetPackedValue<T>(s, type);
        }
        #endregion

        #region VarInt
        /// <summary>
        /// Base-128 varint. Each byte adds its low seven bits at shift n, and a set high bit means
        /// another byte follows; bytes AC 02 give 0x2C | (2 &lt;&lt; 7) = 300. At most five bytes
        /// are read, and an end of stream anywhere returns -1.
        /// </summary>
        static int ReadVarInt32(System.IO.Stream s)
        {
            int n = 0;
            int result = 0;
            while (n < 35)
            {
                int b = s.ReadByte();
                if (b == -1) return -1;
                result |= (b & 0x7f) << n;
                if ((b & 0x80) == 0)
                {
                    break;
                }
                n += 7;
            }
            return result;
        }

        /// <summary>
        /// Same decoding as ReadVarInt32, but a clean end and a truncated value are both reported
        /// as false rather than -1, so a decoded -1 stays distinguishable. result keeps any partial
        /// bits.
        /// </summary>
        static bool TryReadVarInt32(System.IO.Stream s, out int result)
        {
            int n = 0;
            result = 0;
            while (n < 35)
            {
                int b = s.ReadByte();
                if (b == -1) break;
                result |= (b & 0x7f) << n;
                if ((b & 0x80) == 0)
                {
                    return true;
                }
                n += 7;
            }
            return false;
        }

        /// <summary>
        /// 64-bit form that reads up to ten bytes (shifts 0 through 63). b is a long, so (b &amp;
        /// 0x7f) &lt;&lt; n keeps the high bits instead of shifting within 32 bits.
        /// </summary>
        static Int64 ReadVarInt64(System.IO.Stream s)
        {
            int n = 0;
            Int64 result = 0;
            while (n < 70)
            {
                Int64 b = s.ReadByte();
                if (b == -1) return -1;
                result |= (b & 0x7f) << n;
                if ((b & 0x80) == 0)
                {
                    break;
                }
                n += 7;
            }
            return result;
        }

        /// <summary>
        /// Used by the varint value readers above. It returns true only when a byte with a clear
        /// high bit ends the value within ten bytes.
        /// </summary>
        static bool TryReadVarInt64(System.IO.Stream s, out long result)
        {
            int n = 0;
            result = 0;
            while (n < 70)
            {
                long b = s.ReadByte();
                if (b == -1)
                    break;
                result |= (b & 0x7f) << n;
                if ((b & 0x80) == 0)
                    return true;
                n += 7;
            }
            return false;
        }

        /// <summary>
        /// Generalised reader in which maxShift caps the bytes read: 35 allows five and 70 allows
        /// ten. End of stream returns -1.
        /// </summary>
        static Int64 ReadVariant(System.IO.Stream s, int maxShift)
        {
            int n = 0;
            Int64 result = 0;
            while (n < maxShift)
            {
                Int64 b = s.ReadByte();
                if (b == -1) return -1;
                result |= (b & 0x7f) << n;
                if ((b & 0x80) == 0)
                {
                    break;
                }
                n += 7;
            }
            return result;
        }

        /// <summary>
        /// Try form of the same reader: false on end of stream, or when maxShift is reached before
        /// a terminating byte.
        /// </summary>
        static bool TryReadVariant(System.IO.Stream s, int maxShift, out Int64 result)
        {
            int n = 0;
            result = 0;
            while (n < maxShift)
            {
                long b = s.ReadByte();
                if (b == -1) break;
                result |= (b & 0x7f) << n;
                if ((b & 0x80) == 0)
                    return true;
                n += 7;
            }
            return false;
        }
        #endregion

        #region MemoryManagement
        /// <summary>
        /// Disposes the source stream
        /// </summary>
        public void Dispose()
        {
            // Clearing the field below makes later Dispose calls do nothing and leaves instance
            // reads with a null stream.
            if (m_BaseStream != null)
            {
                // The stream is closed only when the caller passed leaveOpen false; the
                // constructor's default argument keeps it open.
                if (!_leaveOpen)
                {
                    m_BaseStream.Close();
                }

                m_BaseStream = null;
            }
        }
        #endregion
    }
}
