/*
 * Declares the protobuf messages that hold per-account save data, with AccountData as the root.
 * AccountData nests repeated EntitlementData records, one UiOptionsData, a GameplayAccountData
 * message and repeated UiDialogMessage notifications, while GameContentData and
 * NotificationSaveData stand as separate messages. Each ProtoMember attribute fixes a property's
 * field number and wire type, so those numbers, not the property names, decide how stored bytes
 * map back to members.
 */
using DRASANEX.Sims4.Network.Dialog;
using DRASANEX.Sims4.Persistence.GameplaySaveData;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.FileSerialization
{
	public class EntitlementData : ProtoMessageBase<EntitlementData>
	{
		/// <summary>
		/// The only Required member of this message, so it carries no DefaultValue; the other three
		/// are optional, with declared defaults of null or zero.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
		public ulong TransactionId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Bytes)]
		[DefaultValue(null)]
		public byte[] Payload
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong InitiationTime
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CompletionTime
		{
			get;
			set;
		}
	}
	public class GameContentData : ProtoMessageBase<GameContentData>
	{
		/// <summary>
		/// Packed, so every id is written in one length-delimited record under a single tag rather
		/// than one tagged entry per element.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public uint[] RequiredPackIds
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public uint[] CdsPatchBaseChangelists
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool CdsContentPatchMounted
		{
			get;
			set;
		}
	}
	public class UiOptionsData : ProtoMessageBase<UiOptionsData>
	{
		/// <summary>
		/// DefaultValue only describes the default to the serializer and assigns nothing, so this
		/// line is what makes a new instance start with IsNewGame true instead of false.
		/// </summary>
		public UiOptionsData()
		{
			this.IsNewGame = true;
		}

		[ProtoMember(1, ValueTypes.Bool)]
		[DefaultValue(true)]
		public bool IsNewGame
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool WasNotificationAlertShown
		{
			get;
			set;
		}
	}
	public class AccountData : ProtoMessageBase<AccountData>
	{
		/// <summary>
		/// Fixed64 always takes eight bytes, whereas the varint UInt64 members grow with the value:
		/// 300 costs two bytes as a varint but eight here.
		/// </summary>
		[ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
		public ulong NucleusId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.String, Kind = LabelKinds.Required)]
		public string PersonaName
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.String)]
		[DefaultValue(null)]
		public string Email
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Created
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong LastLogin
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public EntitlementData[] Entitlements
		{
			get;
			set;
		}

		[ProtoMember(9, ValueTypes.Message)]
		[DefaultValue(null)]
		public UiOptionsData UiOptions
		{
			get;
			set;
		}

		[ProtoMember(10, ValueTypes.String)]
		[DefaultValue(null)]
		public string ClientVersion
		{
			get;
			set;
		}

		[ProtoMember(12, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong SaveSlotId
		{
			get;
			set;
		}

		[ProtoMember(14, ValueTypes.Message)]
		[DefaultValue(null)]
		public GameplayAccountData GameplayAccountData
		{
			get;
			set;
		}

		[ProtoMember(16, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public UiDialogMessage[] GameNotification
		{
			get;
			set;
		}

		[ProtoMember(17, ValueTypes.String)]
		[DefaultValue(null)]
		public string ClientVersionAtCreation
		{
			get;
			set;
		}

		[ProtoMember(18, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong NumberOfSaves
		{
			get;
			set;
		}

		[ProtoMember(19, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong NumberOfSavesMods
		{
			get;
			set;
		}

		[ProtoMember(20, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong NumberOfSavesScriptMods
		{
			get;
			set;
		}
	}
	/// <summary>
	/// Carries the same UiDialogMessage list as AccountData.GameNotification, but under field 1
	/// instead of 16, so the bytes of one message do not decode as the other.
	/// </summary>
	public class NotificationSaveData : ProtoMessageBase<NotificationSaveData>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public UiDialogMessage[] GameNotification
		{
			get;
			set;
		}
	}
}
