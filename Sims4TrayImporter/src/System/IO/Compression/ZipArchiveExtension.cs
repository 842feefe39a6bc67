/*
 * Adds an entry to a framework ZipArchive in one call. The entry is created, given an optional
 * timestamp, and filled from a source stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace System.IO.Compression
{
	static class ZipArchiveExtension
	{
		public static void Write(this ZipArchive archive, string filename, Stream source, DateTime? modificationTime)
		{ 
			ZipArchiveEntry entry = archive.CreateEntry(filename);
			// A null time keeps the timestamp that CreateEntry assigned.
			if (modificationTime != null)
				entry.LastWriteTime = modificationTime.Value;
			// A null source leaves the new entry empty.
			if (source != null)
			{
				// Copying starts at the source's current position. Disposing the entry stream
				// completes the entry before another can be created.
				using (Stream stream = entry.Open())
					source.CopyTo(stream);
			}
		}

		/// <summary>
		/// Works the same as the first overload, but the entry is compressed at the given level
		/// instead of the archive's default.
		/// </summary>
		public static void Write(this ZipArchive archive, string filename, Stream source, DateTime? modificationTime, CompressionLevel compressionLevel)
		{
			ZipArchiveEntry entry = archive.CreateEntry(filename, compressionLevel);
			if (modificationTime != null)
				entry.LastWriteTime = modificationTime.Value;
			if (source != null)
			{
				using (Stream stream = entry.Open())
					source.CopyTo(stream);
			}
		}
	}
}
