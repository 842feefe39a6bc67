/*
 * Writes a package to a seekable stream in three steps. BeginWrite writes a header with empty
 * index fields. Each entry write appends one resource's bytes and records where they went.
 * EndWrite appends the index, then seeks back to fill the header with the entry count, index size
 * and index position. The offset field links the steps: it starts at the header length and grows
 * by each stored size, so it gives each entry's DataOffset and finally the index position. Data
 * can be compressed with zlib or RefPack, or copied raw with sizes the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Gibbed.RefPack;
using SharpCompress.Compressors;
using SharpCompress.Compressors.Deflate;

namespace Sims4.GameData.IO
{
    public class PackageWriter : IDisposable
    {
        /// <summary>
        /// Index record for one written resource. Type, group, instance and compression type are
        /// fixed when it is built; offset and sizes are filled in as the data is written.
        /// </summary>
        public struct Entry
        {
            public readonly uint Type;
            public readonly uint Group;
            public readonly ulong Instance;

            public readonly Package.CompressionType CompressionType;

            public uint DataOffset;
            public uint DataSize;
            public uint DataSizeDecompressed;
            public bool IsRawData;

            public Entry(uint type, uint group, ulong instance,
                Package.CompressionType compressionType = Package.CompressionType.Uncompressed)
            {
                Type = type;
                Group = group;
                Instance = instance;
                CompressionType = compressionType;

                DataOffset = 0;
                DataSize = 0;
                DataSizeDecompressed = 0;
                IsRawData = false;
            }

            /// <summary>
            /// With isRawData false the given sizes are ignored and left zero, because WriteData
            /// measures them. With true they are kept, as the decompressed size of raw bytes cannot
            /// be measured here.
            /// </summary>
            public Entry(uint type, uint group, ulong instance, bool isRawData, uint size = 0,
                uint sizeDecompressed = 0,
                Package.CompressionType compressionType = Package.CompressionType.Uncompressed)
            {
                Type = type;
                Group = group;
                Instance = instance;
                CompressionType = compressionType;

                DataOffset = 0;

                if (isRawData)
                {
                    DataSize = size;
                    DataSizeDecompressed = sizeDecompressed;
                    IsRawData = true;
                }
                else
                {
                    DataSize = 0;
                    DataSizeDecompressed = 0;
                    IsRawData = false;
                }
            }
        }

        private Stream stream;
        /// <summary>
        /// Records of the entries written since BeginWrite, in write order; WriteIndex emits them
        /// in this same order.
        /// </summary>
        private List<Entry> entries;
        private CompressionLib mCompressionLib;
        /// <summary>
        /// True between BeginWrite and EndWrite; every write method throws NotSupportedException
        /// when it is false.
        /// </summary>
        bool beginWrite;
        /// <summary>
        /// Byte position, relative to the package start, where the next entry's data begins; after
        /// the last entry it is where the index starts.
        /// </summary>
        uint offset;

        /// <summary>
        /// The stream must be writable and seekable, since EndWrite seeks back into the header.
        /// Capacity only sets the initial size of the entry list.
        /// </summary>
        public PackageWriter(Stream stream, int capacity, CompressionLib compressionLib = CompressionLib.Default)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (!stream.CanWrite)
                throw new NotSupportedException();
            if (!stream.CanSeek)
                throw new NotSupportedException();

            this.stream = stream;
            Capacity = capacity;
            mCompressionLib = compressionLib;
        }

        #region Interface: Package

        public int Capacity { get; private set; }

        public CompressionLib CompressionLib
        {
            get { return mCompressionLib; }
        }

        /// <summary>
        /// Writes the header at the stream's current position. EndWrite finds that header again by
        /// seeking back over everything written since, so nothing else may move the stream in
        /// between. A second BeginWrite before EndWrite throws.
        /// </summary>
        public void BeginWrite()
        {
            if (beginWrite) throw new NotSupportedException();

            beginWrite = true;
            offset = 0;

            // leaveOpen is true so disposing the BinaryWriter does not close the stream.
            using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
                WriteHeader(writer);

            // Each BeginWrite/EndWrite cycle starts a new package, so it starts with no entries.
            entries = new List<Entry>(Capacity);
        }

        [Obsolete("Is Broken")]
        public void WriteEntry(Package.IndexEntry indexEntry, Stream data,
            Package.CompressionType? newCompressionType = null)
        {
            if (!beginWrite) throw new NotSupportedException();

            var entry = new Entry(indexEntry.mType, indexEntry.mGroup, indexEntry.FullInstance,
                indexEntry.mnCompressionType)
            {
                DataSize = indexEntry.mnSize,
                DataSizeDecompressed = indexEntry.mnSizeDecompressed,
                IsRawData = true
            };

            WriteEntryRaw(entry, data);
        }

        /// <summary>
        /// With raw true the stored bytes are copied unchanged, using the index entry's sizes.
        /// Otherwise data is taken as uncompressed bytes and written with newCompressionType, or
        /// with the entry's own compression type when that is null.
        /// </summary>
        public void WriteEntryEx(Package.IndexEntry indexEntry, Stream data, bool raw = false,
            Package.CompressionType? newCompressionType = null)
        {
            if (!beginWrite) throw new NotSupportedException();

            if (raw)
            {
                WriteEntryRaw(indexEntry, data);
                return;
            }

            var entry = new Entry(indexEntry.mType, indexEntry.mGroup, indexEntry.FullInstance,
                newCompressionType ?? indexEntry.mnCompressionType)
            {
                DataSize = 0,
                DataSizeDecompressed = 0
            };

            // newCompressionType has already been applied to the entry above, so it is not passed
            // on.
            WriteEntry(entry, data);
        }

        public void WriteEntryEx(Package.IndexEntry indexEntry, byte[] data, bool raw = false,
            Package.CompressionType? newCompressionType = null)
        {
            if (!beginWrite) throw new NotSupportedException();

            // Wraps the array in a MemoryStream so both the raw and the compressing paths read
            // from a stream.
            using (var stream = new MemoryStream(data))
                WriteEntryEx(indexEntry, stream, raw, newCompressionType);
        }

        public void WriteEntryEx(Entry entry, byte[] data, Package.CompressionType? newCompressionType = null)
        {
            if (!beginWrite) throw new NotSupportedException();

            using (var stream = new MemoryStream(data))
                WriteEntry(entry, stream, newCompressionType);
        }

        /// <summary>
        /// Passing newCompressionType rebuilds the entry from its key and the new type alone,
        /// dropping any sizes, which WriteData recomputes anyway. For a deleted record the data is
        /// discarded, so only an index record with zero sizes is written. The entry is added to the
        /// list only after its data is written, so a failure while writing leaves no index record.
        /// </summary>
        public void WriteEntry(Entry entry, Stream data, Package.CompressionType? newCompressionType = null)
        {
            if (!beginWrite) throw new NotSupportedException();

            if (newCompressionType != null)
                entry = new Entry(entry.Type, entry.Group, entry.Instance, newCompressionType.Value);

            if (data != null && entry.CompressionType == Package.CompressionType.DeletedRecord)
            {
                data = null;
            }

            WriteData(stream, ref entry, data);
            entries.Add(entry);
        }

        /// <summary>
        /// Copies bytes that are already stored, taking type, group, instance, compression and both
        /// sizes from the index entry.
        /// </summary>
        public void WriteEntryRaw(Package.IndexEntry indexEntry, Stream rawdata)
        {
            if (!beginWrite) throw new NotSupportedException();

            var entry = new Entry(indexEntry.mType, indexEntry.mGroup, indexEntry.FullInstance,
                indexEntry.mnCompressionType)
            {
                DataSize = indexEntry.mnSize,
                DataSizeDecompressed = indexEntry.mnSizeDecompressed,
                IsRawData = true
            };

            WriteEntryRaw(entry, rawdata);
        }

        /// <summary>
        /// Entries that are not deleted must carry nonzero sizes, or InvalidDataException is
        /// thrown. DataSize is then replaced by the number of bytes actually copied, while
        /// DataSizeDecompressed stays as given.
        /// </summary>
        public void WriteEntryRaw(Entry entry, Stream rawdata)
        {
            if (!beginWrite) throw new NotSupportedException();

            if (rawdata != null && entry.CompressionType == Package.CompressionType.DeletedRecord)
            {
                rawdata = null;
            }

            if (entry.CompressionType != Package.CompressionType.DeletedRecord)
            {
                if (entry.DataSize == 0)
                    throw new InvalidDataException();

                if (entry.DataSizeDecompressed == 0)
                    throw new InvalidDataException();
            }

            WriteDataRaw(stream, ref entry, rawdata);
            entries.Add(entry);
        }

        /// <summary>
        /// Appends the index after the last entry's data, then patches the header and returns to
        /// the end. Seeking back by the index size and then by offset, which counts the header plus
        /// all data, lands on the package start.
        /// </summary>
        public void EndWrite()
        {
            if (!beginWrite)
                throw new NotSupportedException();

            using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
            {
                var indexSize = WriteIndex(writer);
                stream.Flush();

                var endPos = stream.Position;

                stream.Seek(-indexSize, SeekOrigin.Current);
                stream.Seek(-offset, SeekOrigin.Current);

                // Each Write advances four bytes, so these seeks place the entry count at byte 36,
                // the index size at byte 44 and the index position, offset, at byte 64 of the
                // header.
                stream.Seek(36, SeekOrigin.Current);
                writer.Write(entries.Count);
                stream.Seek(4, SeekOrigin.Current);
                writer.Write(indexSize);
                stream.Seek(16, SeekOrigin.Current);
                writer.Write(offset);

                // Restores the end position so that later writes to the stream follow the index.
                stream.Position = endPos;

                stream.Flush();
            }

            // A new BeginWrite may now start another package on the same stream.
            beginWrite = false;
        }

        #endregion

        private void CompressDataInternal(Stream input, Stream output)
        {
            // Writes the two-byte zlib header 0x78 0xDA, then raw deflate data from the framework
            // DeflateStream. leaveOpen keeps output usable, and disposing the deflater flushes its
            // last block before WriteData measures the size.
            output.Write(new byte[] {0x78, 0xDA}, 0, 2);
            using (var deflate = new System.IO.Compression.DeflateStream(output,
                System.IO.Compression.CompressionLevel.Optimal, true))
                input.CopyTo(deflate);
        }

        private void CompressDataEnhanced(Stream input, Stream output)
        {
            // Produces zlib-framed data with SharpCompress at its best compression.
            // NonDisposingStream stops the ZlibStream's disposal from closing output.
            using (var deflate =
                new ZlibStream(SharpCompress.IO.NonDisposingStream.Create(output), CompressionMode.Compress,
                    SharpCompress.Compressors.Deflate.CompressionLevel.BestCompression, Encoding.UTF8))
            {
                input.CopyTo(deflate);
                deflate.Flush();
            }
        }

        private void CompressDataInternalLZ77(Stream input, Stream output)
        {
            byte[] newdata;
            // Compresses the whole input at the Max level, reading input.Length. When the helper
            // reports failure nothing is written and InvalidDataException is thrown, so the entry
            // is not recorded.
            if (StreamHelpers.RefPackCompress(input, (int) input.Length, out newdata,
                Gibbed.RefPack.CompressionLevel.Max))
            {
                output.Write(newdata, 0, newdata.Length);
                return;
            }

            throw new InvalidDataException();
        }

        private Package.PPHeader CreateDefaultHeader()
        {
            // Header template: the index count, size and position fields start at zero and are
            // patched by EndWrite, and the other values are written as given.
            return new Package.PPHeader
            {
                mnFileIdentifier = 0x46504244,
                mnFileVersion = new Package.PPVersion(2, 1),
                mnUserVersion = new Package.PPVersion(0, 0),
                unused1 = 0,
                mnCreationTime = 0,
                mnUpdatedTime = 0,
                unused2 = 0,
                mnIndexRecordEntryCount = 0,
                mnIndexRecordPositionLow = 0,
                mnIndexRecordSize = 0,
                unused3 = new uint[3],
                unused4 = 3,
                mnIndexRecordPosition = 0,
                unused5 = new uint[] {0, 0, 0xFFFF, 0, 0, 0}
            };
        }

        private void WriteHeader(BinaryWriter writer)
        {
            var header = CreateDefaultHeader();
            // prepare for writing
            header.mnIndexRecordEntryCount = 0;

            // Fields are written in declaration order by BinaryWriter, which is little-endian.
            writer.Write(header.mnFileIdentifier);
            writer.Write(header.mnFileVersion.major);
            writer.Write(header.mnFileVersion.minor);
            writer.Write(header.mnUserVersion.major);
            writer.Write(header.mnUserVersion.minor);
            writer.Write(header.unused1);
            writer.Write(header.mnCreationTime);
            writer.Write(header.mnUpdatedTime);
            writer.Write(header.unused2);
            writer.Write(header.mnIndexRecordEntryCount);
            writer.Write(header.mnIndexRecordPositionLow);
            writer.Write(header.mnIndexRecordSize);
            writer.Write(header.unused3[0]);
            writer.Write(header.unused3[1]);
            writer.Write(header.unused3[2]);
            writer.Write(header.unused4);
            writer.Write(header.mnIndexRecordPosition);
            writer.Write(header.unused5[0]);
            writer.Write(header.unused5[1]);
            writer.Write(header.unused5[2]);
            writer.Write(header.unused5[3]);
            writer.Write(header.unused5[4]);
            writer.Write(header.unused5[5]);

            // offset counts the header as 96 bytes, so the first entry's DataOffset is 96.
            offset = 96;
        }

        private void WriteData(Stream file, ref Entry entry, Stream data)
        {
            // For ZLIB and InternalCompression, DataSize is the compressed byte count measured
            // from the stream position, and DataSizeDecompressed is data.Length, so data must
            // report its Length. Any other type is copied as is, and both sizes equal the bytes
            // copied. A null data stream gives zero sizes whatever the compression type.
            entry.DataOffset = offset;

            if (data == null)
            {
                // deleted record
                entry.DataSize = 0;
                entry.DataSizeDecompressed = 0;
            }
            else
            {
                var startPos = file.Position;

                if (entry.CompressionType == Package.CompressionType.ZLIB)
                {
                    using (var compressedData = new MemoryStream())
                    {
                        // Any library value other than Enhanced uses the framework deflater.
                        switch (mCompressionLib)
                        {
                            case CompressionLib.Internal:
                                CompressDataInternal(data, file);
                                break;
                            case CompressionLib.Enhanced:
                                CompressDataEnhanced(data, file);
                                break;
                            default:
                                CompressDataInternal(data, file);
                                break;
                        }

                        file.Flush();
                    }

                    // The size is how far the file position moved: 1000 input bytes that compress
                    // to 300 give DataSize 300 and DataSizeDecompressed 1000.
                    entry.DataSize = (uint) (file.Position - startPos);
                    entry.DataSizeDecompressed = (uint) data.Length;
                }
                else if (entry.CompressionType == Package.CompressionType.InternalCompression)
                {
                    using (var compressedData = new MemoryStream())
                    {
                        CompressDataInternalLZ77(data, file);

                        file.Flush();
                    }

                    entry.DataSize = (uint) (file.Position - startPos);
                    entry.DataSizeDecompressed = (uint) data.Length;
                }
                else
                {
                    data.CopyTo(file);

                    entry.DataSize = (uint) (file.Position - startPos);
                    entry.DataSizeDecompressed = entry.DataSize;
                }
            }

            // A deleted record adds zero, so the next entry gets the same offset.
            offset += entry.DataSize;
        }

        private void WriteDataRaw(Stream file, ref Entry entry, Stream rawData)
        {
            // Like WriteData, but copies the bytes without compressing them and leaves
            // DataSizeDecompressed as the caller set it.
            entry.DataOffset = offset;

            if (rawData == null)
            {
                // deleted record
                entry.DataSize = 0;
                entry.DataSizeDecompressed = 0;
            }
            else
            {
                long startPos = file.Position;

                rawData.CopyTo(file);

                entry.DataSize = (uint) (file.Position - startPos);
            }

            offset += entry.DataSize;
        }

        /// <summary>
        /// Writes the flags, the fields shared by all entries, then one record per entry, and
        /// returns the index size in bytes. With no entries nothing is shared and only the flags
        /// are written.
        /// </summary>
        private uint WriteIndex(BinaryWriter writer)
        {
            // Starts by assuming that type, group and the instance's high half are shared by all
            // entries. Each assumption is cleared at the first entry that differs.
            Package.Flags flags = entries.Count == 0 ? 0 : Package.Flags.constantType | Package.Flags.constantGroup |
                                  Package.Flags.constantInstanceEx;

            var first = entries.Count == 0 ? default(Entry) : entries[0];
            var firstType = first.Type;
            var firstGroup = first.Group;
            // Only the high 32 bits of the instance can be shared; the low half is always written
            // per entry.
            var firstInstanceEx = first.Instance & 0xFFFFFFFF00000000;

            for (int i = 1; i < entries.Count; i++)
            {
                if ((flags & Package.Flags.constantType) == Package.Flags.constantType &&
                    entries[i].Type != firstType)
                    flags &= (Package.Flags) ~1u;

                if ((flags & Package.Flags.constantGroup) == Package.Flags.constantGroup &&
                    entries[i].Group != firstGroup)
                    flags &= (Package.Flags) ~2u;

                if ((flags & Package.Flags.constantInstanceEx) == Package.Flags.constantInstanceEx &&
                    ((entries[i].Instance & 0xFFFFFFFF00000000) != firstInstanceEx))
                    flags &= (Package.Flags) ~4u;

                // Once nothing is shared, later entries cannot change the result.
                if ((uint) flags == 0)
                    break;
            }

            writer.Write((uint) flags);

            // A full record is 32 bytes: type, group, instance high, instance low, offset, size,
            // decompressed size and two 16-bit values. Each shared field moves out of the records
            // and saves 4 bytes per entry.
            uint entrySize = 4 * 8;

            if ((uint) flags != 0)
            {
                if ((flags & Package.Flags.constantType) == Package.Flags.constantType)
                {
                    entrySize -= 4;
                    writer.Write(firstType);
                }

                if ((flags & Package.Flags.constantGroup) == Package.Flags.constantGroup)
                {
                    entrySize -= 4;
                    writer.Write(firstGroup);
                }

                if ((flags & Package.Flags.constantInstanceEx) == Package.Flags.constantInstanceEx)
                {
                    entrySize -= 4;
                    // The decimal constant is the same high-half mask, so this writes the top 32
                    // bits of the first instance.
                    writer.Write(((uint) ((firstInstanceEx & 18446744069414584320) >> 32)));
                }
            }

            // 36 minus entrySize is the flags word plus the shared fields. With all three shared,
            // entrySize is 20 and this is 4 + 12 = 16, and with 10 entries the index is 16 + 200 =
            // 216 bytes. With no entries it is 4, the flags alone.
            uint indexSize = 4 * 9 - entrySize; // flags and constant fields + entrySize * entries.Count
            indexSize += entrySize * (uint) entries.Count;

            foreach (var entry in entries)
            {
                if ((flags & Package.Flags.constantType) == 0)
                    writer.Write(entry.Type);

                if ((flags & Package.Flags.constantGroup) == 0)
                    writer.Write(entry.Group);

                if ((flags & Package.Flags.constantInstanceEx) == 0)
                    writer.Write((uint) ((entry.Instance & 0xFFFFFFFF00000000) >> 32));

                writer.Write((uint) (entry.Instance & 0xFFFFFFFF));
                writer.Write((uint) (entry.DataOffset & 0xFFFFFFFF));
                // The size is written with its top bit always set, keeping only the low 31 bits of
                // DataSize.
                writer.Write((uint) ((entry.DataSize & 0x7FFFFFFF)) | 0x80000000);
                writer.Write((uint) entry.DataSizeDecompressed);
                writer.Write((ushort) entry.CompressionType);
                // The compression type and a constant 1 fill the last four bytes of each record.
                writer.Write((ushort) 1);
            }

            return indexSize;
        }

        public void Dispose()
        {
            // Only drops the reference. The stream is not closed, and the caller keeps ownership
            // of it.
            stream = null;
        }
    }
}
