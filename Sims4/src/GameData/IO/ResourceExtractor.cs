/*
 * Turns index entries into streams over a package in two ways. OpenResources returns views:
 * uncompressed entries become a RangeStream window on the package, ZLIB entries a DeflateStream
 * over such a window, and internally compressed entries are read and decompressed into memory.
 * ExtractResources reads every entry into a MemoryStream, so its results no longer depend on the
 * package stream. Both return one slot per input entry, null for deleted or empty entries and an
 * empty MemoryStream for zero-size ones, and both move the package stream's position.
 */
using System;
using System.IO;
using System.IO.Compression;
using Gibbed.RefPack;

namespace Sims4.GameData.IO
{
	internal class ResourceExtractor
	{
		/// <summary>
		/// Wraps the entry in a one-element array and returns its only slot, which may be null.
		/// </summary>
		public Stream OpenResource(Stream packageStream, Package.IndexEntry indexEntry) => OpenResources(packageStream, new Package.IndexEntry[] { indexEntry }, false)[0];
		public Stream OpenResource(Stream packageStream, Package.IndexEntry indexEntry, bool rawData) => OpenResources(packageStream, new Package.IndexEntry[] { indexEntry }, rawData)[0];

		public Stream[] OpenResources(Stream packageStream, params Package.IndexEntry[] indexEntries) => OpenResources(packageStream, indexEntries, false);
		public Stream[] OpenResources(Stream packageStream, Package.IndexEntry[] indexEntries, bool rawData)
		{
			if (!(indexEntries is null) && indexEntries.Length > 0)
			{
				int entryCount = indexEntries.Length;
				Stream[] streams = new Stream[entryCount];
				for (int i = 0; i < entryCount; i++)
				{
					var index = indexEntries[i];
					var compressionType = index.mnCompressionType;

					if (compressionType == Package.CompressionType.DeletedRecord || index.IsEmpty)
					{
						streams[i] = null;
					}
					else if (index.mnSize == 0)
					{
						streams[i] = new MemoryStream();
					}
					else
					{
						// Building the view seeks the package stream to the entry start, which the
						// InternalCompression branch relies on when it reads the package stream
						// directly.
						var subStream = new RangeStream(packageStream, index.mnPosition, index.mnSize);
						// Raw data is the stored bytes, as for an uncompressed entry.
						switch (rawData ? Package.CompressionType.Uncompressed : compressionType)
						{
							case Package.CompressionType.ZLIB:
								subStream.Seek(2, SeekOrigin.Begin); // skip the 2-byte zlib header
								// The true argument keeps the window open when the DeflateStream
								// is disposed.
								streams[i] = new DeflateStream(subStream, CompressionMode.Decompress, true);
								break;

							case Package.CompressionType.InternalCompression:
								if (!FitsInStream(packageStream, index.mnPosition, index.mnSize))
								{
									throw new InvalidDataException("Resource exceeds the package size.");
								}
								var buffer = new byte[index.mnSize];
								if (packageStream.Read(buffer, 0, buffer.Length) != buffer.Length)
								{
									throw new InvalidDataException("Data length is shorter than expected.");
								}
								buffer = Decompression.Decompress(buffer);
								// Writable and publicly visible, so callers can use GetBuffer on
								// the result.
								streams[i] = new MemoryStream(buffer, 0, buffer.Length, true, true);
								break;

							default:
								streams[i] = subStream;
								break;
						}
					}
				}
				return streams;
			}
			else return new Stream[0];
		}

		public Stream ExtractResource(Stream packageStream, Package.IndexEntry indexEntry) => ExtractResources(packageStream, new Package.IndexEntry[] { indexEntry })[0];
		public Stream ExtractResource(Stream packageStream, Package.IndexEntry indexEntry, bool rawData) => ExtractResources(packageStream, new Package.IndexEntry[] { indexEntry }, rawData)[0];

