/*
 * Asks to sell inventory for a sim and lists what to sell in two ways: a packed array of stack ids
 * and an array of id-and-count entries. It also gives a currency type.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI {
public class InventoryItemSellRequest : ProtoMessageBase<InventoryItemSellRequest> {

    [ProtoMember(1, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong Id { get; set; }

    /// <summary>
    /// Stored as UINT32, so a single entry can request up to 4,294,967,295 items; 0 is the declared
    /// default.
    /// </summary>
    [ProtoMember(2, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint Count { get; set; }

}

public class InventorySellRequest : ProtoMessageBase<InventorySellRequest> {

    [ProtoMember(1, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong SimId { get; set; }

    [ProtoMember(2, ValueTypes.UINT64, Kind = LabelKinds.REPEATED, PackMode = ProtoPackMode.TRUE)]
    public ulong [] Stacks { get; set; }

    [ProtoMember(3, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public InventoryItemSellRequest [] Items { get; set; }

    [ProtoMember(4, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint CurrencyType { get; set; }

}
}
