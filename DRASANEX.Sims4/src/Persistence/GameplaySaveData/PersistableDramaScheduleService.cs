/*
 * Protobuf message for the drama scheduler's saved state. It holds lists of scheduled and running
 * nodes, completion records per node and per cooldown group, and packed id lists for permanent
 * cooldowns and used startup buckets.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableDramaScheduleService : ProtoMessageBase<PersistableDramaScheduleService>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableDramaNode[] DramaNodes { get; set; }

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public CooldownDramaNode[] CooldownNodes { get; set; }

		/// <summary>
		/// Uses the same PersistableDramaNode type as DramaNodes, under its own tag, so the two
		/// lists stay apart when read back.
		/// </summary>
		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableDramaNode[] RunningNodes { get; set; }

		[ProtoMember(4, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] DramaNodesOnPermanentCooldown { get; set; }

		[ProtoMember(5, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] StartupDramaNodeBucketsUsed { get; set; }

		[ProtoMember(6, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public DramaNodeCooldownGroup[] CooldownGroups { get; set; }

		[ProtoMember(7, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] CooldownGroupsOnPermanentCooldown { get; set; }
	}
}
