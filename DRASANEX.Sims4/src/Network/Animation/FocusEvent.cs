/*
 * Describes one focus operation as a protocol buffer message. A required EventType selects the
 * operation, and the other ten fields are optional. They cover ids, layer, flags, score, a joint
 * name hash, target and source object ids, an offset vector and two curves built from CurveData
 * points. The nested enum's numeric values are what travel on the wire.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Animation
{
  public class FocusEvent : ProtoBuffer.Serialization.ProtoMessageBase<FocusEvent>
  {
    /// <summary>
    /// Only Type is required, so a message carrying just Type still satisfies the schema.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Enum, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public FocusEvent.EventType Type { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint Id { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint Layer { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint Flags { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Float)]
    [DefaultValue(0f)]
    public float Score { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint JointNameHash { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong TargetId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(8, ProtoBuffer.Serialization.ValueTypes.Message)]
    [System.ComponentModel.DefaultValue(null)]
    public DRASANEX.Sims4.Network.Math.Vector3 Offset { get; set; }

    /// <summary>
    /// DistanceCurve and FacingCurve share an element type but sit under tags 9 and 10, so swapping
    /// the numbers swaps the curves on the wire.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(9, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public CurveData[] DistanceCurve { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(10, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public CurveData[] FacingCurve { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(11, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong SourceId { get; set; }

    /// <summary>
    /// Members take implicit values from 0 in declaration order: Add is 0, ModifyScore is 3 and
    /// Print is 6. Inserting or reordering members shifts these numbers and changes what already
    /// encoded messages mean.
    /// </summary>
    public enum EventType
    {
      Add,
      Delete,
      Clear,
      ModifyScore,
      Disable,
      ForceUpdate,
      Print,
    }
  }
}
