/*
 * Protobuf message that pairs a 64-bit bit id hash with a float elapsed time.
 * PersistableRelationship keeps a repeated list of them as Timeouts.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class Timeout : ProtoMessageBase<Timeout>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TimeoutBitIdHash
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Single)]
		[DefaultValue(0f)]
		public float ElapsedTime
		{
			get;
			set;
		}
	}
}
