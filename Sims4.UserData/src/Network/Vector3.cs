/*
 * Defines protobuf float types for placement: Vector3 (x, y, z), Quaternion (x, y, z, w), and
 * Math_Transform, which pairs a translation with an orientation. They are plain data with no
 * normalization or math, so unset floats read as 0 and an unset translation or orientation stays
 * null.
 */
using ProtoBuf;
using System.ComponentModel;


namespace Sims4.UserData.Network
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Vector3
    {
        [ProtoMember(1)]
        public float x { get; set; }

        [ProtoMember(2)]
        public float y { get; set; }

        [ProtoMember(3)]
        public float z { get; set; }
    };

    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Quaternion
    {
        [ProtoMember(1)]
        public float x { get; set; }

        [ProtoMember(2)]
        public float y { get; set; }

        [ProtoMember(3)]
        public float z { get; set; }

        [ProtoMember(4)]
        public float w { get; set; }
    };

    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Math_Transform
    {
        [ProtoMember(1)]
        public Vector3 translation { get; set; }

        [ProtoMember(2)]
        public Quaternion orientation { get; set; }
    };
}
