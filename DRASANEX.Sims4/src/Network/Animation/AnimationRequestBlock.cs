/*
 * Bundles an animation request as a protocol buffer message. It holds a required raw byte buffer,
 * repeated AnimationEventHandler and ManagerObjectId entries, and two optional flags that default
 * to false.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Animation
{
  public class AnimationRequestBlock : ProtoBuffer.Serialization.ProtoMessageBase<AnimationRequestBlock>
  {
    /// <summary>
    /// Arb buffer.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.ByteArray, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public byte[] ArbData { get; set; }

    /// <summary>
    /// As a repeated message field, each handler is encoded as its own field-2 record rather than
    /// as one combined block.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public AnimationEventHandler[] EventHandlers { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public DRASANEX.Sims4.Network.Consts.ManagerObjectId[] ObjectsToReset { get; set; }

    /// <summary>
    /// DefaultValue(false) only records metadata. The property starts false because that is the
    /// bool default, not because of the attribute.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool IsInterruptible { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool ShouldAnalyze { get; set; }
  }
}
