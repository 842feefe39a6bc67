/*
 * Describes a phone ring: its ring type, an optional dialog message and a caller id.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Dialog {
    public class UiPhoneRing : ProtoMessageBase<UiPhoneRing> {
        /// <summary>
        /// None is the first member and so has the value 0, the same value a new enum property
        /// already holds and the DefaultValue declared on the property.
        /// </summary>
        public UiPhoneRing() {
            PhoneRingType = UiPhoneRingType.None;
        }

        public enum UiPhoneRingType {
            None,
            Buzz,
            Ring,
            Alarm
        }
        [ProtoMember(1, ValueTypes.Enum)]
        [DefaultValue(UiPhoneRingType.None)]
        public UiPhoneRingType PhoneRingType { get; set; }
        
        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiDialogMessage Dialog { get; set; }
        
        [ProtoMember(3, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong CallerId { get; set; }
    }
}
