/*
 * Defines basic geometry messages for the wire format: 2D and 3D vectors, a quaternion, a
 * transform built from a Vector3 translation and a Quaternion orientation, and a piecewise linear
 * curve made of repeated X/Y points. All scalar components are 32-bit floats marked Required, with
 * no DefaultValue. Transform's two parts and the curve's point array are optional references that
 * stay null until set.
 */
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Math
{
    #region Math

    #region Messages
    #region Vector2
    public class Vector2 : ProtoMessageBase<Vector2>
    {
        /// <summary>
        /// Both components are Required, so an encoded Vector2 is expected to carry X and Y. Until
        /// they are assigned, the C# default of 0 applies.
        /// </summary>
        [ProtoMember(1, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
        public Single X { get; set; }

        [ProtoMember(2, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
        public Single Y { get; set; }
    }
    #endregion Vector2

    #region Vector3
    public class Vector3 : ProtoMessageBase<Vector3>
    {
        [ProtoMember(1, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
        public Single X { get; set; }

        [ProtoMember(2, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
        public Single Y { get; set; }

        [ProtoMember(3, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
        public Single Z { get; set; }
    }
    #endregion Vector3

    #region Quaternion
    /// <summary>
    /// W is field 4, after X, Y and Z. When mapping to a type whose constructor takes W first,
    /// match components by name, not by position.
    /// </summary>
    public class Quaternion : ProtoMessageBase<Quaternion>
    {
        [ProtoMember(1, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
        public Single X { get; set; }

        [ProtoMember(2, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
        public Single Y { get; set; }

        [ProtoMember(3, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
        public Single Z { get; set; }

        [ProtoMember(4, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
        public Single W { get; set; }
    }
    #endregion Quaternion

    #region Transform
    /// <summary>
    /// Both parts are optional nested messages with DefaultValue(null), so a Transform may arrive
    /// with only a translation, only an orientation, or neither.
    /// </summary>
    public class Transform : ProtoMessageBase<Transform>
    {
        [ProtoMember(1, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public Vector3 Translation { get; set; }

        [ProtoMember(2, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public Quaternion Orientation { get; set; }
    }
    #endregion Transform

    #region LinearCurve
    public class LinearCurve : ProtoMessageBase<LinearCurve>
    {
        /// <summary>
        /// Null until assigned; points keep their array order, and nothing here sorts them by X.
        /// </summary>
        [ProtoMember(1, ValueTypes.MESSAGE, Kind = LabelKinds.Repeated)]
        public LinearCurve.CurvePoint[] Points { get; set; }

        #region CurvePoint
        public class CurvePoint : ProtoMessageBase<LinearCurve.CurvePoint>
        {
            [ProtoMember(1, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
            public Single X { get; set; }

            [ProtoMember(2, ValueTypes.FLOAT, Kind = LabelKinds.Required)]
            public Single Y { get; set; }
        }
        #endregion CurvePoint
    }
    #endregion LinearCurve

    #endregion Messages

    #endregion Math
}
