/*
 * Reads DBPF package files. Open parses the 96-byte header and the resource index into IndexEntry
 * records; the lookup methods then match entries by type, group and instance; the read methods
 * return each resource's bytes, inflating zlib or RefPack data according to the entry's
 * compression type. A Package either keeps the stream it was opened from or, when opened by file
 * name without keeping it, reopens the file read-only for every read. OpenResource,
 * ExtractResource and ExtractResourceAsBytes share one lock, so their seek-then-read steps on a
 * kept stream do not interleave. The static Extract methods work on any stream or file without a
 * Package instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;

using Gibbed.RefPack;

using Microsoft.Win32;

using Sims4.GameData.Exceptions;
using Sims4.GameData.IO;

namespace Sims4.GameData
{
	public class Package : IDisposable
	{
		/// <summary>
		/// Open compares the first four header bytes with this value and accepts only this
		/// identifier.
		/// </summary>
		internal const uint DBPF = 0x46504244;
		/// <summary>
		/// Open recognises this identifier but rejects it with a NotSupportedException inside an
		/// InvalidPackageException.
		/// </summary>
		internal const uint DBPP = 0x50504244;
		/// <summary>
		/// Messages for the two-byte zlib header checks made before a DeflateStream inflates the
		/// rest of a ZLIB resource.
		/// </summary>
		internal const string invalidZLIBSignature = "Invalid ZLIB signature";
		internal const string invalidZLIBCompression = "Unknown ZLIB Compression Type";

		/// <summary>
		/// Package Index Entry
		/// </summary>
		public struct IndexEntry
		{
			/// <summary>
			/// All fields are zero, so IsEmpty is true for this value.
			/// </summary>
			public static readonly IndexEntry Empty;

			/// <summary>
			/// The field order and sizes make the struct 32 bytes: seven uints, then two ushorts.
			/// ReadEntries casts raw index bytes straight to this layout, so fields must not be
			/// reordered, added or resized.
			/// </summary>
			public readonly uint mType;
			public readonly uint mGroup;
			public readonly uint mInstanceEx;
			public readonly uint mInstance;
			public readonly uint mnPosition;
			/// <summary>
			/// The top bit flags an extended compression type, and the low 31 bits hold the stored
			/// size. For example, 0x80001234 gives mnSize 0x1234 with mbExtendedCompressionType
			/// true.
			/// </summary>
			public readonly uint mnSizeAndExtendedCompressionType;
			public readonly uint mnSizeDecompressed;
			public readonly CompressionType mnCompressionType;
			public readonly ushort mnCommitted;

			/// <summary>
			/// For example, mInstanceEx 0x1 and mInstance 0x2 give 0x0000000100000002.
			/// </summary>
			public ulong FullInstance { get { return ((ulong) mInstanceEx << 32) | mInstance; } }
			public uint mnSize { get { return mnSizeAndExtendedCompressionType & 0x7fffffff; } }
			public bool mbExtendedCompressionType { get { return mnSizeAndExtendedCompressionType >> 31 == 1; } }
			public bool IsEmpty { get { return mType == 0 && mGroup == 0 && mInstanceEx == 0 && mInstance == 0 && mnPosition == 0 && mnSizeAndExtendedCompressionType == 0 && mnSizeDecompressed == 0 && mnCompressionType == CompressionType.Uncompressed && mnCommitted == 0; } }

			/// <summary>
			/// Compares only the resource key. Position, sizes, compression and committed state are
			/// ignored, just as in Equals(object) and GetHashCode.
			/// </summary>
			public bool Equals(uint type, uint group, ulong instance)
			{
				return mType == type && mGroup == group && ((((ulong) mInstanceEx << 32) | mInstance) == instance);
			}

			/// <summary>
			/// Two entries at different positions with the same type, group and instance are equal,
			/// so duplicate keys in an index compare equal.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj is IndexEntry)
				{
					IndexEntry other = (IndexEntry) obj;
					return mType == other.mType && mGroup == other.mGroup && ((((ulong) mInstanceEx << 32) | mInstance) == ((((ulong) other.mInstanceEx) << 32) | other.mInstance));
				}
				return false;
			}

			/// <summary>
			/// XORs the four key words, which is consistent with Equals because both use only the
			/// key.
			/// </summary>
			public override int GetHashCode()
			{
				return (int) (mType ^ mGroup ^ mInstanceEx ^ mInstance);
			}

			public override string ToString()
			{
				// An entry is shown as deleted only when both the extended bit is set and the type
				// is DeletedRecord. Other methods skip DeletedRecord entries by type alone.
				if (mbExtendedCompressionType && mnCompressionType == CompressionType.DeletedRecord)
				{
					return String.Format("0x{0:x8}:0x{1:x8}:0x{2:x8}{3:x8} DELETED",
						mType, mGroup, mInstanceEx, mInstance);
				}
				else
				{
					return String.Format("0x{0:x8}:0x{1:x8}:0x{2:x8}{3:x8} pos:{4},len:{5}",
						mType, mGroup, mInstanceEx, mInstance, mnPosition, mnSize);
				}
			}

			/// <summary>
			/// Boxes b and calls Equals(object), so == also compares only the key.
			/// </summary>
			public static bool operator ==(IndexEntry a, IndexEntry b)
			{
				return a.Equals((object) b);
			}

			public static bool operator !=(IndexEntry a, IndexEntry b)
			{
				return !a.Equals((object) b);
			}
		}

		/// <summary>
		/// Values of the ushort compression field in each index entry. Only Uncompressed, ZLIB and
		/// InternalCompression are decoded; any other non-deleted type is returned as raw bytes,
		/// with a console warning from some readers.
		/// </summary>
		public enum CompressionType : ushort
		{
			/// <summary>
			/// No compression used
			/// </summary>
			Uncompressed = 0x0000,
			/// <summary>
			/// Streamable RefPack compression
			/// </summary>
			StreamableCompression = 0xFFFE,
			/// <summary>
			/// Internal RefPack compression
			/// </summary>
			InternalCompression = 0xFFFF,
			/// <summary>
			/// Deleted record, do not use
			/// </summary>
			DeletedRecord = 0xFFE0,
			/// <summary>
			/// The 'normal' DBPF/DBPP compress type
			/// </summary>
			ZLIB = 0x5A42,
			/// <summary>
			/// An alias with the same value, so either spelling matches in comparisons.
			/// </summary>
			Zlib = ZLIB,
		}

		/// <summary>
		/// Bits of the word that starts the index. Each set bit means that field is written once,
		/// before the entries, and is shared by every entry, so every entry is four bytes shorter.
		/// </summary>
		[Flags]
		internal enum Flags : uint
		{
			none = 0,
			constantType = 0x01,
			constantGroup = 0x02,
			constantInstanceEx = 0x04,
			reserved = 0x08
		}

		/// <summary>
		/// Pack = 1 keeps the struct at 8 bytes, so Open can read two versions by casting pointers
		/// at header offsets 4 and 12.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct PPVersion
		{
			public uint major;
			public uint minor;

			public PPVersion(uint major, uint minor)
			{
				this.major = major;
				this.minor = minor;
			}

			public override string ToString()
			{
				return major.ToString() + "." + minor.ToString();
			}
		}

		/// <summary>
		/// Open fills this field by field from a 96-byte buffer rather than by casting, because the
		/// array fields hold references, not inline data.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct PPHeader
		{
			public uint mnFileIdentifier;                   // == "DBPF" (Database Packed File)
			public PPVersion mnFileVersion;                     // $v.major $v.minor
			public PPVersion mnUserVersion;                     // $u.major $u.minor
			public uint unused1;                            // == 0u
			public uint mnCreationTime;
			public uint mnUpdatedTime;
			public uint unused2;                            // == 0u
			public uint mnIndexRecordEntryCount;            // count
			/// <summary>
			/// A 32-bit index offset that Open uses only when mnIndexRecordPosition is zero.
			/// </summary>
			public uint mnIndexRecordPositionLow;
			/// <summary>
			/// Byte length of the whole index, including the flags word and shared fields.
			/// ReadEntries checks it against the entry count.
			/// </summary>
			public uint mnIndexRecordSize;                  // length
			public uint[] unused3;                         // [0],[1],[2] == 0u
			public uint unused4;                     // == 0u
			/// <summary>
			/// A 64-bit index offset read from header byte 64; it takes precedence when non-zero.
			/// </summary>
			public ulong mnIndexRecordPosition;            // position
			public uint[] unused5;
		}

		private struct PPIndex
		{
			public IndexEntry[] entries;

			public override string ToString()
			{
				if (entries != null)
					return entries.Length.ToString() + " entries";
				else
					return "0 entries";
			}
		}

		/// <summary>
		/// Holds a byte buffer sized at construction; ToString reports that size.
		/// </summary>
		private struct RawRecord
		{
			private uint mIndex;
			private uint mSize;
			public byte[] data;

			public RawRecord(uint index, uint size) {
				mIndex = index;
				mSize = size;
				data = new byte[size];
			}

			public override string ToString()
			{
				return mSize.ToString() + " bytes";
			}
		}

		/// <summary>
		/// When true, Dispose leaves the stream open.
		/// </summary>
		bool leaveOpen;
		/// <summary>
		/// Null when the package reads by reopening filename for each resource.
		/// </summary>
		Stream stream;
		/// <summary>
		/// Set only by Open(string), so a package opened from a stream that it does not keep cannot
		/// read resources.
		/// </summary>
		string filename;
		PPHeader header;
		PPIndex index;
		/// <summary>
		/// Taken by the OpenResource, ExtractResource and ExtractResourceAsBytes entry overloads
		/// around their seek and read on the shared stream.
		/// </summary>
		object _syncObject = new object();
		/// <summary>
		/// The parsed index in file order, including deleted records. After Dispose it returns
		/// null.
		/// </summary>
		public IndexEntry[] Entries {
			get {
				return index.entries;
			}
		}

		/// <summary>
		/// With leaveOpen false, the inner Open disposes the file after reading the index and keeps
		/// no stream, so later reads reopen the file by the stored name. With leaveOpen true, the
		/// package keeps the FileStream and reads from it.
		/// </summary>
		public static Package Open(string filename, bool leaveOpen = false)
		{
			Package package;
			var fs = OpenFileStream(filename);
			try {
				package = Open(fs, leaveOpen, leaveOpen);
				package.filename = filename;
			}
			finally {
				// Disposes the stream again if the inner Open already disposed it, and also closes
				// the file if Open threw.
				if (!leaveOpen)
					fs?.Dispose();
			}
			return package;
		}

		/// <summary>
		/// The package keeps the stream and owns it, so Dispose closes it.
		/// </summary>
		public static Package Open(Stream stream)
		{
			return Open(stream, true, false);
		}

		/// <summary>
		/// keepStream decides whether package.stream holds the stream for later reads. leaveOpen
		/// stops both this method and Dispose from closing it. With both false, the stream is
		/// disposed before returning.
		/// </summary>
		public unsafe static Package Open(Stream stream, bool keepStream, bool leaveOpen)
		{
			uint type;
			byte[] indexData = new byte[96 /*sizeof(PPHeader)*/]; // 96

			var count = stream.Read(indexData, 0, 96);
			// Four bytes are enough to tell a wrong file type from a truncated header, so the
			// identifier is checked before the full 96-byte length.
			if (count < 4)
				ThrowInvalidPackageError(stream);

			type = BitConverter.ToUInt32(indexData, 0);
			if (type != DBPF) {
				if (type == DBPP)
					ThrowInvalidPackageError(stream, 2, "Not Supported package file!");
				else
					ThrowInvalidPackageError(stream, 1, "Not a package file!");
			}

			if (count < 96/*sizeof(PPHeader)*/)
				ThrowInvalidPackageError(stream, 1, "Header size is too short");

			Package package = new Package();
			// h points at header byte 4, so p[i] reads the uint at byte 4 + 4*i. For example, p[8]
			// is the entry count at byte 36, and h + 60 is the 64-bit index position at byte 64.
			// The last word, p[22], ends at byte 96.
			fixed (byte* h = &indexData[4])
			{
				var p = (uint*)h;
				package.header.mnFileIdentifier = type;
				package.header.mnFileVersion = *(PPVersion*)h;
				package.header.mnUserVersion = *(PPVersion*)(h + 8);
				package.header.unused1 = p[4];
				package.header.mnCreationTime = p[5];
				package.header.mnUpdatedTime = p[6];
				package.header.unused2 = p[7];
				package.header.mnIndexRecordEntryCount = p[8];
				package.header.mnIndexRecordPositionLow = p[9];
				package.header.mnIndexRecordSize = p[10];
				package.header.unused3 = new uint[3] { p[11], p[12], p[13] };
				package.header.unused4 = p[14];
				package.header.mnIndexRecordPosition = *(ulong*)(h + 60);
				package.header.unused5 = new uint[6] { p[17], p[18], p[19], p[20], p[21], p[22] };
			}

			// Both parts are tested separately: 2.1 passes, while 2.0 and 3.0 both throw.
			if (package.header.mnFileVersion.major < 2 || package.header.mnFileVersion.minor < 1)
				throw new GameData.Exceptions.InvalidPackageFormatException(
					(int)package.header.mnFileVersion.major, (int)package.header.mnFileVersion.minor);

			// With no entries the index is not read at all, which also keeps ReadEntries from
			// pinning an empty buffer.
			if (package.header.mnIndexRecordEntryCount == 0)
			{
				package.index.entries = new IndexEntry[0];
			}
			else
			{
				// The stream must be seekable; the index may lie anywhere after the header.
				stream.Seek(
					package.header.mnIndexRecordPosition != 0 ?
					(long)package.header.mnIndexRecordPosition :
					(long)package.header.mnIndexRecordPositionLow,
					SeekOrigin.Begin);
				byte[] headerData = new byte[4];
				if (stream.Read(headerData, 0, 4) < 4)
					ThrowInvalidPackageError(stream, 1, "Read Flags Error!");
				// These flags decide how many shared fields follow before the entries and how long
				// each entry is.
				Flags flags = (Flags)BitConverter.ToUInt32(headerData, 0);
				package.index.entries = ReadEntries(stream, package.header.mnIndexRecordSize, flags, (int)package.header.mnIndexRecordEntryCount);
			}

			if (keepStream)
				package.stream = stream;

			if (leaveOpen)
				package.leaveOpen = true;
			else if (!keepStream)
			{
				stream.Dispose();
				package.stream = null;
			}
			return package;
		}

		/// <summary>
		/// Returns count entries. The 32-byte headerData buffer is used as a template IndexEntry:
		/// shared fields are read into its first three words once, and each entry then fills only
		/// the remaining words before the whole template is copied out.
		/// </summary>
		unsafe static IndexEntry[] ReadEntries(Stream stream, uint indexRecordSize, Flags flags, int count)
		{
			IndexEntry[] entries = new IndexEntry[count];
			// Full entry length in bytes; each shared field found in the flags removes four bytes.
			uint entryLength = 32;

			// read the flags headers
			byte[] headerData = new byte[4 * 8];
			if (flags != Flags.none)
			{
				if ((flags & Flags.constantType) == Flags.constantType)
				{
					stream.Read(headerData, 0, 4);
					entryLength -= 4;
				}
				if ((flags & Flags.constantGroup) == Flags.constantGroup)
				{
					stream.Read(headerData, 4, 4);
					entryLength -= 4;
				}
				if ((flags & Flags.constantInstanceEx) == Flags.constantInstanceEx)
				{
					stream.Read(headerData, 8, 4);
					entryLength -= 4;
				}
			}

			// The index must hold the flags word and the shared fields (36 - entryLength bytes)
			// plus count entries. For example, with constantType and constantGroup set,
			// entryLength is 24, the prefix is 4 + 8 = 12 bytes, and 10 entries need at least 252
			// bytes. The ulong product avoids uint overflow for large counts.
			if (count < 0 || indexRecordSize < (36U - entryLength) ||
				(ulong)(indexRecordSize - (36U - entryLength)) < (ulong)count * entryLength)
				ThrowInvalidPackageError(stream, 1, "Index size is too short");

			// Everything after the flags and shared fields is read in one call, including any
			// trailing bytes beyond count entries.
			uint remainderSize = indexRecordSize - (36U - entryLength);
			byte[] remainder = new byte[remainderSize];
			stream.Read(remainder, 0, (int)remainderSize);
			fixed (byte* data = &remainder[0])
			{
				// With no shared fields, the bytes already match the IndexEntry layout and are
				// copied entry by entry.
				if (entryLength == 32)
				{
					IndexEntry* dataAt = (IndexEntry*)data;
					for (int i = 0; i < count; i++)
					{
						entries[i] = dataAt[i];
					}
				}
				else
				{
					fixed (byte* hPtr = &headerData[0])
					{
						var h = (uint*)hPtr;
						var p = (uint*)data;
						var index = 0U;
						for (int e = 0; e < count; e++)
						{
							// Shared slots are not written here, so they keep the value read from
							// the index prefix for every entry.
							if ((flags & Flags.constantType) == Flags.none)
								h[0] = p[index++];
							if ((flags & Flags.constantGroup) == Flags.none)
								h[1] = p[index++];
							if ((flags & Flags.constantInstanceEx) == Flags.none)
								h[2] = p[index++];
							h[3] = p[index++]; // instance
							h[4] = p[index++]; // pos
							h[5] = p[index++]; // size
							h[6] = p[index++]; // decmpsize;
							// This word fills both mnCompressionType and mnCommitted in the
							// template.
							h[7] = p[index++]; // compression
							entries[e] = *(IndexEntry*)hPtr;
						}
					}
				}
			}
			return entries;
		}

		/// <summary>
		/// Always throws. type 1 gives an InvalidDataException, type 2 a NotSupportedException, any
		/// other value a plain Exception; a null message gives no inner exception. That exception
		/// becomes the inner exception of an InvalidPackageException.
		/// </summary>
		static void ThrowInvalidPackageError(Stream stream, int type, string message)
		{
			Exception e;
			if (message != null)
			{
				switch (type)
				{
					case 1:
						e = new InvalidDataException(message);
						break;
					case 2:
						e = new NotSupportedException(message);
						break;
					default:
						e = new Exception(message);
						break;
				}
			}
			else
				e = null;
			ThrowInvalidPackageError(stream, e);
		}

		static void ThrowInvalidPackageError(Stream stream, Exception innerException = null)
		{
			string filename;
			try
			{
				// Reading Name may fail; the catch turns any failure into a null file name, so the
				// intended exception is still thrown.
				filename = (stream as FileStream)?.Name;
			}
			catch
			{
				filename = null;
			}
			throw new InvalidPackageException(filename, innerException);
		}

		public string FileName {
			get {
				return filename;
			}
		}

		/// <summary>
		/// A null criterion matches any value. If all three are null, the result is null, not the
		/// first entry. Deleted records are skipped unless includeDeleted is true. For example,
		/// Find(t, null, null) returns the first live entry with type t in index order.
		/// </summary>
		public IndexEntry? Find(uint? type, uint? group, ulong? instance, bool includeDeleted = false)
		{
			bool byType = type.HasValue;
			bool byGroup = group.HasValue;
			bool byInstance = instance.HasValue;
			if (byType | byGroup | byInstance)
			{
				uint typeValue = (byType ? type.Value : 0U);
				uint groupValue = (byGroup ? group.Value : 0U);
				uint instanceExValue = (byInstance ? (uint)(instance.Value >> 32) : 0U);
				uint instanceValue = (byInstance ? (uint)instance.Value : 0U);

				bool success = false;
				var firstValue = index.entries.FirstOrDefault((entry) => {
					if (!includeDeleted && entry.mnCompressionType == CompressionType.DeletedRecord)
						return false;
					// For a given criterion, byX == (byX && match) is true when the criterion is
					// absent, or when it is present and matches. success records the result for
					// the last entry tested; because FirstOrDefault stops at the first match,
					// success is true only when a real match was found, which a default IndexEntry
					// alone could not show.
					return success =
								(byType == (byType && entry.mType == typeValue)) &
								(byGroup == (byGroup && entry.mGroup == groupValue)) &
								(byInstance == (byInstance && entry.mInstanceEx == instanceExValue && entry.mInstance == instanceValue));
				});

				if (success)
					return firstValue;
			}
			return null;
		}

		/// <summary>
		/// Filtering is deferred: the Where runs only when the result is enumerated. With every
		/// criterion null, the whole index is returned, deleted records included.
		/// </summary>
		public IEnumerable<IndexEntry> FindAll(uint? type, uint? group, ulong? instance, bool includeDeleted = false)
		{
			bool byType = type.HasValue;
			bool byGroup = group.HasValue;
			bool byInstance = instance.HasValue;
			if (byType | byGroup | byInstance)
			{
				uint typeValue = (byType ? type.Value : 0U);
				uint groupValue = (byGroup ? group.Value : 0U);
				uint instanceExValue = (byInstance ? (uint)(instance.Value >> 32) : 0U);
				uint instanceValue = (byInstance ? (uint)instance.Value : 0U);

				return index.entries.Where((entry) => (
						(includeDeleted || entry.mnCompressionType != CompressionType.DeletedRecord) &&
						(byType == (byType && entry.mType == typeValue)) &
						(byGroup == (byGroup && entry.mGroup == groupValue)) &
						(byInstance == (byInstance && entry.mInstanceEx == instanceExValue && entry.mInstance == instanceValue))
				));
			}
			
			return index.entries;
		}

		/// <summary>
		/// Shorthand overloads that pass null for the omitted criteria, so deleted records are
		/// excluded.
		/// </summary>
		public IEnumerable<IndexEntry> FindAll(uint type) => FindAll(type, null, null);

		public IEnumerable<IndexEntry> FindAll(uint type, uint group) => FindAll(type, group, null);

		/// <summary>
		/// Type and group may be null to match any value, but the full 64-bit instance must match.
		/// Returns the position in Entries of the first match, for the int-index overloads, or -1.
		/// </summary>
		public int FindIndex(uint? type, uint? group, ulong instance, bool includeDeleted = false)
		{
			bool byType = type.HasValue;
			bool byGroup = group.HasValue;
			uint typeValue = (byType ? type.Value : 0);
			uint groupValue = (byGroup ? group.Value : 0);
			uint instanceExValue = (uint)(instance >> 32);
			uint instanceValue = (uint)instance;

			for (int i = 0; i < index.entries.Length; i++)
			{
				if (!byType || index.entries[i].mType == typeValue)
					if (!byGroup || index.entries[i].mGroup == groupValue)
						if ((index.entries[i].mInstanceEx == instanceExValue && index.entries[i].mInstance == instanceValue))
						{
							return i;
						}
			}
			return -1;
		}

		/// <summary>
		/// Throws if index is outside Entries.
		/// </summary>
		[Obsolete("See OpenResource() or ExtractResource()")]
		public Stream GetResource(int index)
		{
			return GetResource(this.index.entries[index]);
		}

		/// <summary>
		/// Returns null for a deleted entry, or when there is neither a kept stream nor a file
		/// name. The result is always a MemoryStream; a file reopened here is closed before
		/// returning.
		/// </summary>
		[Obsolete("See OpenResource() or ExtractResource()")]
		public Stream GetResource(IndexEntry indexEntry)
		{
			if (indexEntry.mnCompressionType == CompressionType.DeletedRecord)
				return null;

			Stream input;
			if (stream == null)
				input = (filename == null ? null : (OpenFileStream(filename)));
			else
				input = stream;

			// Only a file opened by this call is closed; a kept stream stays open and is left
			// positioned after the resource.
			bool closeInput = (input != null && input != stream);

			if (input != null)
			{
				try
				{
					input.Seek((long)indexEntry.mnPosition, SeekOrigin.Begin);
					byte[] data;
					if (indexEntry.mnCompressionType != CompressionType.Uncompressed)
					{
						if (indexEntry.mnCompressionType == CompressionType.ZLIB)
						{
							// The output wraps a fixed array of mnSizeDecompressed bytes, so
							// inflated data longer than that makes CopyTo throw. The two header
							// bytes are read first so the DeflateStream starts at the raw deflate
							// data.
							data = new byte[indexEntry.mnSizeDecompressed];
							var output = new MemoryStream(data, 0, data.Length, true, true);

							byte[] magic = new byte[2];
							if (input.Read(magic, 0, 2) == 2 && magic[0] == 0x78)
							{
								if (magic[1] != 0x01 && magic[1] != 0xda && magic[1] != 0x9c && magic[1] != 0x5e)
									throw new InvalidDataException();
								using (var dstream = new DeflateStream(input, CompressionMode.Decompress, true))
								{
									dstream.CopyTo(output);
								}
								output.Position = 0;
								return output;
							}
							else
								throw new InvalidDataException();
						}
						else if (indexEntry.mnCompressionType == CompressionType.InternalCompression)
						{
							data = new byte[(int)indexEntry.mnSize];
							input.Read(data, 0, data.Length);
							var outData = Gibbed.RefPack.Decompression.Decompress(data);
							return new MemoryStream(outData, 0, outData.Length, true, true);
						}
					}
					// Uncompressed and unrecognised types both fall through to a raw copy of
					// mnSize bytes.
					data = new byte[(int)indexEntry.mnSize];
					input.Read(data, 0, data.Length);
					return new MemoryStream(data, 0, data.Length, true, true);
				}
				finally
				{
					if (closeInput)
						input.Dispose();
				}
			}
			else
				return null;
		}

		/// <summary>
		/// A call with only an entry binds to the one-parameter overload above, since C# prefers a
		/// candidate that needs no default arguments. Here the stored bytes are read first, up to
		/// maxReadLength when it is positive, and then decoded from memory.
		/// </summary>
		[Obsolete("See OpenResource() or ExtractResource()")]
		public Stream GetResource(IndexEntry indexEntry, int maxReadLength = 0)
		{
			if (indexEntry.mnCompressionType == CompressionType.DeletedRecord)
				return null;

			Stream input;
			if (stream == null)
				input = (filename == null ? null : (OpenFileStream(filename)));
			else
				input = stream;

			bool closeInput = (input != null && input != stream);

			if (input != null)
			{
				try
				{
					input.Seek((long)indexEntry.mnPosition, SeekOrigin.Begin);
					var data = new byte[(int)indexEntry.mnSize];
					input.Read(data, 0, maxReadLength > 0 ? Math.Min(maxReadLength, data.Length) : data.Length);
					if (indexEntry.mnCompressionType != CompressionType.Uncompressed)
					{
						if (indexEntry.mnCompressionType == CompressionType.ZLIB)
						{
							byte[] outData = new byte[indexEntry.mnSizeDecompressed];
							var output = new MemoryStream(outData, 0, (int)outData.Length, true, true);
							// Skips the first two bytes of the buffer, which are the zlib header,
							// without checking them.
							using (var dstream = new DeflateStream(new MemoryStream(data, 2, data.Length - 2), CompressionMode.Decompress)) {
								dstream.CopyTo(output);
							}
							output.Position = 0;
							return output;
						}
						else if (indexEntry.mnCompressionType == CompressionType.InternalCompression)
						{
							var outData = Gibbed.RefPack.Decompression.Decompress(data);
							return new MemoryStream(outData, 0, outData.Length, true, true);
						}
					}
					return new MemoryStream(data, 0, data.Length, true, true);
				}
				finally
				{
					if (closeInput)
						input.Dispose();
				}
			}
			else
				return null;
		}

		[Obsolete("See OpenResource() or ExtractResource()")]
		public Stream GetResource(uint type, uint group, ulong instance)
		{
			var indexEntry = Find(type, group, instance);
			if (indexEntry.HasValue)
				return GetResource(indexEntry.Value);
			else
				return null;
		}

		/// <summary>
		/// Unlike the GetResource overloads, ZLIB and raw results are streams over the input itself
		/// rather than copies, so a kept stream's position is shared with the caller.
		/// </summary>
		[Obsolete("See OpenResource() or ExtractResource()")]
		public Stream GetResourceEx(int index)
		{
			return GetResourceEx(this.index.entries[index]);
		}

		[Obsolete("See OpenResource() or ExtractResource()")]
		public Stream GetResourceEx(IndexEntry indexEntry)
		{
			if (indexEntry.mnCompressionType == CompressionType.DeletedRecord)
				return null;

			Stream input;
			if (stream == null)
				input = (filename == null ? null : (OpenFileStream(filename)));
			else
				input = stream;

			bool closeInput = (input != null && input != stream);

			if (input != null)
			{
				input.Seek((long)indexEntry.mnPosition, SeekOrigin.Begin);
				if (indexEntry.mnCompressionType != CompressionType.Uncompressed)
				{
					if (indexEntry.mnCompressionType == CompressionType.ZLIB)
					{
						byte[] magic = new byte[2];
						if (input.Read(magic, 0, 2) == 2 && magic[0] == 0x78)
						{
							// With a reopened file, leaveOpen is false, so disposing the returned
							// DeflateStream closes that file. With a kept stream, disposing it
							// leaves the stream open.
							return new DeflateStream(input, CompressionMode.Decompress, !closeInput);
						}
						else
							throw new InvalidDataException();
					}
					else if (indexEntry.mnCompressionType == CompressionType.InternalCompression)
					{
						var data = new byte[(int)indexEntry.mnSize];
						input.Read(data, 0, data.Length);
						var outData = Gibbed.RefPack.Decompression.Decompress(data);
						if (closeInput)
							input.Dispose();
						return new MemoryStream(outData, 0, outData.Length, true, true);
					}
					else
						System.Console.WriteLine("Warning!  CompressionType 0x{0:x8} ({1}) not supported! RawData returned.", (uint)indexEntry.mnCompressionType, indexEntry.mnCompressionType);
				}
				// The last argument is !closeInput, matching the DeflateStream case above.
				return new RangeStream(input, (long)indexEntry.mnPosition, (long)indexEntry.mnSize, false, !closeInput);
			}
			else
				return null;
		}

		/// <summary>
		/// Throws if index is outside Entries.
		/// </summary>
		public Stream OpenResource(int index, bool raw = false)
		{
			return OpenResource(this.index.entries[index], raw);
		}

		/// <summary>
		/// With raw true, the stored bytes are returned without decompression. A reopened file is
		/// read into memory and closed; a kept stream is wrapped in a RangeStream at the entry's
		/// position and size instead of being copied. Returns null for deleted entries or when
		/// there is nothing to read from.
		/// </summary>
		public Stream OpenResource(IndexEntry indexEntry, bool raw = false)
		{
			lock ( _syncObject )
			{
				if (indexEntry.mnCompressionType == CompressionType.DeletedRecord)
					return null;

				bool closeInput = false;
				Stream input;
				if (stream == null)
				{
					if (filename != null)
					{
						input = OpenFileStream(filename);
						closeInput = true;
					}
					else
						input = null;
				}
				else
					input = stream;

				if (input != null)
				{
					if (raw || indexEntry.mnCompressionType == CompressionType.Uncompressed)
					{
						if (closeInput)
						{
							input.Seek((long)indexEntry.mnPosition, SeekOrigin.Begin);
							var data = new byte[(int)indexEntry.mnSize];
							input.Read(data, 0, data.Length);
							input.Dispose();
							return new MemoryStream(data, 0, data.Length, true, true);
						}
						else
							return new RangeStream(input, (long)indexEntry.mnPosition, (long)indexEntry.mnSize);
					}

					input.Seek((long)indexEntry.mnPosition, SeekOrigin.Begin);
					if (indexEntry.mnCompressionType == CompressionType.ZLIB)
					{
						var magic = new byte[2];
						if (input.Read(magic, 0, 2) == 2 && magic[0] == 0x78)
						{
							if (magic[1] != 0x01 && magic[1] != 0xda && magic[1] != 0x9c && magic[1] != 0x5e)
								throw new InvalidDataException(invalidZLIBCompression);

							// A growable MemoryStream sized up front to mnSizeDecompressed, so
							// inflated data larger than the recorded size still fits.
							var output = new MemoryStream((int)indexEntry.mnSizeDecompressed);
							using (var dstream = new DeflateStream(input, CompressionMode.Decompress, true)) {
								dstream.CopyTo(output);
							}
							output.Position = 0;
							if (closeInput)
								input.Dispose();
							return output;
						}
						else
						{
							if (closeInput)
								input.Dispose();
							throw new InvalidDataException(invalidZLIBSignature);
						}
					}
					else if (indexEntry.mnCompressionType == CompressionType.InternalCompression)
					{
						var data = new byte[(int)indexEntry.mnSize];
						input.Read(data, 0, data.Length);
						var outData = Gibbed.RefPack.Decompression.Decompress(data);
						if (closeInput)
							input.Dispose();
						return new MemoryStream(outData, 0, outData.Length, true, true);
					}
					else
					{
						System.Console.WriteLine("Warning!  CompressionType 0x{0:x8} ({1}) not supported! RawData returned.", (uint)indexEntry.mnCompressionType, indexEntry.mnCompressionType);
						if (closeInput)
						{
							var data = new byte[(int)indexEntry.mnSize];
							input.Read(data, 0, data.Length);
							input.Dispose();
							return new MemoryStream(data, 0, data.Length, true, true);
						}
						else
							return new RangeStream(input, (long)indexEntry.mnPosition, (long)indexEntry.mnSize);
					}
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Looks up by exact key among live entries only.
		/// </summary>
		public Stream OpenResource(uint type, uint group, ulong instance, bool raw = false)
		{
			var indexEntry = Find(type, group, instance);
			if (indexEntry.HasValue)
				return OpenResource(indexEntry.Value, raw);
			else
				return null;
		}

		public void ExtractResource(int index, Stream output, bool raw = false)
		{
			ExtractResource(this.index.entries[index], output, raw);
		}

		/// <summary>
		/// Writes the resource to output at its current position. A deleted entry or the absence of
		/// any source returns silently, and the deleted check comes before the null test on output.
		/// </summary>
		public void ExtractResource(IndexEntry indexEntry, Stream output, bool raw = false)
		{
			lock ( _syncObject )
			{
				if (indexEntry.mnCompressionType == CompressionType.DeletedRecord)
					return;
				if (output == null)
					throw new ArgumentNullException("output");
				if (!output.CanWrite)
					throw new NotSupportedException();

				bool closeInput = false;
				Stream input;
				if (stream == null)
				{
					if (filename != null)
					{
						input = OpenFileStream(filename);
						closeInput = true;
					}
					else
						input = null;
				}
				else
					input = stream;

				if (input == null)
					return;

				try {
					input.Seek((long)indexEntry.mnPosition, SeekOrigin.Begin);
					byte[] data;
					if (raw || indexEntry.mnCompressionType == CompressionType.Uncompressed)
					{
						data = new byte[(int)indexEntry.mnSize];
						input.Read(data, 0, data.Length);
					}
					else
					{
						if (indexEntry.mnCompressionType == CompressionType.ZLIB)
						{
							data = new byte[2];
							if (input.Read(data, 0, 2) == 2 && data[0] == 0x78)
							{
								if (data[1] != 0x01 && data[1] != 0xda && data[1] != 0x9c && data[1] != 0x5e)
									throw new InvalidDataException(invalidZLIBCompression);

								// Inflates straight into the caller's stream without an
								// intermediate buffer, then returns from inside the using so the
								// final Write below is skipped.
								using (var dstream = new DeflateStream(input, CompressionMode.Decompress, true))
								{
									dstream.CopyTo(output);
									return;
								}
							}
							else
								throw new InvalidDataException(invalidZLIBSignature);
						}
						else
						{
							// Covers InternalCompression and any other non-ZLIB type; only
							// InternalCompression is decoded, and the rest are written as stored.
							data = new byte[(int)indexEntry.mnSize];
							input.Read(data, 0, data.Length);
							if (indexEntry.mnCompressionType == CompressionType.InternalCompression)
							{
								data = Gibbed.RefPack.Decompression.Decompress(data);
							}
						}
					}
					output.Write(data, 0, data.Length);
				}
				finally
				{
					if (closeInput)
						input?.Dispose();
				}
			}
		}

		public void ExtractResource(uint type, uint group, ulong instance, Stream output, bool raw = false)
		{
			var indexEntry = Find(type, group, instance);
			if (indexEntry.HasValue)
				ExtractResource(indexEntry.Value, output, raw);
		}

		public byte[] ExtractResourceAsBytes(int index, bool raw = false)
		{
			return ExtractResourceAsBytes(this.index.entries[index], raw);
		}

		/// <summary>
		/// Returns an empty array for a deleted entry or when there is no source, so callers cannot
		/// tell those cases apart from an empty resource.
		/// </summary>
		public byte[] ExtractResourceAsBytes(IndexEntry indexEntry, bool raw = false)
		{
			lock ( _syncObject )
			{
				if (indexEntry.mnCompressionType == CompressionType.DeletedRecord)
					return new byte[0];

				bool closeInput = false;
				Stream input;
				if (stream == null)
				{
					if (filename != null)
					{
						input = OpenFileStream(filename);
						closeInput = true;
					}
					else
						input = null;
				}
				else
					input = stream;

				if (input != null)
				{
					try
					{
						input.Seek((long)indexEntry.mnPosition, SeekOrigin.Begin);
						byte[] outData;
						if (raw || indexEntry.mnCompressionType == CompressionType.Uncompressed)
						{
							outData = new byte[(int)indexEntry.mnSize];
							input.Read(outData, 0, outData.Length);
						}
						else
						{
							if (indexEntry.mnCompressionType == CompressionType.ZLIB)
							{
								byte[] data = new byte[2];
								if (input.Read(data, 0, 2) == 2 && data[0] == 0x78)
								{
									if (data[1] != 0x01 && data[1] != 0xda && data[1] != 0x9c && data[1] != 0x5e)
										throw new InvalidDataException(invalidZLIBCompression);
									outData = new byte[indexEntry.mnSizeDecompressed];
									using (var dstream = new DeflateStream(input, CompressionMode.Decompress, true))
									{
										int total = 0, read;
										// Read may return fewer bytes than asked, so it loops
										// until the array is full or the stream ends. For example,
										// with mnSizeDecompressed 100 and only 80 bytes inflated,
										// bytes 80 to 99 stay zero.
										while (total < outData.Length && (read = dstream.Read(outData, total, outData.Length - total)) > 0)
											total += read;
									}
								}
								else
									throw new InvalidDataException(invalidZLIBSignature);
							}
							else
							{
								outData = new byte[(int)indexEntry.mnSize];
								input.Read(outData, 0, outData.Length);
								if (indexEntry.mnCompressionType == CompressionType.InternalCompression)
								{
									outData = Gibbed.RefPack.Decompression.Decompress(outData);
								}
							}
						}
						return outData;
					}
					finally {
						if (closeInput)
							input?.Dispose();
					}
				}
				return new byte[0];
			}
		}

		/// <summary>
		/// Returns an empty array when no live entry has this exact key.
		/// </summary>
		public byte[] ExtractResourceAsBytes(uint type, uint group, ulong instance, bool raw = false)
		{
			var indexEntry = Find(type, group, instance);
			if (!indexEntry.HasValue)
				return new byte[0];
			return ExtractResourceAsBytes(indexEntry.Value, raw);
		}

		/// <summary>
		/// Opens the file for this one call and closes it before returning. This is safe because
		/// the result is a MemoryStream holding a copy, not a view of the file.
		/// </summary>
		public static Stream ExtractResource(string packageFilename, IndexEntry indexEntry, int maxReadLength = 0)
		{
			if (packageFilename == null)
				throw new ArgumentNullException(nameof(packageFilename));
			if (indexEntry.mnCompressionType == CompressionType.DeletedRecord)
				return null;

			using ( var packageStream = OpenFileStream(packageFilename) )
				return ExtractResource(packageStream, indexEntry, maxReadLength);
		}

		/// <summary>
		/// The result is null if that entry fails to read or decode, because ExtractResources
		/// swallows per-entry errors.
		/// </summary>
		public static Stream ExtractResource(Stream packageStream, IndexEntry indexEntry, int maxReadLength = 0)
		{
			return ExtractResources(packageStream, indexEntry)[0];
		}

		public static Stream[] ExtractResources(string packageFilename, params IndexEntry[] indexEntries)
		{
			if (packageFilename == null)
				throw new ArgumentNullException(nameof(packageFilename));
			if (indexEntries == null || indexEntries.Length == 0)
				return new Stream[0];

			using ( var packageStream = OpenFileStream(packageFilename) )
				return ExtractResources(packageStream, indexEntries);
		}

		/// <summary>
		/// Returns one stream per entry, in order. Any exception for an entry leaves null in its
		/// slot and the loop continues, so one bad entry does not stop the rest. Each entry seeks
		/// first, so their order in the array does not matter.
		/// </summary>
		public static Stream[] ExtractResources(Stream packageStream, params IndexEntry[] indexEntries)
		{
			if (packageStream == null)
				throw new ArgumentNullException(nameof(packageStream));
			if (indexEntries == null || indexEntries.Length == 0)
				return new Stream[0];

			Stream[] retVal = new Stream[indexEntries.Length];
			for (int i = 0; i < indexEntries.Length; i++)
			{
				try
				{
					packageStream.Seek((long)indexEntries[i].mnPosition, SeekOrigin.Begin);
					byte[] data;
					if (indexEntries[i].mnCompressionType != CompressionType.Uncompressed)
					{
						if (indexEntries[i].mnCompressionType == CompressionType.ZLIB)
						{
							data = new byte[2];
							if (packageStream.Read(data, 0, 2) == 2 && data[0] == 0x78)
							{
								if (data[1] != 0x01 && data[1] != 0xda && data[1] != 0x9c && data[1] != 0x5e)
									throw new InvalidDataException(invalidZLIBCompression);
								data = new byte[indexEntries[i].mnSizeDecompressed];
								var output = new MemoryStream(data, 0, data.Length, true, true);
								using (var dstream = new DeflateStream(packageStream, CompressionMode.Decompress, true))
								{
									dstream.CopyTo(output);
								}
								output.Position = 0;
								retVal[i] = output;
								continue;
							}
							else
								throw new InvalidDataException(invalidZLIBSignature);
						}
						else if (indexEntries[i].mnCompressionType == CompressionType.InternalCompression)
						{
							data = new byte[(int)indexEntries[i].mnSize];
							// A short read fails the entry here instead of passing truncated data
							// to RefPack.
							if (packageStream.Read(data, 0, data.Length) != data.Length)
								throw new InvalidDataException("Data length is shorter than expected.");
							data = Gibbed.RefPack.Decompression.Decompress(data);
							retVal[i] = new MemoryStream(data, 0, data.Length, true, true);
							continue;
						}
						else
							Console.WriteLine("Warning!  CompressionType 0x{0:x8} ({1}) not supported! RawData returned.",
								(uint)indexEntries[i].mnCompressionType, indexEntries[i].mnCompressionType);
					}
					data = new byte[(int)indexEntries[i].mnSize];
					packageStream.Read(data, 0, data.Length);
					retVal[i] = new MemoryStream(data, 0, data.Length, true, true);
				}
				catch
				{
				}
			}
			return retVal;
		}

		/// <summary>
		/// An iterator, so the argument checks and every seek run only as the caller enumerates.
		/// Each item is decoded only when it is reached, and a failed entry yields null.
		/// </summary>
		public static IEnumerable<Stream> EnumerateExtractedResources(Stream packageStream, params IndexEntry[] indexEntries)
		{
			if (packageStream == null)
				throw new ArgumentNullException(nameof(packageStream));
			if (indexEntries == null || indexEntries.Length == 0)
				yield break;

			var isZlib = false;
			byte[] buffer = null;
			for (int i = 0; i < indexEntries.Length; i++)
			{
				try
				{
					packageStream.Seek((long)indexEntries[i].mnPosition, SeekOrigin.Begin);
					bool copyOut = false;
					if (indexEntries[i].mnCompressionType != CompressionType.Uncompressed)
					{
						if (indexEntries[i].mnCompressionType == CompressionType.ZLIB)
						{
							// Only the header is checked and the buffer allocated here. Inflation
							// happens after the try/catch, because C# forbids yield return inside
							// a try block that has a catch clause.
							isZlib = true;
							buffer = new byte[2];
							if (packageStream.Read(buffer, 0, 2) == 2 && buffer[0] == 0x78)
							{
								if (buffer[1] != 0x01 && buffer[1] != 0xda && buffer[1] != 0x9c && buffer[1] != 0x5e)
									throw new InvalidDataException(invalidZLIBCompression);
								buffer = new byte[indexEntries[i].mnSizeDecompressed];
							}
							else
								throw new InvalidDataException(invalidZLIBSignature);
						}
						else if (indexEntries[i].mnCompressionType == CompressionType.InternalCompression)
						{
							buffer = new byte[(int)indexEntries[i].mnSize];
							if (packageStream.Read(buffer, 0, buffer.Length) != buffer.Length)
								throw new InvalidDataException("Data length is shorter than expected.");
							buffer = Gibbed.RefPack.Decompression.Decompress(buffer);
						}
						else
							copyOut = true;
					}
					else
						copyOut = true;
					if (copyOut)
					{
						buffer = new byte[(int)indexEntries[i].mnSize];
						packageStream.Read(buffer, 0, buffer.Length);
					}
				}
				catch
				{
					// Resets both so that the next entry does not inherit this entry's state.
					buffer = null;
					isZlib = false;
				}
				if (buffer == null)
				{
					yield return null;
					continue;
				}

				// For ZLIB this wraps the still-empty buffer of mnSizeDecompressed bytes; for
				// other types it wraps the finished data.
				var output = new MemoryStream(buffer, 0, buffer.Length, true, true);
				if (isZlib)
				{
					// Cleared before inflating so the next entry starts fresh whether or not this
					// one fails.
					isZlib = false;
					bool failed;
					try
					{
						using (var dstream = new DeflateStream(packageStream, CompressionMode.Decompress, true))
						{
							dstream.CopyTo(output);
						}
						output.Position = 0;
						failed = false;
					}
					catch
					{
						failed = true;
					}
					if (failed)
					{
						yield return null;
						continue;
					}
				}
				yield return output;
			}
		}

		/// <summary>
		/// Read-only access that still lets other handles read, write or delete the file, with a
		/// random-access hint for seek-heavy reads.
		/// </summary>
		static Stream OpenFileStream(string packageFilename, int bufferSize = 4096)
		{
			return new FileStream(
				packageFilename, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete, bufferSize, FileOptions.RandomAccess);
		}

		/// <summary>
		/// Drops the index, so Entries returns null afterwards. Disposes the stream only when the
		/// package keeps one and leaveOpen is false.
		/// </summary>
		public void Dispose() {
			index.entries = null;
			if (stream != null && !leaveOpen) {
				stream.Dispose();
				stream = null;
			}
			GC.SuppressFinalize(this);
		}
	}
}
