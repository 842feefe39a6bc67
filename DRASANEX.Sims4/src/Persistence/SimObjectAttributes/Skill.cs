/*
 * Protobuf message for one entry in PersistableSkillTracker: a 64-bit name hash, a float value, a
 * flag and a 64-bit time of last change. Fields 1 and 2 match Commodity and Statistic, but the
 * time sits at 4 rather than Commodity's 5.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class Skill : ProtoMessageBase<Skill>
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

		[ProtoMember(3, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool Level0BufferFull
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TimeOfLastValueChange
		{
			get;
			set;
		}
	}
}
