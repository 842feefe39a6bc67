/*
 * Protobuf message that pairs one 64-bit id (field 1) with a packed list of 64-bit ids (field 2).
 * PersistableRelationship keeps a repeated list of them.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class BitAddedBuffList : ProtoMessageBase<BitAddedBuffList>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong BitId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] BuffIds
		{
			get;
			set;
		}
	}
}
