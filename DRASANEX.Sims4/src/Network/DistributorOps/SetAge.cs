/*
 * Two small protobuf messages: SetSimAge carries a singular varint age, and SetSimAgeProgress
 * carries a progress value plus a nested localized tooltip message.
 */
using System;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetSimAge : ProtoMessageBase<SetSimAge> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint Age { get; set; }
	}
	public class SetSimAgeProgress : ProtoMessageBase<SetSimAgeProgress> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint Progress { get; set; }
		/// <summary>
		/// The declared default is null, so the tooltip is absent until assigned.
		/// </summary>
		[ProtoMember(2, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public LocalizedString AgingDisabledTooltip { get; set; }
	}
}
