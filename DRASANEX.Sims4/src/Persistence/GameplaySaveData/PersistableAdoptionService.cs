/*
 * Describes the adoption service's save message. It holds a repeated list of adoptable sims, and
 * each entry is a sim id with a creation time.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class AdoptableSimData : ProtoMessageBase<AdoptableSimData>
	{
		#region Public Fields

		/// <summary>
		/// Fixed64 always writes the id as eight bytes, whereas CreationTime is written as a
		/// varint.
		/// </summary>
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong AdoptableSimId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CreationTime
		{
			get; set;
		}

		#endregion
	}

	public class PersistableAdoptionService : ProtoMessageBase<PersistableAdoptionService>
	{
		#region Public Fields

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public AdoptableSimData[] AdoptableSimData
		{
			get; set;
		}

		#endregion
	}
}
