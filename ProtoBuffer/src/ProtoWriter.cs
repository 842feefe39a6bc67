/*
 * Encodes protobuf-style fields onto a stream. Each WriteMessage overload writes a tag (the field
 * number shifted left three bits, combined with the wire type), then the value as a base-128
 * varint, as a fixed 4 or 8 bytes, or as a varint length followed by bytes. Array overloads either
 * repeat the field for each element or pack all elements into one length-delimited field.
 * WriteAllMessages writes prebuilt ProtoFieldResult entries to a stream it is given. The writer
 * closes its stream on Dispose only when leaveOpen is false.
 */
using System;
using System.IO;
using System.Text;

namespace ProtoBuffer.Serialization
{
    public class ProtoWriter : IDisposable
    {
        private Stream m_BaseStream;
        private bool _leaveOpen;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtoWriter"/> class based on the specified stream.
        /// </summary>
        /// <param name="stream">The current binary stream.</param>
        /// <param name="leaveOpen"><c>true</c> to leave the stream open after the ProtoWriter object is disposed; otherwise, <c>false</c>.</param>
        public ProtoWriter(Stream stream, bool leaveOpen = true)
        {
            m_BaseStream = stream ?? throw new ArgumentNullException("stream");
            this._leaveOpen = leaveOpen;
        }

        public Stream BaseStream { get { return m_BaseStream; } }

        #region Write Message

        /// <summary>
        /// Zigzag takes precedence over fixedlength; the fixed form writes four bytes and the
        /// default form writes a varint.
        /// </summary>
        public void WriteMessage(int number, int value, bool fixedlength = false, bool zigzag = false)
        {
            if (zigzag)
            {
                WriteTag(m_BaseStream, number, WireType.Variant);
                // ZigZag maps small magnitudes to small codes, e.g. -1 to 1, 1 to 2 and -2 to 3,
                // so small negatives stay one byte long.
                WriteVarInt(m_BaseStream, (ulong)ToZigZag(value));
                return;
            }

            if (fixedlength)
            {
                WriteTag(m_BaseStream, number, WireType.Fixed32);
                // BitConverter uses the machine's byte order, which is little-endian on common
                // platforms.
                m_BaseStream.Write(BitConverter.GetBytes(value), 0, 4);
            }
            else
            {
                WriteTag(m_BaseStream, number, WireType.Variant);
                // Casting a negative int to ulong sign-extends it, so -1 becomes
                // 0xFFFFFFFFFFFFFFFF and takes ten varint bytes.
                WriteVarInt(m_BaseStream, (ulong)value);
            }
        }

        public void WriteMessage(int number, uint value, bool fixedlength = false)
        {
            if (fixedlength)
            {
                WriteTag(m_BaseStream, number, WireType.Fixed32);
                m_BaseStream.Write(BitConverter.GetBytes(value), 0, 4);
            }
            else
            {
                WriteTag(m_BaseStream, number, WireType.Variant);
                WriteVarInt(m_BaseStream, value);
            }
        }

        /// <summary>
        /// Same precedence as the int overload, with eight Fixed64 bytes for the fixed form.
        /// </summary>
        public void WriteMessage(int number, long value, bool fixedlength = false, bool zigzag = false)
        {
            if (zigzag)
            {
                WriteTag(m_BaseStream, number, WireType.Variant);
                WriteVarInt(m_BaseStream, (ulong)ToZigZag(value));
                return;
            }
            if (fixedlength)
            {
                WriteTag(m_BaseStream, number, WireType.Fixed64);
                m_BaseStream.Write(BitConverter.GetBytes(value), 0, 8);
            }
            else
            {
                WriteTag(m_BaseStream, number, WireType.Variant);
                // A negative long casts to the same bit pattern, so it also takes ten bytes.
                WriteVarInt(m_BaseStream, (ulong)value);
            }
        }

