/*
 * Shows a bills dialog as two repeated lists under field numbers 3 and 7: per-utility entries and
 * labeled line items. BillUtilityInfo holds a utility id, a signed 64-bit cost, maximum and
 * current values, a localized name, a float rate, a selling flag and a symbol. BillLineItem holds
 * a signed amount with a localized label and tooltip.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI {
public class BillUtilityInfo : ProtoMessageBase<BillUtilityInfo> {

    [ProtoMember(1, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong Utility { get; set; }

    /// <summary>
    /// INT64 values use plain varints, so any negative cost or value takes ten bytes on the wire,
    /// while zero and small positive values take one.
    /// </summary>
    [ProtoMember(2, ValueTypes.INT64)]
    [System.ComponentModel.DefaultValue(0)]
    public long Cost { get; set; }

    [ProtoMember(3, ValueTypes.INT64)]
    [System.ComponentModel.DefaultValue(0)]
    public long MaxValue { get; set; }

    [ProtoMember(4, ValueTypes.INT64)]
    [System.ComponentModel.DefaultValue(0)]
    public long CurrentValue { get; set; }

    [ProtoMember(5, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public LocalizedString UtilityName { get; set; }

    [ProtoMember(6, ValueTypes.FLOAT)]
    [System.ComponentModel.DefaultValue(0f)]
    public float RateOfChange { get; set; }

    [ProtoMember(7, ValueTypes.BOOL)]
    [System.ComponentModel.DefaultValue(false)]
    public bool Selling { get; set; }

    [ProtoMember(8, ValueTypes.INT32)]
    [System.ComponentModel.DefaultValue(0)]
    public int UtilitySymbol { get; set; }

}

public class BillLineItem : ProtoMessageBase<BillLineItem> {

    /// <summary>
    /// A negative INT32 is sign-extended, so -1 is written as ten bytes, the same as a negative
    /// INT64.
    /// </summary>
    [ProtoMember(1, ValueTypes.INT32)]
    [System.ComponentModel.DefaultValue(0)]
    public int Amount { get; set; }

    [ProtoMember(2, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public LocalizedString Label { get; set; }

    [ProtoMember(3, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public LocalizedString Tooltip { get; set; }

}

public class ShowBillsDialog : ProtoMessageBase<ShowBillsDialog> {

    [ProtoMember(3, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public BillUtilityInfo [] UtilityInfo { get; set; }

    [ProtoMember(7, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public BillLineItem [] LineItems { get; set; }

}
}
