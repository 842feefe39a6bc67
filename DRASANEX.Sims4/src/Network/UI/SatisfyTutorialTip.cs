/*
 * Message carrying one required tutorial tip id, encoded as Fixed64 so the id always takes eight
 * bytes.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class SatisfyTutorialTip : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.SatisfyTutorialTip>
    {
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong TutorialTipId { get; set; }
    }
}
