/*
 * Header for one chunk of a lot thumbnail, made of a 64-bit id and a chunk index.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.ChunkHeaders
{
    public class LotThumbnailChunkPackageHeader : ProtoMessageBase<LotThumbnailChunkPackageHeader>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_UINT64)]
		[DefaultValue(0)]
		public ulong BlueprintID
		{
			get;
			set;
		}
		
		/// <summary>
		/// Uses the same field numbers and types as the blueprint header, so a byte-for-byte
		/// identical header decodes as either type.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_UINT32)]
		[DefaultValue(0)]
		public uint Index
		{
			get;
			set;
		}
		
    }
}
