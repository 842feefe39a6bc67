/*
 * Describes the narrative service's save message. It keeps packed lists of active and completed
 * narrative ids and per-narrative records, each with an introduction flag and event-to-progression
 * pairs. It also keeps per-street lists of layer ids, plus street cleanup state made of a flag and
 * a packed list of streets.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class NarrativeProgressionData : ProtoMessageBase<NarrativeProgressionData>
	{
		#region Public Fields

		/// <summary>
		/// Event is a 32-bit varint while Progression is 64-bit, so event numbers above 4294967295
		/// do not fit.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint Event
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Progression
		{
			get; set;
		}

		#endregion Public Fields
	}

	public class NarrativeData : ProtoMessageBase<NarrativeData>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong NarrativeId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool IntroductionShown
		{
			get; set;
		}

		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Array)]
		public NarrativeProgressionData[] NarrativeProgressionEntries
		{
			get; set;
		}

		#endregion Public Fields
	}

	public class NarrativeLayerData : ProtoMessageBase<NarrativeLayerData>
	{
		#region Public Fields 

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong StreetId
		{
			get; set;
		}

		/// <summary>
		/// Packed encoding writes the whole layer list as one length-delimited block under field 2.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
		public ulong[] Layers
		{
			get; set;
		}

		#endregion Public Fields
	}

	public class PersistableNarrativeService : ProtoMessageBase<PersistableNarrativeService>
	{
		/// <summary>
		/// Sets StreetsNeedCleanup to true so a freshly built instance matches the
		/// DefaultValue(true) on that property. Without this line, the C# default of false would
		/// hold until the value is read from data or a caller sets it.
		/// </summary>
		public PersistableNarrativeService()
		{
			StreetsNeedCleanup = true;
		}

		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Array ,PackMode = ProtoPackMode.Packed)]
		public ulong[] ActiveNarratives
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
		public ulong[] CompletedNarratives
		{
			get; set;
		}

		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Array)]
		public NarrativeData[] Narratives
		{
			get; set;
		}

		[ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Array)]
		public NarrativeLayerData[] LayerData
		{
			get; set;
		}

		[ProtoMember(5, ValueTypes.Bool), DefaultValue(true)]
		public bool StreetsNeedCleanup
		{
			get; set;
		}

		[ProtoMember(6, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
		public ulong[] StreetsToCleanup
		{
			get; set;
		}

		#endregion Public Fields
	}
}
