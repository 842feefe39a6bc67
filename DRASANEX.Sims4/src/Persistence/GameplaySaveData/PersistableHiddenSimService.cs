/*
 * Describes the hidden sim service's save message. It is a repeated HiddenSimData list, and each
 * entry pairs a sim id with an away action id.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class HiddenSimData : ProtoMessageBase<HiddenSimData>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong SimId
		{
			get; set;
		}

		/// <summary>
		/// Both fields are plain varints, so a small id such as 5 costs one byte on the wire.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong AwayAction
		{
			get; set;
		}

		#endregion
	}

	public class PersistableHiddenSimService : ProtoMessageBase<PersistableHiddenSimService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
		public HiddenSimData[] HiddenSimData
		{
			get; set;
		}

		#endregion
	}
}
