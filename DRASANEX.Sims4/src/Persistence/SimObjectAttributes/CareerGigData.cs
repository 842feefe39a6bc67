/*
 * Records one gig as a protobuf message. It holds a gig type and time, packed id lists for the
 * cast and for client preferences, objective progress as nested MissionObjectiveData messages, a
 * spent and total budget, and a client lot and name. Each property is bound to a fixed field
 * number, so renumbering one breaks reading saved data.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class CareerGigData : ProtoMessageBase<CareerGigData>
  {
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong GigType { get; set; }

    [DefaultValue(0)]
    [ProtoMember(2, ValueTypes.UInt64)]
    public ulong GigTime { get; set; }

    [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] CastList { get; set; }

    /// <summary>
    /// Unlike the other ids here, this one is Fixed64. It always takes 8 bytes on the wire, even
    /// for a value such as 5 that a varint stores in one byte.
    /// </summary>
    [ProtoMember(4, ValueTypes.Fixed64)]
    [DefaultValue(0)]
    public ulong CustomerSimId { get; set; }

    [ProtoMember(5, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool GigAttended { get; set; }

    [ProtoMember(6, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public MissionObjectiveData[] MissionObjectiveData { get; set; }

    [ProtoMember(7, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] ClientPreferences { get; set; }

    [ProtoMember(8, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] KnownClientPreferences { get; set; }

    [DefaultValue(0)]
    [ProtoMember(9, ValueTypes.UInt64)]
    public ulong ClientLotId { get; set; }

    [ProtoMember(10, ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint BudgetSpent { get; set; }

    [ProtoMember(11, ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint GigBudget { get; set; }

    [DefaultValue(null)]
    [ProtoMember(12, ValueTypes.String)]
    public string ClientHhName { get; set; }
  }
}
