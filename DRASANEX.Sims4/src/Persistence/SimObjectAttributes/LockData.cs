/*
 * Protobuf message of 21 numbered fields that describes a lock through single 64-bit values, four
 * flags and packed lists of ids. Thirteen of the fourteen 64-bit fields use the Fixed64 wire type,
 * which takes eight bytes whatever the value. ThresholdValue instead uses a UInt64 varint, and
 * MatchType, ThresholdComparison and CreatureTypes use UInt32 varints. Every repeated field is
 * packed, so each list is written as one length-delimited block.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class LockData : ProtoMessageBase<LockData>
	{
		/// <summary>
		/// The numbers 1 to 21 name each value on the wire. Renumbering a field or changing its
		/// wire type breaks reading of data written with the old layout.
		/// </summary>
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong LockType
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong Priority
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong Sides
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool ExceptActor
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool ExceptHousehold
		{
			get;
			set;
		}

		/// <summary>
		/// In a packed Fixed64 list, n ids take 8*n bytes of payload plus a tag and a length
		/// prefix. For example, three excepted sim ids take 24 bytes of payload.
		/// </summary>
		[ProtoMember(6, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] ExceptionSimIds
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong ParticipantEnum
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] SituationJobs
		{
			get;
			set;
		}

		[ProtoMember(9, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] RoleTags
		{
			get;
			set;
		}

		[ProtoMember(10, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool Negate
		{
			get;
			set;
		}

		[ProtoMember(11, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool ExceptRetailEmployee
		{
			get;
			set;
		}

		[ProtoMember(12, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] LockedSimIds
		{
			get;
			set;
		}

		[ProtoMember(13, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong Gender
		{
			get;
			set;
		}

		[ProtoMember(14, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] Ages
		{
			get;
			set;
		}

		[ProtoMember(15, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] Species
		{
			get;
			set;
		}

		[ProtoMember(16, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint MatchType
		{
			get;
			set;
		}

		[ProtoMember(17, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong RankedStatId
		{
			get;
			set;
		}

		/// <summary>
		/// This is the one 64-bit field here encoded as a varint rather than Fixed64, so small
		/// values shrink: a threshold of 5 takes one byte instead of eight.
		/// </summary>
		[ProtoMember(18, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong ThresholdValue
		{
			get;
			set;
		}

		[ProtoMember(19, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint ThresholdComparison
		{
			get;
			set;
		}

		[ProtoMember(20, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] BuffIds
		{
			get;
			set;
		}

		/// <summary>
		/// This is the only repeated field of 32-bit varints. Every other list in this message is
		/// packed Fixed64.
		/// </summary>
		[ProtoMember(21, ValueTypes.UInt32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public uint[] CreatureTypes
		{
			get;
			set;
		}
	}
}
