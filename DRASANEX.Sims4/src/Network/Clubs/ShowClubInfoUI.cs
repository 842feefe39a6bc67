/*
 * Tells the client which club's info panel to show by sending its 64-bit club id.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Clubs
{
    public class ShowClubInfoUI : ProtoMessageBase<ShowClubInfoUI>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_UINT64)]
		[DefaultValue(0)]
		public ulong ClubId
		{
			get;
			set;
		}
		
    }
}
