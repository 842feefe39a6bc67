/*
 * Parses and rebuilds the architecture byte block as a fixed sequence of sections. When the low 32
 * bits of the check value equal the marker, an object ID list comes first, and an embedded image
 * list follows it if the high 32 bits are above 1. Next come an LDNB block, a resource key list, a
 * 32-bit value, a one-byte-counted run of 92-byte records, and any leftover bytes. Parse walks one
 * cursor through the array to fill the fields, and Unparse writes the same fields back in the same
 * order. Both calls need the same check value for the layouts to match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace Sims4.UserData
{
	public class BPArchitecture
	{
		private BPObjectCatalogIDList _objectIDList;
		private BPEmbeddedImageList _embeddedImageList;
		private LDNB _unk4_LDNB;
		private ResourceKeyList _resourceKeys2;
		private uint _unk15;
		private byte _unk17count;
		private List<byte[]> _unk17;
		private byte[] _reserved;

		public BPObjectCatalogIDList	ObjectIDList		{ get { return _objectIDList;		} set { _objectIDList = value;		} }
		public BPEmbeddedImageList		EmbeddedImageList	{ get { return _embeddedImageList;	} set { _embeddedImageList = value;	} }
		public LDNB						unk4_LDNB			{ get { return _unk4_LDNB;			} set { _unk4_LDNB = value;			} }
		public ResourceKeyList			ResourceKeys2		{ get { return _resourceKeys2;		} set { _resourceKeys2 = value;		} }
		public uint						unk15				{ get { return _unk15;				} set { _unk15 = value;				} }
		public byte						unk17count			{ get { return _unk17count;			} set { _unk17count = value;		} }
		public List<byte[]>				unk17				{ get { return _unk17;				} set { _unk17 = value;				} }
		public byte[]					reserved			{ get { return _reserved;			} set { _reserved = value;			} }

		/// <summary>
		/// Advances the single cursor i through data section by section, so every read depends on
		/// the sizes of the sections before it; check selects which leading sections exist.
		/// </summary>
		public void Parse( ulong check, byte[] data )
		{
			int i = 0;

			if ((check & 0xFFFFFFFF) == 0xFEA1BAAD)
			{
				_objectIDList = new BPObjectCatalogIDList();
				_objectIDList._version = BitConverter.ToUInt32( data, i ); i += 4;
				_objectIDList._count = BitConverter.ToUInt32( data, i ); i += 4;
				// Each ID entry is two 64-bit values (16 bytes), so a count above remaining bytes
				// / 16 is rejected before allocating; e.g. 100 bytes left allows at most 6
				// entries.
				if (_objectIDList._count > (uint)((data.Length - i) / 16))
					throw new InvalidDataException();
				_objectIDList._ids = new BPObjectCatalogID[_objectIDList._count];

				for (int j = 0; j < (long)_objectIDList._count; j++)
				{
					_objectIDList._ids[j]._id = BitConverter.ToUInt64( data, i );
					_objectIDList._ids[j]._fallback_id = BitConverter.ToUInt64( data, i + 8 );
					i += 16;
				}

				// The upper 32 bits of check act as a version; the image list is only present from
				// 2 upward, and Unparse uses the same test.
				if (((check >> 32) & 0xFFFFFFFF) > 1)
				{
					_embeddedImageList = new BPEmbeddedImageList();
					_embeddedImageList._count = BitConverter.ToUInt32( data, i ); i += 4;
					// Twelve bytes is the smallest image record (8-byte id plus 4-byte size),
					// which bounds the count; each image's own byte size is checked again below
					// before copying.
					if (_embeddedImageList._count > (uint)((data.Length - i) / 12))
						throw new InvalidDataException();
					_embeddedImageList._images = new BPEmbeddedImage[_embeddedImageList._count];

					for (int j = 0; j < (long)_embeddedImageList._count; j++)
					{
						_embeddedImageList._images[j]._id = BitConverter.ToUInt64( data, i ); i += 8;

						var uintSize = BitConverter.ToUInt32( data, i ); i += 4;
						// Keeps the Array.Copy inside data; a size of exactly the remaining length
						// is allowed and leaves i at the end.
						if (uintSize > (uint)(data.Length - i))
							throw new InvalidDataException();
						_embeddedImageList._images[j]._data_size = uintSize;
						_embeddedImageList._images[j]._image_data = new byte[uintSize];
						Array.Copy( data, i, _embeddedImageList._images[j]._image_data, 0, uintSize );
						i += (int)uintSize;
					}
				}
			}

			// parse the unkonw LDNB block.
			_unk4_LDNB = new LDNB();
			// Consumes 40 bytes (4-byte tag plus nine 32-bit values) and throws
			// InvalidDataException if the tag does not match.
			_unk4_LDNB.Parse( data, ref i );

			// parse a ResourceKeyList.
			int rkCount = BitConverter.ToInt32( data, i );
			i += 4;
			// Each key is 16 bytes (type 4, group 4, instance 8); negative counts and counts
			// larger than the remaining bytes allow are rejected.
			if (rkCount < 0 || rkCount > (data.Length - i) / 16)
				throw new InvalidDataException();
			_resourceKeys2 = new ResourceKeyList();
			_resourceKeys2.ResourceKeys = new ResourceKey[rkCount];
			for(int j=0; j < rkCount; j++)
			{
				_resourceKeys2.ResourceKeys[j] = new ResourceKey(
					BitConverter.ToUInt32( data, i + 0 ),	// type
					BitConverter.ToUInt32( data, i + 4 ),	// group
					BitConverter.ToUInt64( data, i + 8 )	// instance
					);
				i += 16;
			}

			_unk15 = BitConverter.ToUInt32( data, i ); i += 4;

			// The count is a single byte, so 0 to 255 records of exactly 92 bytes follow.
			_unk17count = data[i++];
			_unk17 = new List<byte[]>( _unk17count );
			for (int j = 0; j < _unk17count; j++)
			{
				var arr = new byte[92];
				Buffer.BlockCopy( data, i, arr, 0, 92 );
				i += 92;

				_unk17.Add( arr );
			}

			// this would be preserved even in old versions
			if (i < data.Length)
			{
				// Bytes after the known sections are kept verbatim so Unparse can append them
				// unchanged; if none remain, _reserved is left as it was (null on a new instance).
				_reserved = new byte[data.Length - i];
				Buffer.BlockCopy( data, i, _reserved, 0, _reserved.Length );
			}
		}

		/// <summary>
		/// Writes the sections in Parse order; ObjectIDList, EmbeddedImageList (when check selects
		/// them) and ResourceKeys2 must be set, and each stored count must not exceed its array
		/// length, since the loops index the arrays by those counts.
		/// </summary>
		public byte[] Unparse( ulong check )
		{
			byte[] arr;

			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter write = new BinaryWriter( stream ))
				{
					// some memory block at the beginning of the architecture data
					if ((check & 0xFFFFFFFF) == 0xFEA1BAAD)
					{
						write.Write( _objectIDList._version );
						write.Write( _objectIDList._count );

						for (int i = 0; i < (long)_objectIDList._count; i++)
						{
							write.Write( _objectIDList._ids[i]._id );
							write.Write( _objectIDList._ids[i]._fallback_id );
						}

						if (((check >> 32) & 0xFFFFFFFF) > 1)
						{
							write.Write( _embeddedImageList._count );

							for (int i = 0; i < (long)_embeddedImageList._count; i++)
							{
								write.Write( _embeddedImageList._images[i]._id );
								write.Write( _embeddedImageList._images[i]._data_size );
								// _data_size is written from the field but the bytes from the
								// array, so the two must agree or a later Parse will misread every
								// following image.
								write.Write( _embeddedImageList._images[i]._image_data );
							}
						}
					}

					// write the unknown LDNB block
					if (_unk4_LDNB == null)
						_unk4_LDNB = new LDNB();
					// A missing LDNB block is replaced by one with all values zero. Its writer
					// leaves the stream open, so the writes below continue after its 40 bytes.
					_unk4_LDNB.Unparse( stream );

					// write the known assets
					int rkCount = _resourceKeys2.ResourceKeys.Length;
					write.Write( rkCount );
					for (int i = 0; i < rkCount; i++)
					{
						write.Write( _resourceKeys2.ResourceKeys[i].Type );
						write.Write( _resourceKeys2.ResourceKeys[i].Group );
						write.Write( _resourceKeys2.ResourceKeys[i].Instance );
					}

					write.Write( _unk15 );

					// Only the first _unk17count arrays are written, each at its own length, so
					// records must stay 92 bytes for Parse to read them back.
					write.Write( _unk17count );
					for (int i = 0; i < _unk17count; i++)
					{
						write.Write( _unk17[i] );
					}

					// this would be preserved even in old versions
					if (_reserved != null && _reserved.Length != 0)
						write.Write( _reserved );

					// return the final data
					int length = (int)stream.Length;
					arr = new byte[length];
					stream.Position = 0;
					// Position is reset because the writes left it at the end of the stream.
					stream.Read( arr, 0, length );
				}
			}

			return arr;
		}
	}
}
