/*
 * Protobuf message holding the repeated Commodity messages (field 1) and a 64-bit varint save time
 * (field 2). The message list is written unpacked, one entry per element.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableCommodityTracker : ProtoMessageBase<PersistableCommodityTracker>
	{
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public Commodity[] Commodities
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TimeOfLastSave
		{
			get;
			set;
		}
	}
}
