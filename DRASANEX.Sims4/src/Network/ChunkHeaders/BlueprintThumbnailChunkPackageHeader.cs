/*
 * Header for one chunk of a blueprint thumbnail, giving the blueprint id and the chunk's index.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.ChunkHeaders
{
    public class BlueprintThumbnailChunkPackageHeader : ProtoMessageBase<BlueprintThumbnailChunkPackageHeader>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_UINT64)]
		[DefaultValue(0)]
		public ulong BlueprintID
		{
			get;
			set;
		}
		
		/// <summary>
		/// A uint32 varint, so a chunk index such as 200 takes two bytes.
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
