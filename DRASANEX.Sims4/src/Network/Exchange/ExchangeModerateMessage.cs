/*
 * Carries one string Tag and one uint32 Value and is sent as field 22 of ExchangeControlMessage;
 * Tag defaults to null and Value to 0.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    public class ExchangeModerateMessage : ProtoMessageBase<ExchangeModerateMessage>
    {
        // Field(1) type="string"
        [ProtoMember(1, ValueTypes.String)]
        [DefaultValue(null)]
        public string Tag { get; set; }

        // Field(2) type="uint32"
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Value { get; set; }
    }
}
