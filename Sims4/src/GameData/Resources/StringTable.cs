using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Sims4.GameData.Resources
{
	/// <summary>
	/// Reads a string table resource (STBL, type 0x220557DA), version 5: "STBL", u16 version,
	/// u8 compressed flag, u64 entry count, 2 reserved bytes, u32 total string size, then per entry
	/// u32 key, u8 flags, u16 byte length and the string bytes (UTF-8 unless another encoding is
	/// given).
	/// </summary>
	public class StringTable
	{
		private const uint STBL = 0x4C425453;

		public Dictionary<uint, string> Entries { get; }

		public StringTable(Stream stream, Encoding encoding = null)
		{
			if (stream == null)
				throw new ArgumentNullException(nameof(stream));

			using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
			{
				if (reader.ReadUInt32() != STBL)
					throw new InvalidDataException("Not a string table (STBL) resource.");

				reader.ReadUInt16(); // version
				reader.ReadByte(); // compressed flag
				var count = reader.ReadUInt64();
				reader.ReadBytes(2); // reserved
				reader.ReadUInt32(); // total string size

				encoding = encoding ?? Encoding.UTF8;
				Entries = new Dictionary<uint, string>((int)Math.Min(count, 0x10000));
				for (ulong i = 0; i < count; i++)
				{
					var key = reader.ReadUInt32();
					reader.ReadByte(); // flags
					var length = reader.ReadUInt16();
					var bytes = reader.ReadBytes(length);
					if (bytes.Length != length)
						throw new EndOfStreamException();
					// a key that appears twice keeps its last string
					Entries[key] = encoding.GetString(bytes);
				}
			}
		}

		public static StringTable Open(Stream stream, Encoding encoding = null)
		{
			return new StringTable(stream, encoding);
		}
	}
}
