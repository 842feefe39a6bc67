/*
 * Wraps a readable, seekable package stream, either passed in or opened from a file for shared
 * random-access reading, and reads the 96-byte header and the index record block it points to.
 * Opening and extracting resources is handed to one static ResourceExtractor that all readers
 * share and that is created on first use. The static overloads open the file just for one
 * extraction and close it before returning. The stream-like members pass through to the base
 * stream, while writing, resizing and flushing throw.
 */
using System;
using System.IO;
using System.IO.Compression;
using Gibbed.RefPack;

namespace Sims4.GameData.IO
{
	public class PackageStreamReader : IDisposable
	{
		private const int BufferSize = 4096;
		private const string NotReadable = "The specified stream must be readable.";
		private const string NotSeekable = "The specified stream must be seekable.";

		private Stream baseStream;
		private bool leaveOpen;

		/// <summary>
		/// Shared by all readers and created by the first call that needs it; ResourceExtractor
		/// keeps no fields, so sharing it carries no per-reader state.
		/// </summary>
		private static ResourceExtractor resourceExtractor;

		public PackageStreamReader(Stream stream) : this(stream, false)
		{
		}

		public PackageStreamReader(Stream stream, bool leaveOpen)
		{
			baseStream = stream ?? throw new ArgumentNullException(nameof(stream));
			if (!stream.CanRead) throw new NotSupportedException(NotReadable);
			if (!stream.CanSeek) throw new NotSupportedException(NotSeekable);

			this.leaveOpen = leaveOpen;
		}

		public PackageStreamReader(string filename) : this(filename, BufferSize)
		{
		}

		/// <summary>
		/// Readers built from a filename own the file stream, so Dispose always closes it.
		/// </summary>
		public PackageStreamReader(string filename, int bufferSize)
		{
			baseStream = OpenFileStream(filename, bufferSize);
			leaveOpen = false;
		}

		public Stream BaseStream => baseStream;

		public bool CanRead => true;

		public bool CanSeek => true;

		public bool CanWrite => false;

		public long Length => baseStream.Length;

		public long Position
		{
			get => baseStream.Position;
			set => baseStream.Position = value;
		}

		public void Flush() => throw new NotSupportedException();
		public int Read(byte[] buffer, int offset, int count) => baseStream.Read(buffer, offset, count);
		public long Seek(long offset, SeekOrigin origin) => baseStream.Seek(offset, origin);
		public void SetLength(long value) => throw new NotSupportedException();
		public void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

		/// <summary>
		/// Closes the base stream only when it is owned; the reference is cleared either way, so
		/// later reads on this reader throw.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (disposing && !leaveOpen)
				baseStream?.Dispose();

			baseStream = null;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Rewinds to the start and reads exactly 96 bytes; a short read becomes an
		/// InvalidPackageException wrapping an InvalidDataException.
		/// </summary>
		public byte[] ReadHeader()
		{
			byte[] headerStream = new byte[96];

			if (baseStream.CanSeek && baseStream.CanRead && baseStream.Position > 0L)
				baseStream.Position = 0L;

			if (baseStream.Read(headerStream, 0, 96) < 96)
				ThrowInvalidPackageError(baseStream, 1, "Header size is too short");

			return headerStream;
		}
		/// <summary>
		/// The header gives the entry count at 0x24, a 64-bit index offset at 0x40, the 32-bit
		/// offset at 0x28 used when that is zero, and the block size at 0x2C.
		/// </summary>
		public byte[] ReadRecords()
		{
			byte[] buf = ReadHeader();

			uint count = BitConverter.ToUInt32(buf, 0x24);
			// Zero entries return an empty array without seeking.
			if (count == 0) return new byte[0];

			ulong offset = BitConverter.ToUInt64(buf, 0x40);
			if (offset == 0) offset = BitConverter.ToUInt32(buf, 0x28);

			uint size = BitConverter.ToUInt32(buf, 0x2C);

			ulong streamLength = (ulong)baseStream.Length;
			// The offset is compared first so the subtraction cannot wrap: for a 10,000-byte
			// stream, offset 9,000 and size 2,000 fail because 2,000 > 1,000.
			if (size > int.MaxValue || offset > streamLength || size > streamLength - offset)
				ThrowInvalidPackageError(baseStream, 1, "Index records exceed the package size");

			baseStream.Seek((long)offset, SeekOrigin.Begin);
			int blSize = (int)size;
			byte[] records = new byte[blSize];
			_ = baseStream.Read(records, 0, blSize);

			return records;
		}

