/*
 * Carries achievement progress for an account: an optional account id, packed lists of completed
 * achievement and objective ids, and two optional flags, InitMessage and CheatsUsed, that default
 * to false.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Area
{
  public class AchievementTrackerUpdate : ProtoBuffer.Serialization.ProtoMessageBase<AchievementTrackerUpdate>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong AccountId { get; set; }

    /// <summary>
    /// Both id lists are 64-bit and packed, so each list is encoded as one length-delimited record
    /// however many ids it holds.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public ulong[] AchievementsCompleted { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public ulong[] ObjectivesCompleted { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool InitMessage { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool CheatsUsed { get; set; }
  }
}
