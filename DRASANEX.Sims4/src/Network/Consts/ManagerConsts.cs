/*
 * Declares message shapes for naming game objects. ManagerObjectId pairs a ManagerIds value with a
 * 64-bit object id, OperationChannel wraps one such id with a 32-bit mask, and DefinitionGeoPair
 * pairs a definition id with two optional hashes. The types only hold data and need no call order.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Consts
{
	public class ManagerObjectId : ProtoMessageBase<ManagerObjectId>
	{
		[ProtoMember(1, (ValueTypes)14, Kind = (LabelKinds)2)]
		public ManagerIds ManagerId
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)4, Kind = (LabelKinds)2)]
		public ulong ObjectId
		{
			get;
			set;
		}
	}

	public class DefinitionGeoPair : ProtoMessageBase<DefinitionGeoPair>
	{
		[ProtoMember(1, (ValueTypes)4, Kind = (LabelKinds)2)]
		public ulong DefinitionId
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint GeoStateHash
		{
			get;
			set;
		}

		[ProtoMember(3, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint MaterialHash
		{
			get;
			set;
		}
	}

	public class OperationChannel : ProtoMessageBase<OperationChannel>
	{
		[ProtoMember(1, (ValueTypes)11, Kind = (LabelKinds)2)]
		public ManagerObjectId Id
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)7)]
		[System.ComponentModel.DefaultValue(4294967295L)]
		public uint Mask
		{
			get;
			set;
		}

		/// <summary>
		/// DefaultValue on Mask only declares a default. This constructor is what makes a new
		/// channel start with all 32 bits set (uint.MaxValue, 4294967295) instead of 0.
		/// </summary>
		public OperationChannel()
		{
			Mask = uint.MaxValue;
		}
	}
}
