/*
 * Message reporting a sim's purchase intent as a current value against a target value, with a flag
 * to keep it on screen.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class PurchaseIntentUpdate : ProtoMessageBase<PurchaseIntentUpdate>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind=LabelKinds.Required)]
        public ulong SimId { get; set; }

        [ProtoMember(2, ValueTypes.UInt32, Kind=LabelKinds.Required)]
        public uint CurrValue { get; set; }

        /// <summary>
        /// Both values are required and unsigned; nothing here keeps CurrValue at or below the
        /// target.
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt32, Kind=LabelKinds.Required)]
        public uint TargetValue { get; set; }

        [ProtoMember(4, ValueTypes.Bool), DefaultValue(false)]
        public bool ShowContinuously { get; set; }
    }
}
