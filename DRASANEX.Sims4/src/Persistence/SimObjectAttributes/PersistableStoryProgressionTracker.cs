/*
 * Saves a list of story progression actions. Each action is a nested message with a guid, a
 * duration, a start time, a custom guid and a custom id.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableStoryProgressionTracker : ProtoMessageBase<PersistableStoryProgressionTracker>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public PersistableStoryProgressionTracker.StoryProgressionAction[] Actions { get; set; }

    public class StoryProgressionAction : ProtoMessageBase<PersistableStoryProgressionTracker.StoryProgressionAction>
    {
      [DefaultValue(0)]
      [ProtoMember(1, ValueTypes.UInt64)]
      public ulong Guid { get; set; }

      /// <summary>
      /// Field numbers jump from 1 to 10, 11, 50 and 51. Gaps are valid on the wire, and each
      /// number must stay as it is. Numbers up to 15 fit in a one-byte tag, while 50 and 51 need
      /// two bytes.
      /// </summary>
      [ProtoMember(10, ValueTypes.UInt64)]
      [DefaultValue(0)]
      public ulong Duration { get; set; }

      [DefaultValue(0)]
      [ProtoMember(11, ValueTypes.UInt64)]
      public ulong StartTime { get; set; }

      [DefaultValue(0)]
      [ProtoMember(50, ValueTypes.UInt64)]
      public ulong CustomGuid { get; set; }

      [DefaultValue(0)]
      [ProtoMember(51, ValueTypes.Fixed64)]
      public ulong CustomId { get; set; }
    }
  }
}
