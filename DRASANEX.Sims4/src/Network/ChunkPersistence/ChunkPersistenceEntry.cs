/*
 * One persisted chunk entry that pairs a 32-bit checksum of the data with the name of the file it
 * is stored in.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.ChunkPersistence
{
    public class ChunkPersistenceEntry : ProtoMessageBase<ChunkPersistenceEntry>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_UINT32)]
		[DefaultValue(0)]
		public uint DataCRC
		{
			get;
			set;
		}
		
		/// <summary>
		/// Protobuf strings travel as a length prefix followed by UTF-8 bytes.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_STRING)]
		[DefaultValue(null)]
		public string FileName
		{
			get;
			set;
		}
		
    }
}
