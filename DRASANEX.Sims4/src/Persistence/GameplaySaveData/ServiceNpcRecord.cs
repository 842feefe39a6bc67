/*
 * Protobuf message recording one service type's hire state. It holds lists of preferred and fired
 * sim ids, hired and recurring flags, and the start and finish times of the last service. It also
 * holds a user-specified data id with its selections and counts, and the hiring sim.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class ServiceNpcRecord : ProtoMessageBase<ServiceNpcRecord>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong ServiceType { get; set; }

		/// <summary>
		/// Packed Fixed64 lists at 8 bytes per id, whereas the selection lists below use packed
		/// varints.
		/// </summary>
		[ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] PreferredSimIds { get; set; }

		[ProtoMember(3, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] FiredSimIds { get; set; }

		[ProtoMember(4, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool Hired { get; set; }

		[ProtoMember(5, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TimeLastStartedService { get; set; }

		[ProtoMember(6, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool Recurring { get; set; }

		[ProtoMember(7, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TimeLastFinishedService { get; set; }

		[ProtoMember(8, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong UserSpecifiedDataId { get; set; }

		/// <summary>
		/// Stored as two independent packed varint lists. Nothing in this class requires them to
		/// have equal length.
		/// </summary>
		[ProtoMember(9, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] UserSpecifiedDataSelection { get; set; }

		[ProtoMember(10, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] UserSpecifiedDataSelectionCount { get; set; }

		[ProtoMember(11, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong HiringSimId { get; set; }
	}
}
