/*
 * Names an animation state as three optional fields: a ResourceKey under Asm plus state and actor
 * names as strings, each declared with a null default.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Animation
{
  public class AnimationStateRequest : ProtoBuffer.Serialization.ProtoMessageBase<AnimationStateRequest>
  {
    /// <summary>
    /// None of the three is marked required, so any subset may be set.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message)]
    [DefaultValue(null)]
    public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Asm { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.String)]
    [DefaultValue(null)]
    public string StateName { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.String)]
    [DefaultValue(null)]
    public string ActorName { get; set; }
  }
}
