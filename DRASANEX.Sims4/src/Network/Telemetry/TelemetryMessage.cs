/*
 * Describes a telemetry event as a required module, group, name and timestamp, plus a list of
 * typed attributes. Each TelemetryAttribute has a required numeric name and a type tag. The enum
 * has one member for each of the six value fields, matched by name, with None as 0. The class
 * itself does not check that the value field that is set agrees with Type.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Telemetry {
public class TelemetryAttribute : ProtoMessageBase<TelemetryAttribute> {

    public enum TelemetryAttributeType : int {

        None = 0,

        Bool = 1,

        Int32 = 2,

        Uint32 = 3,

        Float = 4,

        String = 5,

        Uint64 = 6,

    }

    [ProtoMember(1, ValueTypes.UINT32, Kind = LabelKinds.REQUIRED)]
    public uint Name { get; set; }

    [ProtoMember(2, ValueTypes.ENUM, Kind = LabelKinds.REQUIRED)]
    public TelemetryAttributeType Type { get; set; }

    [ProtoMember(3, ValueTypes.BOOL)]
    [System.ComponentModel.DefaultValue(false)]
    public bool Boolval { get; set; }

    [ProtoMember(4, ValueTypes.INT32)]
    [System.ComponentModel.DefaultValue(0)]
    public int Int32val { get; set; }

    [ProtoMember(5, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint Uint32val { get; set; }

    [ProtoMember(6, ValueTypes.FLOAT)]
    [System.ComponentModel.DefaultValue(0f)]
    public float Floatval { get; set; }

    [ProtoMember(7, ValueTypes.STRING)]
    [System.ComponentModel.DefaultValue(null)]
    public string Stringval { get; set; }

    [ProtoMember(8, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong Uint64val { get; set; }

}

public class TelemetryMessage : ProtoMessageBase<TelemetryMessage> {

    /// <summary>
    /// Module, Group, Name and Timestamp are marked required, so under proto2 rules a message
    /// missing any of them is invalid.
    /// </summary>
    [ProtoMember(1, ValueTypes.UINT32, Kind = LabelKinds.REQUIRED)]
    public uint Module { get; set; }

    [ProtoMember(2, ValueTypes.UINT32, Kind = LabelKinds.REQUIRED)]
    public uint Group { get; set; }

    [ProtoMember(3, ValueTypes.UINT32, Kind = LabelKinds.REQUIRED)]
    public uint Name { get; set; }

    /// <summary>
    /// FIXED32 always takes four bytes, whereas a varint of any value at 2^28 or above takes five.
    /// </summary>
    [ProtoMember(4, ValueTypes.FIXED32, Kind = LabelKinds.REQUIRED)]
    public uint Timestamp { get; set; }

    [ProtoMember(5, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public TelemetryAttribute [] Attrs { get; set; }

}
}
