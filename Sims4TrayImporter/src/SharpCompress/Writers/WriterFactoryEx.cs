/*
 * Opens a SharpCompress zip writer for a stream, taking the framework's System.IO.Compression
 * level and mapping it onto SharpCompress's Deflate levels. The two methods share the same mapping
 * and differ only in whether Zip64 records are requested.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using SharpCompress;
using SharpCompress.Common;
using SharpCompress.Writers;
using SharpCompress.Writers.Zip;
using ZipArchive = SharpCompress.Archives.Zip.ZipArchive;

namespace SharpCompress.Writers
{
	static class WriterFactoryEx
	{
		public static IWriter OpenZip(Stream stream, bool leaveOpen, CompressionLevel compressionLevel)
		{
			// Fastest maps to BestSpeed and Optimal maps to BestCompression; any other value, such
			// as NoCompression, falls to the default branch.
			SharpCompress.Compressors.Deflate.CompressionLevel sccl;
			switch (compressionLevel)
			{
				case CompressionLevel.Fastest:
				{
					sccl = SharpCompress.Compressors.Deflate.CompressionLevel.BestSpeed;
					break;
				}
				case CompressionLevel.Optimal:
				{
					sccl = SharpCompress.Compressors.Deflate.CompressionLevel.BestCompression;
					break;
				}
				// This branch still uses Deflate as the method, just at level None.
				default:
				{
					sccl = SharpCompress.Compressors.Deflate.CompressionLevel.None;
					break;
				}
			}
			// With leaveOpen true, disposing the writer leaves the caller's stream open, so the
			// caller stays responsible for closing it.
			return WriterFactory.Open(stream, ArchiveType.Zip, new ZipWriterOptions(CompressionType.Deflate) { LeaveStreamOpen = leaveOpen, DeflateCompressionLevel = sccl });
		}

		/// <summary>
		/// Same level mapping as OpenZip, but entries use Deflate and Zip64 records, which lift
		/// the 4 GB and 65535-entry limits of plain zip.
		/// </summary>
		public static IWriter OpenZip64(Stream stream, bool leaveOpen, CompressionLevel compressionLevel)
		{
			// This is a copy of the mapping in OpenZip, so a change to one should be made to both.
			SharpCompress.Compressors.Deflate.CompressionLevel sccl;
			switch (compressionLevel)
			{
				case CompressionLevel.Fastest:
				{
					sccl = SharpCompress.Compressors.Deflate.CompressionLevel.BestSpeed;
					break;
				}
				case CompressionLevel.Optimal:
				{
					sccl = SharpCompress.Compressors.Deflate.CompressionLevel.BestCompression;
					break;
				}
				default:
				{
					sccl = SharpCompress.Compressors.Deflate.CompressionLevel.None;
					break;
				}
			}
			return WriterFactory.Open(stream, ArchiveType.Zip, new ZipWriterOptions(CompressionType.Deflate) { LeaveStreamOpen = leaveOpen, DeflateCompressionLevel = sccl, UseZip64 = true });
		}
	}
}
