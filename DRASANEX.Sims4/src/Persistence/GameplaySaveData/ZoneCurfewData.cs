/*
 * Holds one curfew entry as a time and a type; GameplayZoneData keeps a repeated list of these at
 * tag 17.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class ZoneCurfewData : ProtoMessageBase<ZoneCurfewData>
	{
		[ProtoMember(1, ValueTypes.Int32), DefaultValue(-1)]
		public int Time
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Int32), DefaultValue(1)]
		public int CurfewType
		{
			get;
			set;
		}

		/// <summary>
		/// Both declared defaults, -1 and 1, are assigned here because auto-properties would
		/// otherwise start at 0.
		/// </summary>
		public ZoneCurfewData()
		{
			this.Time = -1;
			this.CurfewType = 1;
		}
	}
}
