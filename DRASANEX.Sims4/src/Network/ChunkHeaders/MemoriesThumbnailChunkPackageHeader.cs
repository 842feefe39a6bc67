/*
 * Header for a memory thumbnail: the memory id, a packed list of Sim ids, a household id and a
 * favorite flag.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.ChunkHeaders
{
    public class MemoriesThumbnailChunkPackageHeader : ProtoMessageBase<MemoriesThumbnailChunkPackageHeader>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_UINT64)]
		[DefaultValue(0)]
		public ulong MemoryId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Packed varint list: ids 1, 2 and 3 go out as one field-2 tag, a length of 3 and three
		/// one-byte values.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_UINT64, Kind=LabelKinds.label_repeated, PackMode=ProtoPackMode.PACKED)]
		public ulong[] SimIds
		{
			get;
			set;
		}
		
		[ProtoMember(3, ValueType=ValueTypes.TYPE_UINT64)]
		[DefaultValue(0)]
		public ulong HouseholdId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Bool, one varint byte: 0 for false, 1 for true.
		/// </summary>
		[ProtoMember(4, ValueType=ValueTypes.TYPE_BOOL)]
		[DefaultValue(false)]
		public bool Favorite
		{
			get;
			set;
		}
		
    }
}
