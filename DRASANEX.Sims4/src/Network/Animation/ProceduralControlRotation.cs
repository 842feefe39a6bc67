/*
 * Protocol-buffer message that carries a rotation for a procedural control's joint: the control
 * and joint ids, a duration, a target object and target joint, a quaternion and a rotation around
 * facing.
 */
namespace DRASANEX.Sims4.Network.Animation
{
    using DRASANEX.Sims4.Network.Math;
    using ProtoBuffer.Serialization;
    using System.ComponentModel;
    public class ProceduralControlRotation : ProtoMessageBase<ProceduralControlRotation>
    {
        #region Serialized Members
        [ProtoMember(1, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint ControlId { get; set; }
        [ProtoMember(2, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint JointHash { get; set; }
        [ProtoMember(3, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public float Duration { get; set; }
        /// <summary>
        /// The target object id is 64-bit, while the joint hashes are 32-bit.
        /// </summary>
        [ProtoMember(4, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong TargetId { get; set; }
        [ProtoMember(5, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint TargetJointHash { get; set; }
        /// <summary>
        /// Embedded Quaternion message whose declared default is null, so it is absent unless set.
        /// </summary>
        [ProtoMember(6, ValueTypes.MESSAGE)]
        [DefaultValue((string)null)]
        public Quaternion Rotation { get; set; }
        [ProtoMember(7, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public float RotationAroundFacing { get; set; }
        #endregion
    }
}
