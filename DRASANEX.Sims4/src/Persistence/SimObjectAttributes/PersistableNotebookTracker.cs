/*
 * Stores notebook entries as a three-level protobuf tree. The tracker holds repeated
 * NotebookEntryData, and each entry holds a recipe id, packed entry ids, a tuning reference, a new
 * flag and repeated NotebookSubEntryData. Each sub-entry carries its own id and new flag. Every id
 * here is Fixed64, so each takes 8 bytes whatever its size.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableNotebookTracker : ProtoMessageBase<PersistableNotebookTracker>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public PersistableNotebookTracker.NotebookEntryData[] NotebookEntries { get; set; }

    public class NotebookSubEntryData : ProtoMessageBase<PersistableNotebookTracker.NotebookSubEntryData>
    {
      [ProtoMember(1, ValueTypes.Fixed64)]
      [DefaultValue(0)]
      public ulong SubEntryId { get; set; }

      [DefaultValue(false)]
      [ProtoMember(2, ValueTypes.Bool)]
      public bool NewSubEntry { get; set; }
    }

    public class NotebookEntryData : ProtoMessageBase<PersistableNotebookTracker.NotebookEntryData>
    {
      /// <summary>
      /// Sets NewEntry to true so a fresh entry matches the DefaultValue(true) declared on that
      /// property. If one of the two changes without the other, new entries and default-valued
      /// entries stop agreeing.
      /// </summary>
      public NotebookEntryData()
      {
        this.NewEntry = true;
      }

      [DefaultValue(0)]
      [ProtoMember(1, ValueTypes.Fixed64)]
      public ulong ObjectRecipeId { get; set; }

      [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
      public ulong[] ObjectEntryIds { get; set; }

      [ProtoMember(3, ValueTypes.Fixed64)]
      [DefaultValue(0)]
      public ulong TuningReferenceId { get; set; }

      [DefaultValue(true)]
      [ProtoMember(4, ValueTypes.Bool)]
      public bool NewEntry { get; set; }

      [ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Repeated)]
      public PersistableNotebookTracker.NotebookSubEntryData[] ObjectSubEntries { get; set; }
    }
  }
}
