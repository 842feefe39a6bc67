/*
 * Defines the envelope for persistence operations. PersistenceControlMessage pairs an Opcode with
 * Callback and Userdata values and an optional PersistenceControlMessageData payload. That payload
 * groups save-slot metadata, save data, zone object data and an error context. All of these come
 * from the file-serialization namespace and are embedded as nested messages.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Persistence.FileSerialization;


#pragma warning disable 108, 1591

namespace DRASANEX.Sims4.Network.PersistenceControl
{
	public class PersistenceControlMessageData : ProtoMessageBase<PersistenceControlMessageData>
	{
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public SaveGameSlotMetaData[] SlotMetaData { get; set; }

        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public SaveGameData SaveData { get; set; }

        [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public ZoneObjectData[] ZoneObjectData { get; set; }
        
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public FeedbackContext Errors { get; set; }
    }

	public class PersistenceControlMessage : ProtoMessageBase<PersistenceControlMessage>
	{
        
        [ProtoMember(1, ValueTypes.UInt64)]         
        [DefaultValue(0)]
        public ulong Callback { get; set; }
        
        [ProtoMember(2, ValueTypes.UInt64)]         
        [DefaultValue(0)]
        public ulong Userdata { get; set; }
        
        /// <summary>
        /// Tag numbers jump from 2 to 4 here; Opcode is an enum written as its integer value and
        /// defaults to 0.
        /// </summary>
        [ProtoMember(4, ValueTypes.Enum)]         
        [DefaultValue(0)]
        public DRASANEX.Sims4.Network.Consts.PersistenceOpTypes Opcode { get; set; }
        
        [ProtoMember(5, ValueTypes.Message)]         
        [DefaultValue((object)null)]
        public PersistenceControlMessageData Data { get; set; }

    }
}
