/*
 * Saves an actor's stored placement. The component holds one optional StoredLocation message with
 * a position, a rotation in four parts, a level and a surface type. The location is null by
 * default. StoredLocation's constructor presets SurfaceType so that a new instance matches its
 * declared default.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableStoredActorLocationComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableStoredActorLocationComponent>
    {
        /// <summary>
        /// This is an optional message field, null both by its declared default and on a new
        /// component.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.StoredLocation StoredLocation { get; set; }

        public PersistableStoredActorLocationComponent()
            : base()
        {
        }
    }

    public class StoredLocation : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.StoredLocation>
    {
        public StoredLocation()
            : base()
        {
            // A uint would otherwise start at 0 and disagree with the declared default of 1. The
            // other fields already start at zero, matching their own attributes.
            this.SurfaceType = 1u;
        }

        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0.0f)]
        public float X { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0.0f)]
        public float Y { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0.0f)]
        public float Z { get; set; }

        /// <summary>
        /// RotX through RotW are four independent floats, and nothing here normalizes them. When
        /// all four are unset they read as zero.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0.0f)]
        public float RotX { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0.0f)]
        public float RotY { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0.0f)]
        public float RotZ { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0.0f)]
        public float RotW { get; set; }

        /// <summary>
        /// The level is a signed int32 written as a varint. In protobuf, a negative int32 is
        /// sign-extended and takes ten bytes on the wire.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(8, ProtoBuffer.Serialization.ValueTypes.Int32), System.ComponentModel.DefaultValue(0)]
        public int Level { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(9, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(1L)]
        public uint SurfaceType { get; set; }
    }
}
