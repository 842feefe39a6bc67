/*
 * Protobuf message with one value slot per kind, a 32-bit int, a float, a string, a bool and a
 * resource key, in fields 1 to 5, all optional with zero, false or null defaults. Nothing in the
 * class records which slot is meant or stops several from being set at once.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class UiValue : ProtoMessageBase<UiValue>
    {
        [ProtoMember(1, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int RawInt
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Float)]
        [DefaultValue(0f)]
        public float RawFloat
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(3, ValueTypes.String)]
        public string RawString
        {
            get;
            set;
        }

        [ProtoMember(4, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool RawBool
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(5, ValueTypes.Class)]
        public ResourceKey ResourceKey
        {
            get;
            set;
        }
    }
}
