/*
 * Defines the protobuf messages that carry inventory state: sizes and counts, per-item data, add,
 * update and remove notices for Sim and object inventories, opening an inventory, collectible
 * changes and object inventory listings. The types nest: InventoryItemData joins a required
 * definition id with a required DynamicInventoryItemData, which holds an IconInfo and repeated
 * InventoryItemSortData. The update messages and ShowObjectInventory carry those types. Each class
 * passes itself to the generic ProtoMessageBase, and the ProtoMember numbers are the field tags,
 * so the tags and the order of enum members must stay fixed for both ends to agree.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    /// <summary>
    /// Pairs a Sim id with a size; both fields are required, so neither may be left out of a sent
    /// message.
    /// </summary>
    public class InventoryUpdate : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.InventoryUpdate>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong SimId { get; set; }
        [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint Size { get; set; }
    }

    #region Inventory Item Data

    /// <summary>
    /// One sort key for an item, a float Value with a uint Type; DynamicInventoryItemData can carry
    /// any number of these in SortData.
    /// </summary>
    public class InventoryItemSortData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.InventoryItemSortData>
    {
        [ProtoMember(1, ValueTypes.Float)]
        [DefaultValue(0.0f)]
        public float Value { get; set; }
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Type { get; set; }
    }

    /// <summary>
    /// Per-item state; every scalar and nested field is optional with a declared default of 0,
    /// false or null, while the repeated SortData and DynamicTags declare none.
    /// </summary>
    public class DynamicInventoryItemData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.DynamicInventoryItemData>
    {
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Value { get; set; }
        [ProtoMember(2, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool Locked { get; set; }
        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool InUse { get; set; }
        /// <summary>
        /// CraftingQuality is the only signed integer here; under protobuf's int32 encoding a
        /// negative value is written as a ten-byte varint.
        /// </summary>
        [ProtoMember(4, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int CraftingQuality { get; set; }
        [ProtoMember(5, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Count { get; set; }
        [ProtoMember(6, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong NewObjectId { get; set; }
        [ProtoMember(7, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsNew { get; set; }
        [ProtoMember(8, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SortOrder { get; set; }
        [ProtoMember(9, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.UI.IconInfo IconInfo { get; set; }
        [ProtoMember(10, ValueTypes.String)]
        [DefaultValue(null)]
        public string CustomName { get; set; }
        [ProtoMember(11, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString RecipeName { get; set; }
        /// <summary>
        /// Repeated messages are written as one field-12 record per element, in array order.
        /// </summary>
        [ProtoMember(12, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.UI.InventoryItemSortData[] SortData { get; set; }
        [ProtoMember(13, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsFavorite { get; set; }
        /// <summary>
        /// DynamicTags is packed: all tags go into a single length-delimited field 14 as
        /// back-to-back varints, so tags 3 and 300 take 1 + 2 = 3 payload bytes.
        /// </summary>
        [ProtoMember(14, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Pack)]
        public uint[] DynamicTags { get; set; }
        [ProtoMember(15, ValueTypes.String)]
        [DefaultValue(null)]
        public string VisualState { get; set; }
    }

    #endregion

    #region Item Data

    /// <summary>
    /// Links an item's definition id to its dynamic data; both are required, so an item entry is
    /// incomplete without a DynamicInventoryItemData even when all of that object's fields hold
    /// defaults.
    /// </summary>
    public class InventoryItemData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.InventoryItemData>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong DefinitionId { get; set; }
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Required)]
        public DRASANEX.Sims4.Network.UI.DynamicInventoryItemData DynamicData { get; set; }
    }

    public class SimInventoryItemUpdate : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.SimInventoryItemUpdate>
    {
        /// <summary>
        /// Members take implicit values Add = 0, Update = 1, Remove = 2, and those numbers are what
        /// field 1 carries, so inserting or reordering members changes the meaning of messages in
        /// use.
        /// </summary>
        public enum UpdateType
        {
            Add,
            Update,
            Remove
        }

        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public DRASANEX.Sims4.Network.UI.SimInventoryItemUpdate.UpdateType Type { get; set; }
        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong SimId { get; set; }
        [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ObjectId { get; set; }
        /// <summary>
        /// AddData and UpdateData are both optional, and nothing in this class ties either one to a
        /// particular Type value.
        /// </summary>
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.UI.InventoryItemData AddData { get; set; }
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.UI.DynamicInventoryItemData UpdateData { get; set; }
        /// <summary>
        /// Unlike InventoryItemUpdate, this message has no enum inventory type: ObjectInventoryType
        /// is a plain ulong, and StackId is optional with a default of 0.
        /// </summary>
        [ProtoMember(6, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ObjectInventoryType { get; set; }
        [ProtoMember(7, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong StackId { get; set; }
    }

    public class InventoryItemUpdate : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.InventoryItemUpdate>
    {
        /// <summary>
        /// Keeps the same Add, Update and Remove values 0 to 2 as SimInventoryItemUpdate and adds
        /// SetStackOption = 3.
        /// </summary>
        public enum UpdateType
        {
            Add,
            Update,
            Remove,
            SetStackOption,
        }

        /// <summary>
        /// Object = 0 and Shared = 1; OpenInventory reuses this enum for its InventoryType.
        /// </summary>
        public enum InventoryItemUpdateInventoryType
        {
            Object,
            Shared
        }

        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public DRASANEX.Sims4.Network.UI.InventoryItemUpdate.UpdateType Type { get; set; }
        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong InventoryId { get; set; }
        [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ObjectId { get; set; }
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.UI.InventoryItemData AddData { get; set; }
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.UI.DynamicInventoryItemData UpdateData { get; set; }
        /// <summary>
        /// Here InventoryType and StackId are both required, so every InventoryItemUpdate must
        /// state them, whatever its Type.
        /// </summary>
        [ProtoMember(6, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public DRASANEX.Sims4.Network.UI.InventoryItemUpdate.InventoryItemUpdateInventoryType InventoryType { get; set; }
        [ProtoMember(7, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong StackId { get; set; }
    }

    public class OpenInventory : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.OpenInventory>
    {
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ObjectId { get; set; }
        /// <summary>
        /// The declared default 0 corresponds to InventoryItemUpdateInventoryType.Object, the
        /// enum's first member.
        /// </summary>
        [ProtoMember(2, ValueTypes.Enum)]
        [DefaultValue(0)]
        public InventoryItemUpdate.InventoryItemUpdateInventoryType InventoryType { get; set; }
        [ProtoMember(3, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong InventoryId { get; set; }
    }

    #endregion

    #region Collectibles

    /// <summary>
    /// Only Type and CollectionId are required; the household, object, definition and Sim ids and
    /// Quality default to 0, and IconInfo defaults to null.
    /// </summary>
    public class CollectibleItemUpdate : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.CollectibleItemUpdate>
    {
        /// <summary>
        /// Add = 0, Remove = 1, Discovery = 2, so Remove is 1 here, whereas in the inventory update
        /// enums it is 2.
        /// </summary>
        public enum UpdateType
        {
            Add,
            Remove,
            Discovery
        }
        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public CollectibleItemUpdate.UpdateType Type { get; set; }
        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong CollectionId { get; set; }
        [ProtoMember(3, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong HouseholdId { get; set; }
        [ProtoMember(4, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ObjectId { get; set; }
        [ProtoMember(5, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ObjectDefId { get; set; }
        [ProtoMember(6, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }
        [ProtoMember(7, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Quality { get; set; }
        [ProtoMember(8, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.UI.IconInfo IconInfo { get; set; }
    }


    #endregion

    #region Community Collectable

    /// <summary>
    /// Carries a single optional uint count with a declared default of 0.
    /// </summary>
    public class IncrementCommunityCollectableCount : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.IncrementCommunityCollectableCount>
    {
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Count { get; set; }
    }

    #endregion

    #region Object Inventory

    /// <summary>
    /// Name is required; Items repeats InventoryItemData, and each element must itself carry a
    /// definition id and dynamic data.
    /// </summary>
    public class ShowObjectInventory : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.ShowObjectInventory>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Required)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Name { get; set; }
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.UI.InventoryItemData[] Items { get; set; }
    }

    public class InventoryCountUpdate : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.InventoryCountUpdate>
    {
        /// <summary>
        /// Each entry pairs an InventoryType number with a Count, and both are required;
        /// InventoryCounts may hold any number of entries, and nothing here prevents two entries
        /// with the same type.
        /// </summary>
        public class InventoryCount : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.InventoryCountUpdate.InventoryCount>
        {
            [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
            public uint InventoryType { get; set; }
            [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
            public uint Count { get; set; }

        }

        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.UI.InventoryCountUpdate.InventoryCount[] InventoryCounts { get; set; }
    }

    #endregion
}