        public void WriteMessage(int number, ulong value, bool fixedlength = false)
        {
            if (fixedlength)
            {
                WriteTag(m_BaseStream, number, WireType.Fixed64);
                m_BaseStream.Write(BitConverter.GetBytes(value), 0, 8);
            }
            else
            {
                WriteTag(m_BaseStream, number, WireType.Variant);
                WriteVarInt(m_BaseStream, value);
            }
        }

        /// <summary>
        /// Floats always use Fixed32 and doubles always use Fixed64; neither has a varint form.
        /// </summary>
        public void WriteMessage(int number, float value)
        {
            WriteTag(m_BaseStream, number, WireType.Fixed32);
            m_BaseStream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        public void WriteMessage(int number, double value)
        {
            WriteTag(m_BaseStream, number, WireType.Fixed64);
            m_BaseStream.Write(BitConverter.GetBytes(value), 0, 8);
        }

        /// <summary>
        /// Writes the content of byte[] to the ProtoWriter buffer.
        /// </summary>
        /// <param name="number">The number to serialize with.</param>
        /// <param name="value">The binary value to serialize.</param>
        public void WriteMessage(int number, byte[] value)
        {
            // A null array is written exactly like an empty one: the tag followed by a zero length
            // byte.
            if (value != null)
            {
                WriteTag(m_BaseStream, number, WireType.String);
                // Length prefix, e.g. a 300-byte array writes 0xAC 0x02 before the data.
                WriteVarInt(m_BaseStream, (ulong)value.Length);

                if (value.Length != 0)
                    m_BaseStream.Write(value, 0, value.Length);
            }
            else
            {
                WriteEmptyString(number);
            }
        }

        /// <summary>
        /// Writes the content of a byte[] to the ProtoWriter buffer.
        /// </summary>
        /// <param name="number">The number to serialize with.</param>
        /// <param name="value">The binary value to serialize.</param>
        /// <param name="start">The reading start position inside the value buffer.</param>
        /// <param name="count">The length of the content to serialize.</param>
        public void WriteMessage(int number, byte[] value, int start, int count)
        {
            // A null array or a count of zero or less falls back to an empty field, and nothing is
            // read from start.
            if (value != null && count > 0)
            {
                WriteTag(m_BaseStream, number, WireType.String);
                WriteVarInt(m_BaseStream, (ulong)count);

                if (count > 0)
                    m_BaseStream.Write(value, start, count);
            }
            else
            {
                WriteEmptyString(number);
            }
        }

        /// <summary>
        /// Writes the content of a string to the ProtoWriter buffer.
        /// </summary>
        /// <param name="number">The number to serialize with.</param>
        /// <param name="value">The string to serialize.</param>
        public void WriteMessage(int number, string value)
        {
            // UTF-8 bytes are written, so the length prefix counts bytes rather than characters,
            // e.g. "é" has length 2.
            if (value != null)
                WriteMessage(number, Encoding.UTF8.GetBytes(value));
            else
                WriteEmptyString(number);
        }

        /// <summary>
        /// A bool is a one-byte varint, 0 or 1.
        /// </summary>
        public void WriteMessage(int number, bool value)
        {
            WriteTag(m_BaseStream, number, WireType.Variant);
            if (value)
                m_BaseStream.WriteByte(1);
            else
                m_BaseStream.WriteByte(0);
        }

        /// <summary>
        /// A nested message is first serialized into its own byte array, then written as a
        /// length-delimited field.
        /// </summary>
        public void WriteMessage(int number, IProtoSerializable value)
        {
            if (value != null)
            {
                WriteMessage(number, value.Serialize());
            }
            else
            {
                WriteEmptyString(number);
            }
        }

        /// <summary>
        /// Enums go through EnumToUInt64 and are always written as a varint.
        /// </summary>
        public void WriteMessage(int number, Enum value)
        {
            WriteMessage(number, EnumToUInt64(value), false);
        }

        /// <summary>
        /// The tag plus one zero byte, which is the varint for length 0.
        /// </summary>
        private void WriteEmptyString(int number)
        {
            WriteTag(m_BaseStream, number, WireType.String);
            m_BaseStream.WriteByte(0);
        }

        #endregion

        #region Write Repeated Message

        /// <summary>
        /// ispacked gathers all elements into one length-delimited field; otherwise each element
        /// becomes its own tagged field through the scalar overload.
        /// </summary>
        public void WriteMessage(int number, int[] value, bool fixedlength = false, bool zigzag = false, bool ispacked = false)
        {
            if (value != null)
            {
                if (ispacked)
                {
                    if (zigzag || !fixedlength)
                    {
                        // Varints go into a scratch MemoryStream sized at one byte per element,
                        // which grows when elements need more.
                        using (var m_Stream = new MemoryStream(value.Length))
                        {
                            if (zigzag)
                            {
                                foreach (var num in value)
                                    WriteVarInt(m_Stream, (ulong)ToZigZag(num));
                            }
                            else
                            {
                                foreach (var num in value)
                                    WriteVarInt(m_Stream, (ulong)num);
                            }
                            m_Stream.Flush();
                            m_Stream.Position = 0;

                            // GetBuffer returns the whole internal array, which can be longer than
                            // the data, so only Length bytes are passed on.
                            byte[] buffer = m_Stream.GetBuffer();
                            // An empty array gives count 0, which the range overload turns into an
                            // empty field.
                            WriteMessage(number, buffer, 0, (int)m_Stream.Length);
                        }
                    }
                    else
                    {
                        // The fixed packed form copies the array's raw memory at four bytes per
                        // element in machine byte order, e.g. three ints give 12 bytes.
                        var buffer = new Byte[value.Length << 2];
                        Buffer.BlockCopy(value, 0, buffer, 0, buffer.Length);
                        WriteMessage(number, buffer);
                    }
                }
                else
                {
                    foreach (var num in value)
                    {
                        WriteMessage(number, num, fixedlength, zigzag);
                    }
                }
            }
            else
            {
                // A null array writes an empty field rather than nothing.
                WriteEmptyString(number);
            }
        }

        public void WriteMessage(int number, uint[] value, bool fixedlength = false, bool ispacked = false)
        {
            if (value != null)
            {
                if (ispacked)
                {
                    if (!fixedlength)
                    {
                        using (var m_Stream = new MemoryStream(value.Length))
                        {
                            foreach (var num in value)
                                WriteVarInt(m_Stream, num);
                            m_Stream.Flush();
                            m_Stream.Position = 0;

                            byte[] buffer = m_Stream.GetBuffer();
                            WriteMessage(number, buffer, 0, (int)m_Stream.Length);
                        }
                    }
                    else
                    {
                        var buffer = new Byte[value.Length << 2];
                        Buffer.BlockCopy(value, 0, buffer, 0, buffer.Length);
                        WriteMessage(number, buffer);
                    }
                }
                else
                {
                    foreach (var num in value)
                    {
                        WriteMessage(number, num, fixedlength);
                    }
                }
            }
            else
            {
                WriteEmptyString(number);
            }
        }

        /// <summary>
        /// Same layout as the int[] overload, with eight bytes per element in the fixed form.
        /// </summary>
        public void WriteMessage(int number, long[] value, bool fixedlength = false, bool zigzag = false, bool ispacked = false)
        {
            if (value != null)
            {
                if (ispacked)
                {
                    if (zigzag || !fixedlength)
                    {
                        using (var m_Stream = new MemoryStream(value.Length))
                        {
                            foreach (var num in value)
                            {
                                if (zigzag)
                                    WriteVarInt(m_Stream, (ulong)ToZigZag(num));
                                else
                                    WriteVarInt(m_Stream, (ulong)num);
                            }
                            m_Stream.Flush();
                            m_Stream.Position = 0;

                            byte[] buffer = m_Stream.GetBuffer();
                            WriteMessage(number, buffer, 0, (int)m_Stream.Length);
                        }
                    }
                    else
                    {
                        // value.Length << 3 is eight bytes per long, e.g. two longs give 16 bytes.
                        var buffer = new Byte[value.Length << 3];
                        Buffer.BlockCopy(value, 0, buffer, 0, buffer.Length);
                        WriteMessage(number, buffer);
                    }
                }
                else
                {
                    foreach (var num in value)
                    {
                        WriteMessage(number, num, fixedlength, zigzag);
                    }
                }
            }
            else
            {
                WriteEmptyString(number);
            }
        }

        /// <summary>
        /// Unsigned counterpart; with no zigzag option, packed values are plain varints.
        /// </summary>
        public void WriteMessage(int number, ulong[] value, bool fixedlength = false, bool ispacked = false)
        {
            if (value != null)
            {
                if (ispacked)
                {
                    if (!fixedlength)
                    {
                        using (var m_Stream = new MemoryStream(value.Length))
                        {
                            foreach (var num in value)
                                WriteVarInt(m_Stream, num);
                            m_Stream.Flush();
                            m_Stream.Position = 0;

                            byte[] buffer = m_Stream.GetBuffer();
                            WriteMessage(number, buffer, 0, (int)m_Stream.Length);
                        }
                    }
                    else
                    {
                        var buffer = new Byte[value.Length << 3];
                        Buffer.BlockCopy(value, 0, buffer, 0, buffer.Length);
                        WriteMessage(number, buffer);
                    }
                }
                else
                {
                    foreach (var num in value)
                    {
                        WriteMessage(number, num, fixedlength);
                    }
                }
            }
            else
            {
                WriteEmptyString(number);
            }
        }

        /// <summary>
        /// Packed floats are a raw four-byte copy of each element; unpacked floats become one
        /// Fixed32 field each.
        /// </summary>
        public void WriteMessage(int number, float[] value, bool ispacked = false)
        {
            if (ispacked)
            {
                var buffer = new Byte[value.Length << 2];
                Buffer.BlockCopy(value, 0, buffer, 0, buffer.Length);
                WriteMessage(number, buffer);
            }
            else
            {
                foreach (var num in value)
                {
                    WriteMessage(number, num);
                }
            }
        }

        public void WriteMessage(int number, double[] value, bool ispacked = false)
        {
            if (ispacked)
            {
                var buffer = new Byte[value.Length << 3];
                Buffer.BlockCopy(value, 0, buffer, 0, buffer.Length);
                WriteMessage(number, buffer);
            }
            else
            {
                foreach (var num in value)
                {
                    WriteMessage(number, num);
                }
            }
        }

        /// <summary>
        /// Each inner array becomes its own length-delimited field, and a null inner array writes
        /// an empty one.
        /// </summary>
        public void WriteMessage(int number, byte[][] value)
        {
            foreach (var buffer in value)
            {
                WriteMessage(number, buffer);
            }
        }

        /// <summary>
        /// Writes the content of a string[] to the ProtoWriter buffer.
        /// </summary>
        /// <param name="number">The number to serialize with.</param>
        /// <param name="value">The string values to serialize.</param>
        public void WriteMessage(int number, string[] value)
        {
            foreach (var str in value)
            {
                WriteMessage(number, Encoding.UTF8.GetBytes(str));
            }
        }

        /// <summary>
        /// Packed bools copy one byte per element, 1 for true and 0 for false.
        /// </summary>
        public void WriteMessage(int number, bool[] value, bool ispacked = false)
        {
            if (ispacked)
            {
                var buffer = new Byte[value.Length];
                Buffer.BlockCopy(value, 0, buffer, 0, buffer.Length);
                WriteMessage(number, buffer);
            }
            else
            {
                foreach (var num in value)
                {
                    WriteMessage(number, num);
                }
            }
        }

        /// <summary>
        /// Each element is serialized and written as its own field; a null array writes one empty
        /// field.
        /// </summary>
        public void WriteMessage(int number, IProtoSerializable[] value)
        {
            if (value != null)
            {
                foreach (var ser in value)
                {
                    WriteMessage(number, ser.Serialize());
                }
            }
            else
            {
                WriteEmptyString(number);
            }
        }
        #endregion

        #region Write ProtoFieldResult

        /// <summary>
        /// Writes all fields from ProtoFieldResult[] to the stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="fields">Fields requested to be written to stream.</param>
        public void WriteAllMessages(Stream stream, ProtoFieldResult[] fields)
        {
            // Writes to the stream argument, not BaseStream. The BinaryWriter is opened with
            // leaveOpen true, so disposing it keeps the stream usable. Tags and variant values go
            // straight to the stream, and the other encodings go through the writer, which writes
            // little-endian.
            using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
            {
                foreach (var field in fields)
                {
                    // write tag
                    WriteTag(stream, field.number, field.wire_type);

                    // write bytes for value
                    switch (field.wire_type)
                    {
                        case WireType.Variant:
                            // Variant accepts the four integer types and enums; any other value
                            // throws a plain Exception after the tag has already been written.
                            if (field.value is long)
                            {
                                WriteVarInt(stream, (ulong)(long)field.value);
                            }
                            else if (field.value is ulong)
                            {
                                WriteVarInt(stream, (ulong)(field.value));
                            }
                            else if (field.value is int)
                            {
                                // An int widens through uint, so -1 becomes 4294967295 and takes
                                // five bytes, unlike WriteMessage(int, int), which sign-extends it
                                // to ten.
                                WriteVarInt(stream, (uint)(int)field.value);
                            }
                            else if (field.value is uint)
                            {
                                WriteVarInt(stream, (uint)(field.value));
                            }
                            else if (field.value is Enum)
                            {
                                WriteVarInt(stream, EnumToUInt64((Enum)field.value));
                            }
                            else
                            {
                                throw new Exception();
                            }
                            break;

                        case WireType.Fixed64:
                            // Fixed64 writes eight bytes for long, ulong and double; a byte[] is
                            // written as is with no length, so its length decides how many bytes
                            // follow the tag.
                            if (field.value is long)
                            {
                                writer.Write((long)field.value);
                            }
                            else if (field.value is ulong)
                            {
                                writer.Write((ulong)field.value);
                            }
                            else if (field.value is double)
                            {
                                writer.Write((double)field.value);
                            }
                            else if (field.value is byte[])
                            {
                                writer.Write(field.value as byte[]);
                            }
                            else
                            {
                                throw new NotSupportedException();
                            }
                            break;

                        case WireType.String:
                            // Strings are UTF-8 encoded, and both strings and byte arrays get a
                            // varint byte-count prefix.
                            if (field.value is string)
                            {
                                var bytes = Encoding.UTF8.GetBytes(field.value as string);
                                writer.Write(VarIntToBytes((ulong)bytes.Length));
                                writer.Write(bytes);
                            }
                            else if (field.value is byte[])
                            {
                                writer.Write(VarIntToBytes((ulong)(field.value as byte[]).Length));
                                writer.Write(field.value as byte[]);
                            }
                            else
                            {
                                throw new NotSupportedException();
                            }
                            break;

                        case WireType.Fixed32:
                            // Fixed32 writes int, uint and float as four bytes; a byte[] again
                            // goes out raw.
                            if (field.value is int)
                            {
                                writer.Write((int)field.value);
                            }
                            else if (field.value is uint)
                            {
                                writer.Write((uint)field.value);
                            }
                            else if (field.value is float)
                            {
                                writer.Write((float)field.value);
                            }
                            else if (field.value is byte[])
                            {
                                writer.Write(field.value as byte[]);
                            }
                            else
                            {
                                throw new NotSupportedException("32 bits fixed value only support int, uint and float");
                            }
                            break;

                        // SignedVariant is 8, and WriteTag keeps only its low three bits, so the
                        // tag says Variant (0) while the value is zigzag-encoded.
                        case WireType.SignedVariant:
                            if (field.value is int)
                                WriteVarInt(stream, (ulong)ToZigZag((int)field.value));
                            else if (field.value is long)
                                WriteVarInt(stream, (ulong)ToZigZag((long)field.value));
                            else
                                throw new NotSupportedException("ZigZag encoding is only supported by signed integer (32/64 bits).");
                            break;

                        // None is rejected here, and the obsolete group types are rejected through
                        // default.
                        case WireType.None:
                        default:
                            throw new NotSupportedException();
                    }
                }
            }
        }
        #endregion

        #region internal write helpers

        /// <summary>
        /// The tag is number &lt;&lt; 3 combined with the wire type, written as a varint, e.g.
        /// field 1 with String (2) gives 0x0A and field 16 with Variant gives 0x80 0x01.
        /// </summary>
        private void WriteTag(Stream stream, int number, int wireType = 0)
        {
            WriteVarInt(stream, (((ulong)number) << 3) | ((uint)wireType & 7));
        }

        /// <summary>
        /// Same tag rule for WireType values; masking with 7 keeps only the three wire-type bits.
        /// </summary>
        private void WriteTag(Stream stream, int number, WireType wireType = WireType.Variant)
        {
            WriteVarInt(stream, (((ulong)number) << 3) | ((uint)wireType & 7));
        }

        /// <summary>
        /// Base-128 varint: seven bits per byte, lowest group first, with the high bit set on every
        /// byte except the last. E.g. 300 (0x12C) writes 0xAC then 0x02. A ulong needs at most ten
        /// bytes, hence the buffer size.
        /// </summary>
        private byte[] VarIntToBytes(ulong value)
        {
            var buffer = new byte[10];
            int index = 0;
            var val = value;

            while (val >= 128)
            {
                buffer[index++] = (byte)(val | 128ul);
                val >>= 7;
            }
            // last number
            buffer[index++] = (byte)val;

            // Trims the result to the bytes used; a full ten-byte encoding returns the scratch
            // buffer itself.
            if (index < 10)
            {
                byte[] result = new byte[index];
                Buffer.BlockCopy(buffer, 0, result, 0, index);
                return result;
            }
            return buffer;
        }

        private static ulong EnumToUInt64(Enum value)
        {
            // Signed underlying values are sign-extended, as for int and long fields.
            if (Enum.GetUnderlyingType(value.GetType()) == typeof(ulong))
                return Convert.ToUInt64(value);
            // E.g. an int-backed value of -1 becomes 0xFFFFFFFFFFFFFFFF, which is ten varint
            // bytes; a ulong-backed enum takes the branch above because Convert.ToInt64 would
            // overflow on values above long.MaxValue.
            return (ulong)Convert.ToInt64(value);
        }

        /// <summary>
        /// Returns the number of bytes written.
        /// </summary>
        private int WriteVarInt(Stream s, ulong value)
        {
            var buffer = VarIntToBytes(value);
            s.Write(buffer, 0, buffer.Length);
            return buffer.Length;
        }

        /// <summary>
        /// value &gt;&gt; 31 is an arithmetic shift, giving 0 for non-negative and -1 for negative
        /// values, so e.g. 3 maps to 6 and -3 maps to 5.
        /// </summary>
        private int ToZigZag(int value)
        {
            return (value << 1) ^ (value >> 31);
        }

        /// <summary>
        /// 64-bit form of the same mapping.
        /// </summary>
        private long ToZigZag(long value)
        {
            return (value << 1) ^ (value >> 63);
        }

        #endregion

        #region IDisposable Support
        /// <summary>
        /// Closes the stream only when leaveOpen was false, then drops the reference, so a second
        /// Dispose does nothing and later writes throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            if (m_BaseStream != null)
            {
                if (!_leaveOpen) m_BaseStream.Close();
                m_BaseStream = null;
            }
        }
        #endregion
    }
}
