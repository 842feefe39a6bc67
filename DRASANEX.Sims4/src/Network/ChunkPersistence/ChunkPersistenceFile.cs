/*
 * Index of persisted chunks, kept as a repeated list of checksum and filename entries.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;

namespace DRASANEX.Sims4.Network.ChunkPersistence
{
    public class ChunkPersistenceFile : ProtoMessageBase<ChunkPersistenceFile>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public ChunkPersistenceEntry[] Entries
		{
			get;
			set;
		}
		
    }
}
