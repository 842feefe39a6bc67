/*
 * Describes the lot decoration service's save message as a tree of nested messages. Each
 * LotDecorationSetting ties a zone to a list of DecorationState entries and an active decoration
 * state value. Each DecorationState lists DecoratedLocation pairs, each made of a location number
 * and a decoration id. Alongside the lot list sit per-holiday preset choices and per-world
 * decoration records.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class DecorationState : ProtoMessageBase<DecorationState>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong DecorationTypeId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public DecoratedLocation[] DecoratedLocations
		{
			get; set;
		}

		#endregion
	}

	public class LotDecorationSetting : ProtoMessageBase<LotDecorationSetting>
	{
		#region Public Properties

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public DecorationState[] DecorationStates
		{
			get; set;
		}

		[ProtoMember(3, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong ActiveDecorationState
		{
			get; set;
		}

		#endregion
	}

	public class DecoratedLocation : ProtoMessageBase<DecoratedLocation>
	{
		#region Public Fields

		/// <summary>
		/// Location is a 32-bit varint, unlike the 64-bit ids around it, so values above 4294967295
		/// cannot be stored here.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint Location
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Decoration
		{
			get; set;
		}

		#endregion
	}

	/// <summary>
	/// Maps one holiday id to one decoration preset id; a list of these forms HolidayPreferences.
	/// </summary>
	public class HolidayDecorationSetting : ProtoMessageBase<HolidayDecorationSetting>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Holiday
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong DecorationPreset
		{
			get; set;
		}

		#endregion
	}

	/// <summary>
	/// Pairs a world id with one 64-bit value, so each world needs its own entry in
	/// WorldDecorationsSet.
	/// </summary>
	public class WorldDecorationSetting : ProtoMessageBase<WorldDecorationSetting>
	{
		#region Public Properties

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong WorldId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong SetDecorations
		{
			get; set;
		}

		#endregion
	}

	public class PersistableLotDecorationService : ProtoMessageBase<PersistableLotDecorationService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
		public LotDecorationSetting[] LotDecorations
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public HolidayDecorationSetting[] HolidayPreferences
		{
			get; set;
		}

		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Array)]
		public WorldDecorationSetting[] WorldDecorationsSet
		{
			get; set;
		}

		#endregion
	}
}
