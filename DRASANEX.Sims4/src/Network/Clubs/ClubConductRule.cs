/*
 * One club conduct rule: whether an interaction group is encouraged, the group's resource key and
 * an optional criterion saying toward whom it applies.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Clubs
{
    public class ClubConductRule : ProtoMessageBase<ClubConductRule>
    {
		/// <summary>
		/// Fields 1 and 2 are both required, so a valid rule always carries them; only WithWhom may
		/// be left out.
		/// </summary>
		[ProtoMember(1, ValueType=ValueTypes.TYPE_BOOL, Kind=LabelKinds.label_required)]
		public bool Encouraged
		{
			get;
			set;
		}
		
		[ProtoMember(2, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_required)]
		public ResourceKey InteractionGroup
		{
			get;
			set;
		}
		
		[ProtoMember(3, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public ClubCriteria WithWhom
		{
			get;
			set;
		}
		
    }
}