		public Stream[] ExtractResources(Stream packageStream, params Package.IndexEntry[] indexEntries) => ExtractResources(packageStream, indexEntries, false);
		public Stream[] ExtractResources(Stream packageStream, Package.IndexEntry[] indexEntries, bool rawData)
		{
			if (packageStream == null) throw new ArgumentNullException(nameof(packageStream));

			if (!(indexEntries is null) && indexEntries.Length > 0)
			{
				int entryCount = indexEntries.Length;
				Stream[] streams = new Stream[entryCount];
				for (int i = 0; i < entryCount; i++)
				{
					var index = indexEntries[i];
					var compressionType = index.mnCompressionType;

					if (compressionType == Package.CompressionType.DeletedRecord || index.IsEmpty)
					{
						streams[i] = null;
					}
					else if (index.mnSize == 0)
					{
						streams[i] = new MemoryStream();
					}
					else
					{
						// Any failure for one entry (bounds, header or decompression) is
						// swallowed, leaving that slot null while the remaining entries are still
						// processed.
						try
						{
						if (!FitsInStream(packageStream, index.mnPosition, index.mnSize))
						{
							throw new InvalidDataException("Resource exceeds the package size.");
						}
						packageStream.Seek(index.mnPosition, SeekOrigin.Begin);
						byte[] buffer;
						// A non-zero type means compressed unless raw data was asked for; types
						// other than ZLIB and InternalCompression print a warning and fall through
						// to a raw copy.
						if ((ushort)compressionType > 0 && !rawData)
						{
							switch (compressionType)
							{
								case Package.CompressionType.ZLIB:
									buffer = new byte[2];
									var br = packageStream.Read(buffer, 0, 2);
									// Requires 0x78 followed by one of four accepted second bytes;
									// the DeflateStream then starts right after these two bytes.
									if (br == 2 && buffer[0] == 0x78)
									{
										if (!(buffer[1] == 0x01 || buffer[1] == 0xDA || buffer[1] == 0x9C || buffer[1] == 0x5E))
											throw new InvalidDataException("Unknown ZLIB Compression Type");

										// The buffer is sized from mnSizeDecompressed and this
										// MemoryStream cannot grow, so longer output throws and
										// leaves the slot null, while shorter output leaves
										// trailing zeros within Length.
										var decompressed = new byte[index.mnSizeDecompressed];
										var temp = new MemoryStream(decompressed, 0, decompressed.Length, true, true);
										using (var deflateStream = new DeflateStream(packageStream, CompressionMode.Decompress, true))
											deflateStream.CopyTo(temp);
										temp.Position = 0;

										streams[i] = temp;
										continue;
									}
									else
									{
										throw new InvalidDataException("Invalid ZLIB signature");
									}

								case Package.CompressionType.InternalCompression:
									buffer = new byte[index.mnSize];
									if (packageStream.Read(buffer, 0, buffer.Length) != buffer.Length)
									{
										throw new InvalidDataException("Data length is shorter than expected.");
									}
									buffer = Decompression.Decompress(buffer);
									streams[i] = new MemoryStream(buffer, 0, buffer.Length, true, true);
									continue;
							}
							Console.WriteLine("Warning!  CompressionType 0x{0:x8} ({1}) not supported! Returns RawData.", (uint)index.mnCompressionType, index.mnCompressionType);
						}
							// Reached for uncompressed entries, raw requests and unsupported
							// types, copying the stored bytes as they are.
							buffer = new byte[index.mnSize];
							packageStream.Read(buffer, 0, buffer.Length);
							streams[i] = new MemoryStream(buffer, 0, buffer.Length, true, true);
						}
						catch
						{ }
					}
				}
				return streams;
			}
			else return new Stream[0];
		}

		/// <summary>
		/// Rejects negative values and sizes over int.MaxValue so the size fits a byte array
		/// length; the position is checked first so the subtraction cannot go negative. Example:
		/// length 1,000, position 900 and size 200 fail because 200 &gt; 100.
		/// </summary>
		private static bool FitsInStream(Stream stream, long position, long size)
			=> position >= 0 && size >= 0 && size <= int.MaxValue && position <= stream.Length && size <= stream.Length - position;
	}
}
