/*
 * Protobuf message nested in PersistableRelationship as Knowledge. It holds packed lists of trait
 * and stat ids, a 32-bit trait count and two flags.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class SimKnowledge : ProtoMessageBase<SimKnowledge>
	{
		[ProtoMember(1, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] TraitIds
		{
			get;
			set;
		}

		/// <summary>
		/// Stored as its own field and not computed from TraitIds, so nothing here keeps the count
		/// and the list in step.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint NumTraits
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool KnowsCareer
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] Stats
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool KnowsMajor
		{
			get;
			set;
		}
	}
}
