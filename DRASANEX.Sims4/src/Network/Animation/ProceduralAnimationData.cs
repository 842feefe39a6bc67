/*
 * Protocol-buffer message that carries a list of procedural controls, each sent as an embedded
 * ProceduralControl entry in field 1.
 */
namespace DRASANEX.Sims4.Network.Animation
{
    using ProtoBuffer.Serialization;
    public class ProceduralAnimationData : ProtoMessageBase<ProceduralAnimationData>
    {
        #region Serialized Members
        [ProtoMember(1, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
        public ProceduralControl[] Controls { get; set; }
        #endregion
    }
}
