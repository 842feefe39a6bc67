/*
 * Reads blueprint files and splits out their parts. BlueprintFile reads an 8-byte header (type,
 * compressed size), accepts only type 1 and Snappy-decompresses the rest into Data. BlueprintModel
 * splits Data into an optional hash/version prefix, lazily decoded protobuf LotObjectList bytes,
 * and an architecture segment measured by BlueprintArchitecture. LDNB reads and writes a fixed
 * 40-byte tagged block, and LotArchitecture reads a similar header from a stream and builds an
 * id-keyed entry table. CollectResources merges object ids and resource keys from the lot object
 * list and the architecture tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRASANEX.Sims4.Network.LotTemplatePB;
using ProtoBuffer;
using Sims4.GameData.Component.Keys;
using Sims4.UserData.Compression;

namespace Sims4.UserData
{
	/// <summary>
	/// Fixed 40-byte block: a 4-byte ASCII tag, then nine 32-bit values read and written in the
	/// same order. The public names are shifted against the fields (version is _unk1, unk6 is
	/// _unk2, and so on).
	/// </summary>
	public class LDNB
	{
		private const string defaultFOURCC = "LDNB";
		private uint _unk1;
		private uint _unk2;
		private uint _unk3;
		private uint _unk4;
		private uint _unk5;
		private uint _unk6;
		private uint _unk7;
		private uint _unk8;
		private uint _unk9;

		public string FourCC	{ get { return defaultFOURCC; } }
		public uint version	{ get { return _unk1; } }
		public uint unk6	{ get { return _unk2; } }
		public uint unk7	{ get { return _unk3; } }
		public uint unk8	{ get { return _unk4; } }
		public uint unk9	{ get { return _unk5; } }
		public uint unk10	{ get { return _unk6; } }
		public uint unk11	{ get { return _unk7; } }
		public uint unk12	{ get { return _unk8; } }
		public uint unk13	{ get { return _unk9; } }

		/// <summary>
		/// Compares the tag before reading anything else; on a mismatch it throws with both tags in
		/// hex, and offset is left unchanged. On success offset moves forward 40 bytes.
		/// </summary>
		public void Parse( byte[] data, ref int offset )
		{
			// Check for (LDNB)
			byte[] fcc = new byte[4];
			Buffer.BlockCopy( data, offset, fcc, 0, 4 );
			if (System.Text.Encoding.ASCII.GetString( fcc, 0, 4 ) != defaultFOURCC)
				throw new InvalidDataException(string.Format("Expected 'LDNB' (0x{0}) but got (0x{1})", BitConverter.ToUInt32( System.Text.Encoding.ASCII.GetBytes( defaultFOURCC ), 0 ).ToString( "X8" ), BitConverter.ToUInt32( fcc, 0 ).ToString( "X8" ) ));
			offset += 4;
			_unk1 = BitConverter.ToUInt32( data, offset ); offset += 4;
			_unk2 = BitConverter.ToUInt32( data, offset ); offset += 4;
			_unk3 = BitConverter.ToUInt32( data, offset ); offset += 4;
			_unk4 = BitConverter.ToUInt32( data, offset ); offset += 4;
			_unk5 = BitConverter.ToUInt32( data, offset ); offset += 4;
			_unk6 = BitConverter.ToUInt32( data, offset ); offset += 4;
			_unk7 = BitConverter.ToUInt32( data, offset ); offset += 4;
			_unk8 = BitConverter.ToUInt32( data, offset ); offset += 4;
			_unk9 = BitConverter.ToUInt32( data, offset ); offset += 4;
		}

		public void Unparse( Stream output )
		{
			// The writer is created with leaveOpen true so disposing it does not close the
			// caller's stream, which BPArchitecture.Unparse keeps writing to.
			using (BinaryWriter write = new BinaryWriter( output, System.Text.Encoding.ASCII, true ))
			{
				// write the known assets
				write.Write( System.Text.Encoding.ASCII.GetBytes( defaultFOURCC ) );
				write.Write( _unk1 );
				write.Write( _unk2 );
				write.Write( _unk3 );
				write.Write( _unk4 );
				write.Write( _unk5 );
				write.Write( _unk6 );
				write.Write( _unk7 );
				write.Write( _unk8 );
				write.Write( _unk9 );
			}
		}
	}

	public class LotArchitecture
	{
		/// <summary>
		/// Immutable description of one table entry; the shorter constructor sets Reserved to 1.
		/// </summary>
		public class EntryIndex
		{
			public EntryIndex(ulong id, int index, long reserved, short offset, int length)
			{
				this.Id = id;
				this.Index = index;
				this.Reserved = reserved;
				this.Offset = offset;
				this.Length = length;
			}

			public EntryIndex(ulong id, int index, short offset, int length)
			{
				this.Id = id;
				this.Index = index;
				this.Reserved = 1;
				this.Offset = offset;
				this.Length = length;
			}

			public ulong Id { get; }
			public int Index { get; }
			public long Reserved { get; }
			public int Offset { get; }
			public int Length { get; }
		}

		/// <summary>
		/// Entries are looked up by Id; adding a second entry with an Id already present throws
		/// ArgumentException.
		/// </summary>
		public class EntryIndexCollection : System.Collections.ObjectModel.KeyedCollection<ulong, EntryIndex>
		{
			protected override ulong GetKeyForItem(EntryIndex item)
			{
				return item.Id;
			}
		}

		/// <summary>
		/// Holds the values in the order they follow the 4-byte signature.
		/// </summary>
		private struct Header
		{
			public string Signature;
			public int Version;
			public int Reserved1;
			public int Reserved2;
			public int EntryCount;
			public int TableOffset;
			public int TableUnkOffset;
			public int TableEntryOffset;
			public int TableEntryCount;
			public int TableIdsOffset;
		}
		private Header _header;

		public LotArchitecture(Stream architectureData)
		{
			this.Parse(architectureData);
		}

		private void Parse(Stream architectureData)
		{
			// leaveOpen true keeps the caller's stream open after parsing.
			using (var reader = new BinaryReader(architectureData, System.Text.Encoding.UTF8, true))
			{
				_header.Signature = System.Text.Encoding.ASCII.GetString( reader.ReadBytes(4), 0, 4 );
				if (_header.Signature != "LDNB")
				{
					throw new InvalidDataException( "Wrong signature, expected 'LDNB'." );
				}

				_header.Version = reader.ReadInt32();
				_header.Reserved1 = reader.ReadInt32();
				_header.Reserved2 = reader.ReadInt32();
				_header.EntryCount = reader.ReadInt32();
				_header.TableOffset = reader.ReadInt32();
				_header.TableUnkOffset = reader.ReadInt32();
				_header.TableEntryOffset = reader.ReadInt32();
				_header.TableEntryCount = reader.ReadInt32();
				_header.TableIdsOffset = reader.ReadInt32();

				ReadTables( reader );
			}
		}

		/// <summary>
		/// Reads the tables as consecutive byte runs whose lengths are differences of header
		/// values. It skips TableOffset bytes, then reads table0 up to TableIdsOffset, index1 up to
		/// TableUnkOffset, and data1 up to count * 8. A negative difference makes ReadBytes throw.
		/// </summary>
		private void ReadTables( BinaryReader r )
		{
			int count = this._header.EntryCount;

			r.ReadBytes(this._header.TableOffset);
			var table0 = r.ReadBytes(this._header.TableIdsOffset - this._header.TableOffset);
			var index1 = r.ReadBytes(this._header.TableUnkOffset - this._header.TableIdsOffset);
			var data1 = r.ReadBytes(count * 8 - this._header.TableUnkOffset);

			// Each index1 record is 12 bytes (8-byte id, 4-byte index), so this bounds the reads
			// from index1.
			if (count < 0 || count > index1.Length / 12)
				throw new InvalidDataException();

			var entries = this.Entries;
			for (int i = 0; i < count; i++)
			{
				// Offsets come from 16-bit slots in table0, and the length is the gap to the next
				// slot; e.g. slots 0, 24, 40 give entry 0 offset 0 length 24 and entry 1 offset 24
				// length 16.
				entries.Add(new EntryIndex(
					BitConverter.ToUInt64( index1, i * 12 + 0 ),					// object id
					BitConverter.ToInt32( index1, i * 12 + 8 ),					// index
					BitConverter.ToInt64( data1, i * 8 + 0 ),					// reserved??
					BitConverter.ToInt16( table0, i * 2 + 0 ),					// offset
					BitConverter.ToInt16( table0, i * 2 + 2 ) - BitConverter.ToInt16( table0, i * 2 + 0 ) // length
					));
			}
		}

		/// <summary>
		/// Loads the lot architecture table.
		/// </summary>
		/// <returns>The architecture.</returns>
		/// <param name="architectureData">The architecture data minus the 12byte prefix.</param>
		public static LotArchitecture Load(byte[] architectureData)
		{
			// Disposing the stream here is fine because the constructor reads everything it needs
			// before returning.
			using (var stream = new MemoryStream(architectureData))
			{
				return LotArchitecture.Load(stream);
			}
		}

		/// <summary>
		/// Loads the lot architecture table.
		/// </summary>
		/// <returns>The architecture.</returns>
		/// <param name="architectureData">The architecture data minus the 12byte prefix.</param>
		public static LotArchitecture Load(Stream architectureData)
		{
			return new LotArchitecture(architectureData);
		}

		public EntryIndexCollection Entries { get; } = new EntryIndexCollection();
		
		public byte[] Data { get; }

		public byte[] GetEntryData(EntryIndex entry)
		{
			byte[] data = new byte[entry.Length];
			Buffer.BlockCopy( data, entry.Offset, data, 0, entry.Length );
			return data;
		}
	}

	public class BlueprintFile
	{
		private IFileSource _filesource;
		private int _type;
		private byte[] _data;
		private BlueprintModel _model;

		public BlueprintFile(string filename)
		{
			_filesource = new FileNameSource( filename );
			Parse( filename );
		}

		public BlueprintFile(Stream stream)
		{
			Parse( stream );
		}

		public IFileSource FileSource => _filesource;
		public int Type => _type;
		public byte[] Data => _data;
		public BlueprintModel Model => _model;

		/// <summary>
		/// A size of -1 means the rest of the stream; the size is checked against the remaining
		/// bytes only when the stream can seek. A MemoryStream is decompressed from its underlying
		/// buffer at its current position without copying, and other streams are read into a
		/// temporary buffer first. The result is Snappy's success flag.
		/// </summary>
		private bool Decompress( Stream stream, int compressedSize, out byte[] output )
		{
			if (compressedSize == -1)
				compressedSize = (int)( stream.Length - stream.Position );

			if (compressedSize < 0 || (stream.CanSeek && compressedSize > stream.Length - stream.Position))
				throw new InvalidDataException();

			var mem = stream as MemoryStream;
			if (mem != null)
			{
				return Snappy.Decompress( mem.GetBuffer(), (int)mem.Position, compressedSize, out output );
			}
			else
			{
				var tempBuffer = new byte[compressedSize];
				stream.Read( tempBuffer, 0, compressedSize );
				return Snappy.Decompress( tempBuffer, out output );
			}
		}

		private void Parse(string filename)
		{
			// The share flags let other processes keep writing to or deleting the file while it is
			// read.
			using (var fileStream = new FileStream( filename, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete, 4096, FileOptions.SequentialScan ))
			{
				Parse(fileStream);
			}
		}

		private void Parse(Stream stream)
		{
			var readStream = stream;

			var temp = new byte[8];
			if (readStream.Read( temp, 0, 8 ) != 8)
				throw new InvalidDataException();

			// The header is two 32-bit values: the type, which must be exactly 1, and the
			// compressed size passed to Decompress.
			_type = BitConverter.ToInt32( temp, 0 );
			if (_type == 0x0)
				throw new NotSupportedException();
			if (_type != 0x1)
				throw new NotSupportedException();

			var uncompressedResult = Decompress( readStream, BitConverter.ToInt32( temp, 4 ), out _data );

			// If decompression fails, Model stays null.
			if (uncompressedResult)
			{
				_model = new BlueprintModel( this );
			}
		}

		public void UpdateData()
		{
			// Replaces Data with the array behind the model's Architecture segment, but only when
			// that segment has a positive offset and a different array; otherwise it throws
			// NotSupportedException.
			if (_model.Architecture.Offset > 0)
			{
				if (_model.Architecture.Array != _data)
				{
					_data = _model.Architecture.Array;
					return;
				}
			}

			throw new NotSupportedException();
		}
	}

	public class BlueprintModel : IBuildMetadataTemplateEx, IBuildMetadataTemplate
	{
		/// <summary>
		/// Raw protobuf bytes of the list, kept as a slice of the parsed buffer until LotObjectList
		/// is first read.
		/// </summary>
		private ArraySegment<byte> _lotObjectListMessage;
		private LotObjectList _lotObjectList;

		public BlueprintModel(BlueprintFile bpfile)
		{
			Parse( bpfile.Data, 0, bpfile.Data.Length );
		}

		public BlueprintModel(string filename)
		{
			var bpfile = new BlueprintFile( filename );
			Parse( bpfile.Data, 0, bpfile.Data.Length );
		}

		public BlueprintModel(byte[] bpdata, int offset = 0, int length = 0)
		{
			Parse( bpdata, offset, length );
		}
		
		public uint Hash { get; set; }

		public int Version { get; set; }

		public LotObjectList LotObjectList
		{
			get
			{
				// Decodes once and caches the result; with no raw bytes and no assigned list it
				// returns null.
				if ((_lotObjectList == null) && (_lotObjectListMessage.Count > 0))
				{
					_lotObjectList = ProtoFactory.CreateMessage<LotObjectList>( _lotObjectListMessage );
				}
				return _lotObjectList;
			}

			set
			{
				// Clearing the raw slice keeps a replaced list from being decoded again from stale
				// bytes; assigning the same instance changes nothing.
				if (_lotObjectList != value)
				{
					_lotObjectList = value;
					_lotObjectListMessage = new ArraySegment<byte>();
				}
			}
		}

		public ArraySegment<byte> Architecture { get; set; }
		byte[] IBuildMetadataTemplate.Architecture => Architecture.Array;

		public BlueprintArchitecture ArchitectureBlob { get; set; }

		/// <summary>
		/// With the prefix, the hash is read at pos (and therefore equals the marker), the version
		/// at pos + 4, the list size at pos + 8, and the list bytes start at pos + 12. Without it,
		/// the size is at pos and Version keeps its current value.
		/// </summary>
		private void Parse(byte[] data, int pos, int length = 0)
		{
			int i = pos;

			if (BitConverter.ToUInt32( data, i ) == 0xFEA1BAAD)
			{
				Hash = BitConverter.ToUInt32( data, i );
				Version = (int)BitConverter.ToUInt32( data, i + 4 );
				i += 8;
			}

			int size = BitConverter.ToInt32(data, i);
			i += 4;

			// A zero or negative size leaves the raw slice empty, so the getter has nothing to
			// decode.
			if (size > 0)
			{
				_lotObjectListMessage = new ArraySegment<byte>(data, i, size);
				i += size;
			}
			
			ArchitectureBlob = new BlueprintArchitecture();

			// BlueprintArchitecture.Parse returns how many bytes it consumed, and Architecture
			// covers exactly those bytes, starting after the list.
			int archiLenParsed = ArchitectureBlob.Parse( data, i, Version );
			Architecture = new ArraySegment<byte>( data, i, archiLenParsed );
		}

		public void UpdateData()
		{
			// Repoints Architecture to the LDNB data array while keeping its old offset and count;
			// it throws NotSupportedException unless that array has a positive offset and differs
			// from the current one.
			if (ArchitectureBlob.LDNB.Data.Offset > 0)
			{
				if (ArchitectureBlob.LDNB.Data.Array != Architecture.Array)
				{
					Architecture = new ArraySegment<byte>( ArchitectureBlob.LDNB.Data.Array, Architecture.Offset, Architecture.Count );
					return;
				}
			}

			throw new NotSupportedException();
		}

		/// <summary>
		/// Collect Resource Keys and Lot Object IDs
		/// </summary>
		public void CollectResources(out ulong[] buyId, out ResourceKey[] buildKeys)
		{
			// Missing tables count as empty; SortedSet removes duplicates across the three sources
			// and sorts the keys, and the empty key is dropped afterwards.
			var rkTable00 = ArchitectureBlob.LDNB.Tables.Table00.ResourceKeys ?? new ResourceKey[] { };
			var rkTable05A = ArchitectureBlob.LDNB.Tables.Table05.ResourceKeys1 ?? new BlueprintArchitecture.LDNBModel.ResourceKeyUsageModel[] { };
			var rkTable05B = ArchitectureBlob.LDNB.Tables.Table05.ResourceKeys2 ?? new BlueprintArchitecture.LDNBModel.ResourceKeyUsageModel[] { };

			var allBuildKeys = new SortedSet<ResourceKey>(rkTable00);
			allBuildKeys.UnionWith(rkTable05A.Select(k => k.Key));
			allBuildKeys.UnionWith(rkTable05B.Select(k => k.Key));
			allBuildKeys.Remove(ResourceKey.Empty);

			// Object definition ids from the model's list and from Table20's list are merged
			// without duplicates; a null list contributes nothing.
			var allLOT = new SortedSet<ulong>(LotObjectList?.LotObjects?.Select(k => k.ObjectDefGuid64) ?? Enumerable.Empty<ulong>());
			allLOT.UnionWith(ArchitectureBlob.LDNB.Tables.Table20.LotObjectList?.LotObjects?.Select(k => k.ObjectDefGuid64) ?? Enumerable.Empty<ulong>());

			buyId = allLOT.ToArray();
			buildKeys = allBuildKeys.ToArray();
		}
	}
}
