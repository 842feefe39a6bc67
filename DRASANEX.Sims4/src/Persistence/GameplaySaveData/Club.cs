/*
 * Protobuf message describing one club: its identity, text, icon, leader, member lists, membership
 * criteria, conduct rules, uniforms and hangout choice. Fields 1 and 6 are required. The other
 * scalars declare defaults, and repeated fields map to arrays. Two nested enums give the outfit
 * and hangout modes stored in fields 19 and 22.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.Clubs;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class Club : ProtoMessageBase<Club>
	{
		/// <summary>
		/// Stored by numeric value: NoOutfit is 0, Style 1, Color 2 and OutfitOverride 3, so
		/// reordering the members changes what saved numbers mean.
		/// </summary>
		public enum ClubOutfitSetting
		{
			NoOutfit,
			Style,
			Color,
			OutfitOverride
		}

		/// <summary>
		/// NoHangout is 0, Venue 1 and Lot 2, so the declared default 0 of field 22 is NoHangout.
		/// </summary>
		public enum ClubHangoutSetting
		{
			NoHangout,
			Venue,
			Lot
		}

		/// <summary>
		/// One of the two required fields, with Leader. It is varint-encoded, whereas Leader and
		/// the member arrays use the fixed 8-byte encoding.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
		public ulong ClubId { get; set; }

		[ProtoMember(2, ValueTypes.String)]
		[DefaultValue(null)]
		public string Name { get; set; }

		[ProtoMember(3, ValueTypes.Message)]
		[DefaultValue(null)]
		public ResourceKey Icon { get; set; }

		[ProtoMember(4, ValueTypes.String)]
		[DefaultValue(null)]
		public string Description { get; set; }

		[ProtoMember(5, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool InviteOnly { get; set; }

		[ProtoMember(6, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
		public ulong Leader { get; set; }

		/// <summary>
		/// Packed Fixed64 array: all entries go in one length-delimited block at 8 bytes each, so
		/// three members take 24 bytes of payload.
		/// </summary>
		[ProtoMember(7, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] Members { get; set; }

		[ProtoMember(8, ValueTypes.Message)]
		[DefaultValue(null)]
		public ResourceKey VenueType { get; set; }

		[ProtoMember(9, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public ClubCriteria[] MembershipCriteria { get; set; }

		[ProtoMember(10, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public ClubConductRule[] ClubRules { get; set; }

		[ProtoMember(11, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint AssociatedColor { get; set; }

		[ProtoMember(12, ValueTypes.Message)]
		[DefaultValue(null)]
		public ResourceKey ClubSeed { get; set; }

		[ProtoMember(13, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public BucksData[] BucksData { get; set; }

		[ProtoMember(14, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint AssociatedStyle { get; set; }

		/// <summary>
		/// The four uniform slots are split by adult or child and by male or female. Each is an
		/// optional nested message defaulting to null.
		/// </summary>
		[ProtoMember(15, ValueTypes.Message)]
		[DefaultValue(null)]
		public MannequinSimData ClubUniformAdultMale { get; set; }

		[ProtoMember(16, ValueTypes.Message)]
		[DefaultValue(null)]
		public MannequinSimData ClubUniformChildMale { get; set; }

		[ProtoMember(17, ValueTypes.Message)]
		[DefaultValue(null)]
		public MannequinSimData ClubUniformAdultFemale { get; set; }

		[ProtoMember(18, ValueTypes.Message)]
		[DefaultValue(null)]
		public MannequinSimData ClubUniformChildFemale { get; set; }

		[ProtoMember(19, ValueTypes.Enum)]
		[DefaultValue(0)]
		public ClubOutfitSetting OutfitSetting { get; set; }

		[ProtoMember(20, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint MemberCap { get; set; }

		/// <summary>
		/// Uses the same packed 8-byte encoding as Members, kept under its own tag as a separate
		/// list.
		/// </summary>
		[ProtoMember(21, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] RecentMembers { get; set; }

		[ProtoMember(22, ValueTypes.Enum)]
		[DefaultValue(0)]
		public ClubHangoutSetting HangoutSetting { get; set; }

		[ProtoMember(23, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong HangoutZoneId { get; set; }
	}
}
