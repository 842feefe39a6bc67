/*
 * Club building data: a list of membership criteria and a list of lots the club can use, each list
 * a repeated message field.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Lot;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;

namespace DRASANEX.Sims4.Network.Clubs
{
    public class ClubBuildingInfo : ProtoMessageBase<ClubBuildingInfo>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public ClubCriteria[] Criterias
		{
			get;
			set;
		}
		
		/// <summary>
		/// Each lot is written as its own length-delimited field 2, and the list keeps its order.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public LotInfoItem[] AvailableLots
		{
			get;
			set;
		}
		
    }
}
