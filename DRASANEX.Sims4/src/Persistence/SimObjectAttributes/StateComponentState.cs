/*
 * Protobuf message that pairs a state name hash with a value name hash, both 64-bit varints.
 * PersistableStateComponent lists these pairs twice.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class StateComponentState : ProtoMessageBase<StateComponentState>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong StateNameHash
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong ValueNameHash
		{
			get;
			set;
		}
	}
}
