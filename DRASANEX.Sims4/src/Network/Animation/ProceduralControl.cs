/*
 * Protocol-buffer message that describes one procedural control: its id and kind, the joints it
 * acts on given as name hashes, terrain alignment, a bump sound name and its dimensions.
 */
namespace DRASANEX.Sims4.Network.Animation
{
    using DRASANEX.Sims4.Network.Math;
    using ProtoBuffer.Serialization;
    using System.ComponentModel;
    public class ProceduralControl : ProtoMessageBase<ProceduralControl>
    {
        #region Nested Types
        public enum ProceduralControlType
        {
            Unknown = 0,
            Wheel = 1,
            SphereWheel = 2,
            Skate = 3,
            LipSync = 4,
        }
        #endregion
        #region Serialized Members
        [ProtoMember(1, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint ControlId { get; set; }
        /// <summary>
        /// Declared default is Unknown, value 0.
        /// </summary>
        [ProtoMember(2, ValueTypes.ENUM)]
        [DefaultValue((int)ProceduralControlType.Unknown)]
        public ProceduralControlType ControlType { get; set; }
        /// <summary>
        /// Joints are identified by a 32-bit hash of the name rather than by the name itself.
        /// </summary>
        [ProtoMember(3, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint JointNameHash { get; set; }
        [ProtoMember(4, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint ReferenceJointNameHash { get; set; }
        [ProtoMember(5, ValueTypes.BOOL)]
        [DefaultValue(false)]
        public bool EnableTerrainAlignment { get; set; }
        [ProtoMember(6, ValueTypes.STRING)]
        [DefaultValue((string)null)]
        public string BumpSoundName { get; set; }
        /// <summary>
        /// Embedded Vector3 message whose declared default is null, so it is absent unless set.
        /// </summary>
        [ProtoMember(7, ValueTypes.MESSAGE)]
        [DefaultValue((string)null)]
        public Vector3 Dimensions { get; set; }
        #endregion
    }
}
