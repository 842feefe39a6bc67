/*
 * Declares the protocol-buffer message contracts for in-game dialogs. UiDialogMessage describes
 * one dialog: its text, icons, styles, a repeated list of UiDialogChoiceMessage entries and a list
 * of text inputs. UiDialogResponseMessage and UiDialogCloseRequest refer back to a dialog through
 * a ulong DialogId. Each class derives from ProtoMessageBase with itself as the type argument and
 * holds data only. Every property is tied by ProtoMember to a numbered wire field, which fixes its
 * tag and value type and whether it is required or repeated.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Commands;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.Social;
using DRASANEX.Sims4.Network.UI;

namespace DRASANEX.Sims4.Network.Dialog
{
    /// <summary>
    /// One selectable option within a dialog. ChoiceId is the only required field; the text, the
    /// request kind and the four argument sub-messages are all optional. Nothing in this class ties
    /// a UiRequest value to a particular argument field, so any combination can be set, and the
    /// reader decides which arguments apply.
    /// </summary>
    public class UiDialogChoiceMessage : ProtoMessageBase<UiDialogChoiceMessage>
    {
        /// <summary>
        /// The numbers are what travel on the wire, so members can be renamed freely, but
        /// renumbering one changes how already encoded choices are read. Zero is NoRequest, which
        /// matches the property's declared default.
        /// </summary>
        public enum UiDialogChoiceUiRequest
        {
            NoRequest = 0,
            ShowLessons = 1,
            ShowAchievements = 2,
            ShowGalleryItem = 3,
            ShowFamilyInventory = 4,
            ShowSkillPanel = 5,
            ShowSummaryPanel = 6,
            ShowAspirationPanel = 7,
            ShowAspirationUi = 8,
            ShowEventUi = 9,
            ShowCareerPanel = 10,
            ShowRelationshipPanel = 11,
            ShowSimInventory = 12,
            ShowRewardStore = 13,
            ShowMotivePanel = 14,
            ShowStats = 15,
            ShowCollectibles = 16,
            ShowCareerUi = 17,
            TransitionToNeighborhoodSave = 18,
            TransitionToMainMenuNoSave = 19,
            ShowSharePlayerProfile = 20,
            ShowAspirationSelector = 21,
            ShowShareMyLibrary = 22,
            ShowNotebook = 23,
            SendCommand = 24,
            CareerGoToWork = 25,
            CareerWorkFromHome = 26,
            CareerTakePto = 27,
            CareerCallInSick = 28,
            ShowOccultPowersPanel = 29,
            ShowFamePerksPanel = 30,
            ShowFactionRepPanel = 31,
            SendUiMessage = 32,
        }
        /// <summary>
        /// Required and without a DefaultValue. A new choice holds 0 until it is assigned.
        /// UiDialogResponseMessage carries a ChoiceId of the same uint type, which lets a reply
        /// name one of these choices.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt, Kind = LabelKinds.Required)]
        public uint ChoiceId { get; set; }
        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString Text { get; set; }
        [ProtoMember(3, ValueTypes.Enum)]
        [DefaultValue(0)]
        public UiDialogChoiceUiRequest UiRequest { get; set; }
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiExchangeArgs ExchangeArgs { get; set; }
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiTutorialArgs TutorialArgs { get; set; }
        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiCommandArgs CommandWithArgs { get; set; }
        [ProtoMember(7, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString Subtext { get; set; }
        [ProtoMember(8, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString DisabledText { get; set; }
        [ProtoMember(9, ValueTypes.String)]
        [DefaultValue(null)]
        public string AudioEventName { get; set; }
        [ProtoMember(10, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiSendMessageArgs UiMessageArgs { get; set; }
    }
    /// <summary>
    /// Arguments that describe an item by id, type, creator, optional TrayMetadata, feed reference
    /// and counters. Every field is optional. The System.ComponentModel DefaultValue attributes
    /// only declare the expected defaults and do not initialize the properties themselves.
    /// </summary>
    public class UiExchangeArgs : ProtoMessageBase<UiExchangeArgs>
    {
        [ProtoMember(1, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong ItemId { get; set; }
        [ProtoMember(2, ValueTypes.Enum)]
        [DefaultValue(0)]
        public ExchangeItemTypes ItemType { get; set; }
        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsFavorite { get; set; }
        [ProtoMember(4, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong CreatorId { get; set; }
        [ProtoMember(5, ValueTypes.String)]
        [DefaultValue(null)]
        public string CreatorName { get; set; }
        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue(null)]
        public TrayMetadata ItemData { get; set; }
        /// <summary>
        /// FeedId holds raw bytes. The setter stores the array reference as given, so later changes
        /// to that same array are visible through this property.
        /// </summary>
        [ProtoMember(7, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] FeedId { get; set; }
        [ProtoMember(8, ValueTypes.Enum)]
        [DefaultValue(0)]
        public SocialFeedItemType FeedType { get; set; }
        [ProtoMember(9, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint Quantity { get; set; }
        [ProtoMember(10, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong Timestamp { get; set; }
        [ProtoMember(11, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsLorroliaCurated { get; set; }
    }
    /// <summary>
    /// Holds a single optional tutorial id encoded as a varint ULong, while OpenTutorial in the
    /// distributor operations encodes its id as Fixed64.
    /// </summary>
    public class UiTutorialArgs : ProtoMessageBase<UiTutorialArgs>
    {
        [ProtoMember(1, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong TutorialId { get; set; }
    }
    public class UiCommandArgs : ProtoMessageBase<UiCommandArgs>
    {
        [ProtoMember(1, ValueTypes.String)]
        [DefaultValue(null)]
        public string CommandName { get; set; }
        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public RemoteArgs CommandRemoteArgs { get; set; }
    }
    /// <summary>
    /// A named message or service call with a list of named parameters. Action picks one of the
    /// four UiSendMessageArgsAction kinds, and its zero value, SendUiMessage, is what an unset
    /// Action means.
    /// </summary>
    public class UiSendMessageArgs : ProtoMessageBase<UiSendMessageArgs>
    {
        public enum UiSendMessageArgsAction
        {
            SendUiMessage = 0,
            SendGameMessage = 1,
            CallUiService = 2,
            CallGameService = 3,
        }
        public class Parameter : ProtoMessageBase<Parameter>
        {
            [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Required)]
            public string Name { get; set; }
            [ProtoMember(2, ValueTypes.Message)]
            [DefaultValue(null)]
            public UiValue Value { get; set; }
        }
        /// <summary>
        /// Declared first but numbered 3. Wire identity comes from the tag, not from declaration
        /// order, so reordering properties changes nothing on the wire, while changing a number
        /// does.
        /// </summary>
        [ProtoMember(3, ValueTypes.Enum)]
        [DefaultValue(0)]
        public UiSendMessageArgsAction Action { get; set; }
        /// <summary>
        /// Required, yet also marked with a null DefaultValue. The attribute only records a
        /// default, so a sender still has to assign Name.
        /// </summary>
        [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Required)]
        [DefaultValue(null)]
        public string Name { get; set; }
        /// <summary>
        /// An unset repeated field is a null array rather than an empty one, so readers should
        /// allow for both.
        /// </summary>
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public Parameter[] Parameters { get; set; }
    }
    /// <summary>
    /// One text field of a dialog, keyed by the required TextInputName. The length and value limits
    /// are plain ints that default to 0, and each limit has a matching optional tooltip for input
    /// that breaks it.
    /// </summary>
    public class UiDialogTextInputMessage : ProtoMessageBase<UiDialogTextInputMessage>
    {
        [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Required)]
        public string TextInputName { get; set; }
        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString DefaultText { get; set; }
        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString InitialValue { get; set; }
        [ProtoMember(4, ValueTypes.Int)]
        [DefaultValue(0)]
        public int MinLength { get; set; }
        [ProtoMember(5, ValueTypes.Int)]
        [DefaultValue(0)]
        public int MaxLength { get; set; }
        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString RestrictedCharacters { get; set; }
        /// <summary>
        /// Tags jump from 6 to 10, so field numbers 7 through 9 are not mapped to any property of
        /// this class.
        /// </summary>
        [ProtoMember(10, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString InputTooShortTooltip { get; set; }
        [ProtoMember(11, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString Title { get; set; }
        [ProtoMember(12, ValueTypes.Int)]
        [DefaultValue(0)]
        public int MaxValue { get; set; }
        [ProtoMember(13, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString InputInvalidMaxTooltip { get; set; }
        [ProtoMember(14, ValueTypes.Int)]
        [DefaultValue(0)]
        public int MinValue { get; set; }
        [ProtoMember(15, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString InputInvalidMinTooltip { get; set; }
        [ProtoMember(16, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool CheckProfanity { get; set; }
        [ProtoMember(17, ValueTypes.Int)]
        [DefaultValue(0)]
        public int Height { get; set; }
    }
    /// <summary>
    /// The dialog itself. DialogId, Text, DialogType and the notification at tag 102 are required.
    /// The picker, multi-picker and column data each sit in their own optional sub-message.
    /// </summary>
    public class UiDialogMessage : ProtoMessageBase<UiDialogMessage>
    {
        /// <summary>
        /// Starts at 1 and has no member for 0, so a newly constructed message holds an unnamed 0
        /// in DialogType until it is assigned.
        /// </summary>
        public enum Type
        {
            Default = 1,
            ObjectPicker = 2,
            Notification = 3,
            OkCancelIcons = 4,
            InfoSetting = 5,
            IconsLabels = 6,
            MultiPicker = 7,
            InfoInColumns = 8,
            CustomizeObjectMultiPicker = 9,
            RevealSequence = 10,
        }
        /// <summary>
        /// Backed by uint and written with ValueTypes.UInt instead of Enum, so the style travels as
        /// a plain unsigned integer. A C# enum can hold any value of its underlying type, so a
        /// received number with no named member, such as 42, still fits in the property.
        /// </summary>
        public enum UiDialogMessageDialogStyle : uint
        {
            DefaultStyle = 0,
            ChanceCards = 1,
            Celebration = 2,
            VetCheckIn = 3,
            LargeIcon = 4,
            TraitReassignment = 5,
            LifestyleBrand = 6,
            LargeIconTextHorizontal = 7,
            LifestyleTraits = 8,
            LargeIconWide = 9,
            NpcDisplay = 10,
        }
        /// <summary>
        /// Shares several names with the dialog style enum, but their numbers differ. For example,
        /// LifestyleBrand is 6 there and 3 here, so values must not be copied between the two enums
        /// by number.
        /// </summary>
        public enum DialogBGStyle : uint
        {
            DefaultStyle = 0,
            ChanceCards = 1,
            Celebration = 2,
            LifestyleBrand = 3,
            StyleCelebrationLarge = 4,
            University = 5,
            Droids = 6,
            Vendors = 7,
            ChanceCardsHaunted = 8,
            MusicFestival = 9,
            DynamicImage = 10,
            ManiPedi = 11,
        }
        /// <summary>
        /// UiDialogResponseMessage and UiDialogCloseRequest each carry a DialogId of the same ulong
        /// type to refer back to this dialog.
        /// </summary>
        [ProtoMember(1, ValueTypes.ULong, Kind = LabelKinds.Required)]
        public ulong DialogId { get; set; }
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public UiDialogChoiceMessage[] Choices { get; set; }
        [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Required)]
        public LocalizedString Text { get; set; }
        [ProtoMember(4, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float TimeoutDuration { get; set; }
        [ProtoMember(5, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong OwnerId { get; set; }
        [ProtoMember(6, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong TargetId { get; set; }
        [ProtoMember(7, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiDialogPicker PickerData { get; set; }
        [ProtoMember(8, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public Type DialogType { get; set; }
        [ProtoMember(9, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public UiDialogTextInputMessage[] TextInput { get; set; }
        [ProtoMember(10, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString Title { get; set; }
        [ProtoMember(11, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint DialogOptions { get; set; }
        [ProtoMember(12, ValueTypes.Message)]
        [DefaultValue(null)]
        public ResourceKey Icon { get; set; }
        [ProtoMember(13, ValueTypes.Message)]
        [DefaultValue(null)]
        public IconInfo IconInfo { get; set; }
        [ProtoMember(14, ValueTypes.Message)]
        [DefaultValue(null)]
        public IconInfo SecondaryIconInfo { get; set; }
        [ProtoMember(15, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong Timestamp { get; set; }
        [ProtoMember(16, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString LotTitle { get; set; }
        [ProtoMember(17, ValueTypes.Message)]
        [DefaultValue(null)]
        public IconInfo VenueIcon { get; set; }
        [ProtoMember(18, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public IconInfo[] IconInfos { get; set; }
        [ProtoMember(19, ValueTypes.UInt)]
        [DefaultValue(0)]
        public UiDialogMessageDialogStyle DialogStyle { get; set; }
        [ProtoMember(20, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong OverrideSimIconId { get; set; }
        [ProtoMember(21, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiDialogMultiPicker MultiPickerData { get; set; }
        [ProtoMember(22, ValueTypes.UInt)]
        [DefaultValue(0)]
        public DialogBGStyle DialogBgStyle { get; set; }
        [ProtoMember(23, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsSpecialDialog { get; set; }
        [ProtoMember(24, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiDialogInfoInColumns InfoInColumnsData { get; set; }
        [ProtoMember(25, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public LocalizedString[] AdditionalTexts { get; set; }
        [ProtoMember(26, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool AnonymousTargetSim { get; set; }
        [ProtoMember(27, ValueTypes.String)]
        [DefaultValue(null)]
        public string BackgroundAudioEvent { get; set; }
        [ProtoMember(28, ValueTypes.Message)]
        [DefaultValue(null)]
        public ResourceKey BackgroundImage { get; set; }
        /// <summary>
        /// Tag 102 lies apart from the 1–28 range used by the other fields. Like the other required
        /// fields, it must be set for the message to be complete.
        /// </summary>
        [ProtoMember(102, ValueTypes.Message, Kind = LabelKinds.Required)]
        public UiDialogNotification Dialog_UiDialogNotification { get; set; }
    }
    /// <summary>
    /// The reply to a dialog; both fields are required. For example, picking choice 2 of dialog
    /// 1001 is encoded as DialogId 1001 and ChoiceId 2.
    /// </summary>
    public class UiDialogResponseMessage : ProtoMessageBase<UiDialogResponseMessage>
    {
        [ProtoMember(1, ValueTypes.ULong, Kind = LabelKinds.Required)]
        public ulong DialogId { get; set; }
        [ProtoMember(2, ValueTypes.UInt, Kind = LabelKinds.Required)]
        public uint ChoiceId { get; set; }
    }
    public class UiDialogCloseRequest : ProtoMessageBase<UiDialogCloseRequest>
    {
        [ProtoMember(1, ValueTypes.ULong, Kind = LabelKinds.Required)]
        public ulong DialogId { get; set; }
    }
    /// <summary>
    /// Table content: a list of headers and a list of rows, where each row holds one IconInfo per
    /// column. No code here checks that a row's ColumnInfo length matches ColumnHeaders.
    /// </summary>
    public class UiDialogInfoInColumns : ProtoMessageBase<UiDialogInfoInColumns>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public LocalizedString[] ColumnHeaders { get; set; }
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public UiDialogRowData[] Rows { get; set; }
    }
    public class UiDialogRowData : ProtoMessageBase<UiDialogRowData>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public IconInfo[] ColumnInfo { get; set; }
    }
}
