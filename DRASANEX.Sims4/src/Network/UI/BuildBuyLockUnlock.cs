/*
 * Message telling whether build/buy is locked, with an optional localized reason.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class BuildBuyLockUnlock : ProtoMessageBase<BuildBuyLockUnlock>
    {
        [ProtoMember(1, ValueTypes.Bool), DefaultValue(false)]
        public bool BuildBuyLocked { get; set; }

        /// <summary>
        /// Declared default is null; a lock with no reason leaves this unset.
        /// </summary>
        [ProtoMember(2, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString Reason { get; set; }
    }
}
