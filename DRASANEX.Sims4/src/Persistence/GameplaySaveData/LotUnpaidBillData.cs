/*
 * Records an unpaid money amount for a lot along with its zone id, its situation id and a packed
 * list of the sim ids on the lot.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class LotUnpaidBillData : ProtoMessageBase<LotUnpaidBillData>
	{
		/// <summary>
		/// MoneyAmount is unsigned, so it cannot hold a negative amount. Every id field here uses
		/// the 8-byte Fixed64 encoding.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt32), DefaultValue(0)]
		public uint MoneyAmount
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong SituationId
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] SimIdsOnLot
		{
			get;
			set;
		}
	}
}
