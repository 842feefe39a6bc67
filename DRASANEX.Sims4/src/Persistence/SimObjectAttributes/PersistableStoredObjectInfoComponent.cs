/*
 * Describes an object and a list of stored-object entries. The outer message has a definition id,
 * a custom name, repeated StateComponentState messages and an object id. Each nested entry repeats
 * those four fields and adds a required type code. In the outer message ObjectId is an optional
 * varint, while in the nested entry it is a required Fixed64, so the two encode differently.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableStoredObjectInfoComponent : ProtoMessageBase<PersistableStoredObjectInfoComponent>
  {
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong ObjectDefinitionId { get; set; }

    [ProtoMember(2, ValueTypes.String)]
    [DefaultValue(null)]
    public string CustomName { get; set; }

    [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public StateComponentState[] States { get; set; }

    [ProtoMember(4, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong ObjectId { get; set; }

    [ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public PersistableStoredObjectInfoComponent.PersistableStoredObjectInfoComponentStoredObjectData[] StoredObjectData
    {
      get;
      set;
    }

    public class PersistableStoredObjectInfoComponentStoredObjectData : ProtoMessageBase<PersistableStoredObjectInfoComponent.PersistableStoredObjectInfoComponentStoredObjectData>
    {
      /// <summary>
      /// StoredObjectType and ObjectId are the only Required fields of the nested entry, and each
      /// encoded entry is expected to contain both.
      /// </summary>
      [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
      public uint StoredObjectType { get; set; }

      [ProtoMember(2, ValueTypes.UInt64)]
      [DefaultValue(0)]
      public ulong ObjectDefinitionId { get; set; }

      [ProtoMember(3, ValueTypes.String)]
      [DefaultValue(null)]
      public string CustomName { get; set; }

      [ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
      public StateComponentState[] States { get; set; }

      [ProtoMember(5, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
      public ulong ObjectId { get; set; }
    }
  }
}
