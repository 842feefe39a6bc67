/*
 * Message holding a list of named parameters, each keyed by a required string and carrying
 * optional string, integer and boolean values.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetActorStateMachineParams : ProtoMessageBase<SetActorStateMachineParams>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public ActorStateMachineParam[] AsmParams { get; set; }

    /// <summary>
    /// Nested message whose three value fields are all optional; any value not sent reads as null,
    /// zero or false, and nothing here requires exactly one of them to be set.
    /// </summary>
    public class ActorStateMachineParam : ProtoMessageBase<ActorStateMachineParam>
    {
      [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Required)]
      public string ParamKey { get; set; }

      [DefaultValue(null)]
      [ProtoMember(2, ValueTypes.String)]
      public string ParamValueString { get; set; }

      [DefaultValue(0)]
      [ProtoMember(3, ValueTypes.UnsignedInt64)]
      public ulong ParamValueInt { get; set; }

      [DefaultValue(false)]
      [ProtoMember(4, ValueTypes.Bool)]
      public bool ParamValueBool { get; set; }
    }
  }
}
