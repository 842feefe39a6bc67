/*
 * Defines build metadata records and a binary envelope. BluePrintData and RoomBluePrintData share
 * the IBuildMetaData shape and differ in the width of Unknown and in the room variant's unlock
 * list. Envelop has an 8-byte header with a format code and a payload length, each a 32-bit
 * integer in BitConverter's machine byte order, followed by the payload.
 */
using System;
using System.IO;
using System.Text;
using DRASANEX.Sims4.Network.LotTemplatePB;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using ProtoBuffer.Serialization;

namespace Sims4.Data.Unsupported
{
    public class BluePrintData : IBuildMetaData
    {
        public ulong Unknown { get; set; }
        public LotObjectList Inventory { get; set; }
		
        public byte[] Architecture { get; set; }
		
        /// <summary>
        /// The object setter unboxes, so a boxed value of any type but ulong, even another integer
        /// type, throws InvalidCastException.
        /// </summary>
        object IBuildMetaData.Unknown { get { return Unknown; } set { Unknown = (ulong)value; } }
    }

    public class RoomBluePrintData : IBuildMetaData
    {
        public uint Unknown { get; set; }
        public LotObjectList Inventory { get; set; }
        public ResourceKeyList BuildBuyUnlockObjects { get; set; }
        public byte[] Architecture { get; set; }
        
        object IBuildMetaData.Unknown { get { return Unknown; } set { Unknown = (uint)value; } }
    }

    public interface IBuildMetaData
    {
        object Unknown { get; set; }
        LotObjectList Inventory { get; set; }
        byte[] Architecture { get; set; }
    }

    public class Envelop
    {
        /// <summary>
        /// Stays Normal (0) unless Load reads another code, so a new instance saves as Normal.
        /// </summary>
        EnvelopFormat format;
        int data_size;
        byte[] data;
        public EnvelopFormat Format { get { return format; } }
        public int DataLength { get { return data_size; } }

        public void Load(Stream stream)
        {
            var header = new byte[8];
            // Each Read must return the full count in one call; a shorter read counts as invalid
            // data.
            if (stream.Read(header, 0, 8) != 8)
            {
                throw new InvalidDataException();
            }
            format = (EnvelopFormat)BitConverter.ToInt32(header, 0);
            data_size = BitConverter.ToInt32(header, 4);
            if (format < EnvelopFormat.Normal || format > EnvelopFormat.Compress)
            {
                throw new InvalidDataException();
            }
            if (data_size < 0)
            {
                throw new InvalidDataException();
            }
            header = new byte[data_size];
            if (stream.Read(header, 0, data_size) != data_size)
            {
                throw new InvalidDataException();
            }
            data = header;
        }
        /// <summary>
        /// Returns an empty array when no data is set, so Save still writes a zero-length payload.
        /// </summary>
        public byte[] GetData() { return data ?? new byte[0]; }
        public Stream GetStream() { return new MemoryStream(data); }
        
        public void SetData(byte[] data)
        {
            this.data = data;
            // Keeps data_size in step with the array, which Save relies on for both the length and
            // the payload.
            if (data == null) { data_size = 0; return; }
            data_size = data.Length;
        }
        public void Save(Stream stream)
        {
            // Compressed envelopes can be loaded but not written back.
            if (format == EnvelopFormat.Compress) { throw new NotSupportedException(); }
            stream.Write(BitConverter.GetBytes((int)format), 0, 4);
            stream.Write(BitConverter.GetBytes(data_size), 0, 4);
            stream.Write(GetData(), 0, data_size);
        }
    }
    public enum EnvelopFormat
    {
        Normal   = 0,
        Compress = 1,
    }
}
