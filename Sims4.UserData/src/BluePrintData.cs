/*
 * Splits a blueprint buffer into an optional 8-byte prefix, a length-prefixed protobuf
 * LotObjectList and the remaining architecture bytes, and Save joins them back. Load detects the
 * prefix from the first 4 bytes, while Save decides from the low 32 bits of Unknown, so a loaded
 * instance is written back with the same layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using DRASANEX.Sims4.Network.LotTemplatePB;
using ProtoBuffer;

namespace Sims4.UserData
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BluePrintData : IBuildMetadataTemplate
	{
		[Obsolete]
		public ulong Unknown { get; set; }
		public uint Hash => (uint)Unknown;
		/// <summary>
		/// Unknown packs the hash in its low 32 bits and the version in its high 32 bits, as read
		/// from the first 8 bytes.
		/// </summary>
		public int Version => (int)((Unknown & 0xFFFFFFFF00000000U) >> 32);
		public LotObjectList LotObjectList { get; set; }
		public byte[] Architecture { get; set; }

		public void Load(byte[] data)
		{
			var listLength = BitConverter.ToInt32( data, 0 );

			int offset;

			if (listLength == unchecked((int)0xFEA1BAAD))
			{
				Unknown = BitConverter.ToUInt64(data, 0);
				listLength = BitConverter.ToInt32(data, 8);
				offset = 12;
			}
			else
			{
				offset = 4;
			}

			if (listLength < 0 || listLength > data.Length - offset)
				throw new InvalidDataException();

			// The list is decoded only when its first byte is a protobuf tag for field 1 as a
			// varint (0x08) or field 2 as length-delimited (0x12); otherwise LotObjectList is left
			// unchanged, but its bytes are still skipped.
			if (data[offset] == 0x08 || data[offset] == 0x12)
			{
				using (var stream = new MemoryStream( data, offset, listLength ))
				{
					LotObjectList = ProtoFactory.CreateMessage<LotObjectList>( stream );
				}
			}

			offset += listLength;
			var architecture = new byte[data.Length - offset];
			Buffer.BlockCopy( data, offset, architecture, 0, architecture.Length );
			Architecture = architecture;
		}

		public void Save(Stream output)
		{
			using (var data = new MemoryStream())
			{
				var listWrittenLength = 0;

				if ((Unknown & 0x00000000FFFFFFFF) == 0xFEA1BAAD)
				{
					data.Write( BitConverter.GetBytes( Unknown ), 0, 8 );
					listWrittenLength += 8;
				}

				if (LotObjectList != null)
				{
					var protoStream = ProtoFactory.CreateStream( LotObjectList );
					protoStream.Position = 0;
					// Writes the same 4-byte length prefix Load reads; a null list is written as
					// length 0 so the architecture bytes start right after it.
					data.Write( BitConverter.GetBytes( (int)protoStream.Length ), 0, 4 );

					protoStream.CopyTo( data );
				}
				else
				{
					data.Write( BitConverter.GetBytes( 0 ), 0, 4 );
				}

				data.Write( Architecture, 0, Architecture.Length);

				data.Position = 0;
				data.CopyTo( output );
			}
		}
	}
}