		/// <summary>
		/// Open results may keep reading from this reader's base stream (uncompressed and ZLIB
		/// entries), so they work only while the reader is undisposed.
		/// </summary>
		public Stream OpenResource(Package.IndexEntry indexEntry) => (resourceExtractor ?? (resourceExtractor = new ResourceExtractor())).OpenResource(baseStream, indexEntry);
		public Stream[] OpenResources(params Package.IndexEntry[] indexEntries) => (resourceExtractor ?? (resourceExtractor = new ResourceExtractor())).OpenResources(baseStream, indexEntries);

		/// <summary>
		/// Extract results are copied into memory and outlive the reader; both kinds move the base
		/// stream's position.
		/// </summary>
		public Stream ExtractResource(Package.IndexEntry indexEntry) => (resourceExtractor ?? (resourceExtractor = new ResourceExtractor())).ExtractResource(baseStream, indexEntry);
		public Stream[] ExtractResources(params Package.IndexEntry[] indexEntries) => (resourceExtractor ?? (resourceExtractor = new ResourceExtractor())).ExtractResources(baseStream, indexEntries);

		/// <summary>
		/// Read-only and random-access, while still letting other handles read, write or delete the
		/// file.
		/// </summary>
		private static Stream OpenFileStream(string packageFilename, int bufferSize = BufferSize)
			=> new FileStream(packageFilename, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete, bufferSize, FileOptions.RandomAccess);

		/// <summary>
		/// Deleted, zero-size or empty entries return null without opening the file, unlike the
		/// instance path, which gives an empty MemoryStream for zero size.
		/// </summary>
		public static Stream ExtractResource(string packageFilename, Package.IndexEntry indexEntry)
		{
			if (packageFilename == null) throw new ArgumentNullException(nameof(packageFilename));

			if (indexEntry.mnCompressionType == Package.CompressionType.DeletedRecord || indexEntry.mnSize == 0 || indexEntry.IsEmpty)
				return null;

			using (var stream = OpenFileStream(packageFilename, BufferSize))
				return ExtractResource(stream, indexEntry);
		}
		public static Stream ExtractResource(Stream packageStream, Package.IndexEntry indexEntry) => (resourceExtractor ?? (resourceExtractor = new ResourceExtractor())).ExtractResource(packageStream, indexEntry);

		public static Stream[] ExtractResources(string packageFilename, params Package.IndexEntry[] indexEntries)
		{
			if (packageFilename == null) throw new ArgumentNullException(nameof(packageFilename));

			int n, c;
			Stream[] streams;

			// c counts the entries that would yield data; when none do, the file is never opened
			// and an array of n nulls comes back.
			if (!(indexEntries is null) && (n = indexEntries.Length) > 0)
			{
				c = n;
				for (int i = 0; i < n; i++)
				{
					if (indexEntries[i].mnCompressionType == Package.CompressionType.DeletedRecord || indexEntries[i].mnSize == 0 || indexEntries[i].IsEmpty)
						c--;
				}

				if (c > 0)
				{
					using (var stream = OpenFileStream(packageFilename, BufferSize))
						streams = ExtractResources(stream, indexEntries);
				}
				else return new Stream[n];
			}
			else return new Stream[0];

			return streams;
		}
		public static Stream[] ExtractResources(Stream packageStream, params Package.IndexEntry[] indexEntries) => (resourceExtractor ?? (resourceExtractor = new ResourceExtractor())).ExtractResources(packageStream, indexEntries);

		/// <summary>
		/// Type 1 wraps an InvalidDataException, 2 a NotSupportedException, anything else a plain
		/// Exception; a null message leaves no inner exception.
		/// </summary>
		private static void ThrowInvalidPackageError(Stream stream, int type, string message)
		{
			Exception ex = message is null ? null : (type switch
			{
				1 => new InvalidDataException(message),
				2 => new NotSupportedException(message),
				_ => new Exception(message),
			});

			ThrowInvalidPackageError(stream, ex);
		}

		private static void ThrowInvalidPackageError(Stream stream, Exception innerException = null)
		{
			string fName;

			try
			{
				fName = (stream as FileStream)?.Name;
				throw new Exceptions.InvalidPackageException(fName, innerException);
			}
			catch
			{
				fName = null;
			}
			throw new Exceptions.InvalidPackageException(fName, innerException);
		}
	}
}
