/*
 * Protobuf header holding only a uint64 blueprint id as field 1, with no Index field unlike the
 * blueprint and lot headers.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.ChunkHeaders
{
    /// <summary>
    /// Neighborhood header, with only the blueprint id.
    /// </summary>
    public class NeighborhoodThumbnailChunkPackageHeader : ProtoMessageBase<NeighborhoodThumbnailChunkPackageHeader>
    {
		/// <summary>
		/// A varint, so small ids take fewer bytes; 0 is not written.
		/// </summary>
		[ProtoMember(1, ValueType=ValueTypes.TYPE_UINT64)]
		[DefaultValue(0)]
		public ulong BlueprintID
		{
			get;
			set;
		}
		
    }
}
