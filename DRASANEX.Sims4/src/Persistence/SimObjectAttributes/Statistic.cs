/*
 * Protobuf message that pairs a 64-bit name hash with a float value. PersistableStatisticsTracker
 * holds a repeated list of them.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class Statistic : ProtoMessageBase<Statistic>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong NameHash
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Single)]
		[DefaultValue(0f)]
		public float Value
		{
			get;
			set;
		}
	}
}
