/*
 * Messages that describe a notebook screen as a tree. NotebookView holds categories, each
 * NotebookCategoryMessage holds subcategories, and each NotebookSubCategoryMessage holds entries.
 * Each NotebookEntryMessage may in turn hold a list of NotebookEntryListMessage items. Every level
 * carries localized text and an optional icon, and the view adds two selected indices. Nested
 * types are sent as embedded messages, so the whole tree travels inside one NotebookView.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    /// <summary>
    /// One line item inside an entry, with a count out of a total and a flag for new items.
    /// </summary>
    public class NotebookEntryListMessage : ProtoMessageBase<NotebookEntryListMessage>
    {
        [ProtoMember(1, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString ItemMessage { get; set; }

        /// <summary>
        /// With ItemTotal this can express progress such as 3 of 10; the two are not checked
        /// against each other here.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
        public uint ItemCount { get; set; }

        [ProtoMember(3, ValueTypes.UInt32), DefaultValue(0)]
        public uint ItemTotal { get; set; }

        [ProtoMember(4, ValueTypes.Message), DefaultValue(null)]
        public IconInfo ItemIcon { get; set; }

        [ProtoMember(5, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString ItemTooltip { get; set; }

        [ProtoMember(6, ValueTypes.Bool), DefaultValue(false)]
        public bool NewItem { get; set; }
    }

    /// <summary>
    /// One notebook entry: text, icon, tooltip, an optional list of line items, and sort flags.
    /// </summary>
    public class NotebookEntryMessage : ProtoMessageBase<NotebookEntryMessage>
    {
        /// <summary>
        /// Sets NewEntry to true to match its declared default of true; a bool otherwise starts
        /// false, which would disagree with that default.
        /// </summary>
        public NotebookEntryMessage()
        {
            NewEntry = true;
        }

        [ProtoMember(1, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString EntryMessage { get; set; }

        [ProtoMember(2, ValueTypes.Message), DefaultValue(null)]
        public IconInfo EntryIcon { get; set; }

        [ProtoMember(3, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString EntryTooltip { get; set; }

        /// <summary>
        /// Repeated message field; may be left empty when an entry has no sub-items.
        /// </summary>
        [ProtoMember(4, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public NotebookEntryListMessage[] EntryList { get; set; }

        [ProtoMember(5, ValueTypes.Bool), DefaultValue(true)]
        public bool NewEntry { get; set; }

        [ProtoMember(6, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString EntryListDescription { get; set; }

        [ProtoMember(7, ValueTypes.Message), DefaultValue(null)]
        public UiObjectMetadata EntryMetadataHovertip { get; set; }

        [ProtoMember(8, ValueTypes.UInt32), DefaultValue(0)]
        public uint EntryId { get; set; }

        [ProtoMember(9, ValueTypes.Bool), DefaultValue(false)]
        public bool IsSortable { get; set; }

        [ProtoMember(10, ValueTypes.Bool), DefaultValue(false)]
        public bool IsNewItemSortable { get; set; }
    }

    /// <summary>
    /// Groups entries under one heading and chooses how they are laid out through EntryType.
    /// </summary>
    public class NotebookSubCategoryMessage : ProtoMessageBase<NotebookSubCategoryMessage>
    {
        /// <summary>
        /// Implicit values 0 to 3 go on the wire as numbers, so the order of members must stay
        /// fixed.
        /// </summary>
        public enum NotebookEntryStyle
        {
            Expandable,
            Numbered,
            IconDescription,
            ExpandableSingle
        }

        /// <summary>
        /// Sets EntryType to Expandable, which is also the enum's zero value, keeping it in line
        /// with the declared default.
        /// </summary>
        public NotebookSubCategoryMessage()
        {
            EntryType = NotebookEntryStyle.Expandable;
        }

        [ProtoMember(1, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString SubcategoryName { get; set; }

        [ProtoMember(2, ValueTypes.Message), DefaultValue(null)]
        public IconInfo SubcategoryIcon { get; set; }

        [ProtoMember(3, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString SubcategoryTooltip { get; set; }

        [ProtoMember(4, ValueTypes.Enum), DefaultValue(NotebookEntryStyle.Expandable)]
        public NotebookEntryStyle EntryType { get; set; }

        /// <summary>
        /// Unsigned entry cap; nothing here checks Entries against it.
        /// </summary>
        [ProtoMember(5, ValueTypes.UInt32), DefaultValue(0)]
        public uint MaxNumEntries { get; set; }

        [ProtoMember(6, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public NotebookEntryMessage[] Entries { get; set; }

        [ProtoMember(7, ValueTypes.UInt32), DefaultValue(0)]
        public uint SubcategoryId { get; set; }

        [ProtoMember(8, ValueTypes.Bool), DefaultValue(false)]
        public bool IsSortable { get; set; }

        [ProtoMember(9, ValueTypes.Bool), DefaultValue(false)]
        public bool IsNewEntrySortable { get; set; }
    }

    /// <summary>
    /// Top-level notebook section holding its subcategories, plus an enum name string.
    /// </summary>
    public class NotebookCategoryMessage : ProtoMessageBase<NotebookCategoryMessage>
    {
        [ProtoMember(1, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString CategoryName { get; set; }

        [ProtoMember(2, ValueTypes.Message), DefaultValue(null)]
        public IconInfo CategoryIcon { get; set; }

        [ProtoMember(3, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public NotebookSubCategoryMessage[] Subcategories { get; set; }

        [ProtoMember(4, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString CategoryDescription { get; set; }

        [ProtoMember(5, ValueTypes.String), DefaultValue(null)]
        public string EnumName { get; set; }
    }

    /// <summary>
    /// Root message. The two unsigned indices default to 0 and are not range-checked here against
    /// Categories or its subcategories.
    /// </summary>
    public class NotebookView : ProtoMessageBase<NotebookView>
    {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public NotebookCategoryMessage[] Categories { get; set; }

        [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
        public uint SelectedCategoryIndex { get; set; }

        [ProtoMember(3, ValueTypes.UInt32), DefaultValue(0)]
        public uint SelectedSubcategoryIndex { get; set; }
    }
}
