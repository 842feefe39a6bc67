/*
 * Records sickness history as a protobuf message. It holds packed ids of previous sicknesses and a
 * nested SicknessData for the current sickness, whose declared default is null. SicknessData
 * carries the sickness id, packed id lists for symptoms, exams, treatments performed and
 * treatments ruled out, and a discovered flag.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableSicknessTracker : ProtoMessageBase<PersistableSicknessTracker>
  {
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] PreviousSicknesses { get; set; }

    [ProtoMember(2, ValueTypes.Message)]
    [DefaultValue(null)]
    public PersistableSicknessTracker.SicknessData CurrentSickness { get; set; }

    public class SicknessData : ProtoMessageBase<PersistableSicknessTracker.SicknessData>
    {
      /// <summary>
      /// This field is Required and has no DefaultValue, so every encoded SicknessData is expected
      /// to carry the id.
      /// </summary>
      [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
      public ulong Sickness { get; set; }

      [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
      public ulong[] SymptomsDiscovered { get; set; }

      [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
      public ulong[] ExamsPerformed { get; set; }

      [ProtoMember(4, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
      public ulong[] TreatmentsPerformed { get; set; }

      [ProtoMember(5, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
      public ulong[] TreatmentsRuledOut { get; set; }

      /// <summary>
      /// This flag is also Required, so it belongs on the wire even when its value is false.
      /// </summary>
      [ProtoMember(6, ValueTypes.Bool, Kind = LabelKinds.Required)]
      public bool IsDiscovered { get; set; }
    }
  }
}
