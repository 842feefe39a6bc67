/*
 * Marks a property or field with its message field number and, optionally, a value type. Kind and
 * packing start as NotDefined and NotSet and can be given as named attribute arguments.
 */
using System;

namespace ProtoBuffer.Serialization
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class ProtoMemberAttribute : Attribute
    {
        public ProtoMemberAttribute(int number)
        {
            Number   = number;
            DataType = ValueTypes.Unknown;
            Kind     = LabelKinds.NotDefined;
            PackMode = ProtoPackMode.NotSet;
        }

        public ProtoMemberAttribute(int number, ValueTypes dataType)
        {
            Number   = number;
            DataType = dataType;
            Kind     = LabelKinds.NotDefined;
            PackMode = ProtoPackMode.NotSet;
        }

        public int Number { get; }

        /// <summary>
        /// The private setter means a named attribute argument can set this only through ValueType.
        /// </summary>
        public ValueTypes DataType { get; private set; }

        /// <summary>
        /// The same value as DataType, for callers that name it in the attribute.
        /// </summary>
        public ValueTypes ValueType { get => DataType; set => DataType = value; }

        public LabelKinds Kind { get; set; }

        /// <summary>
        /// Stays NotSet unless given as a named argument, since neither constructor takes it.
        /// </summary>
        public ProtoPackMode PackMode { get; set; }
    }
}
