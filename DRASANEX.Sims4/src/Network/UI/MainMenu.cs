/*
 * Defines the protobuf messages around game saving: a slot id for the cheat lock, the save result
 * with its cooldown, failure reason and slot, and a lock flag with its reason.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class GameSaveCheatLock : ProtoMessageBase<GameSaveCheatLock>
    {
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SlotId { get; set; }
    }

    public class GameSaveComplete : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.GameSaveComplete>
    {
        /// <summary>
        /// ReturnStatus is the only required field of GameSaveComplete; the cooldown, failure
        /// reason and slot may all be absent.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint ReturnStatus { get; set; }
        [ProtoMember(2, ValueTypes.Float)]
        [DefaultValue(0.0f)]
        public float SaveCooldown { get; set; }
        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString FailureReason { get; set; }
        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SlotId { get; set; }
    }

    public class GameSaveLockUnlock : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.GameSaveLockUnlock>
    {
        [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
        public bool IsLocked { get; set; }
        /// <summary>
        /// Field number 2 is not used in this message; LockReason keeps tag 3, and because tags
        /// identify fields on the wire, renumbering it would break agreement with the other end.
        /// </summary>
        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString LockReason { get; set; }
    }
}
