/*
 * Protobuf message with two optional boolean fields, numbered 1 and 2, both declared with a
 * default of false, so an unset field reads as false.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class HovertipCreated : ProtoMessageBase<HovertipCreated>
    {
        [DefaultValue(false)]
        [ProtoMember(1, ValueTypes.Bool)]
        public bool IsFromUi
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsSuccess
        {
            get;
            set;
        }
    }
}
