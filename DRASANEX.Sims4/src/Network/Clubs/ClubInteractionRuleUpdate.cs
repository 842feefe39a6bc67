/*
 * Carries the status of a club interaction rule as a single required enum field.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;

namespace DRASANEX.Sims4.Network.Clubs
{
    public class ClubInteractionRuleUpdate : ProtoMessageBase<ClubInteractionRuleUpdate>
    {
		/// <summary>
		/// Wire values follow declaration order: Encouraged is 0, Discouraged is 1 and NoEffect is
		/// 2.
		/// </summary>
		public enum ClubInteractionRuleStatus
		{
			Encouraged,
			Discouraged,
			NoEffect
		}
		
		[ProtoMember(1, ValueType=ValueTypes.TYPE_ENUM, Kind=LabelKinds.label_required)]
		public ClubInteractionRuleUpdate.ClubInteractionRuleStatus RuleStatus
		{
			get;
			set;
		}
    }
}
