/*
 * Describes one part by a required id and a required body type, plus a 64-bit color shift.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;
using Sims4.GameData.Enums;
namespace DRASANEX.Sims4.Persistence.Outfits
{
	public class PartData : ProtoMessageBase<PartData>
	{
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
		public ulong Id
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
		public BodyType BodyType
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.UInt64), DefaultValue(4.611686E+18f)]
		public ulong ColorShift
		{
			get;
			set;
		}

		/// <summary>
		/// The constructor gives ColorShift a nonzero starting value, so a newly built part does
		/// not begin with a color shift of 0.
		/// </summary>
		public PartData()
		{
			this.ColorShift = 4611686018427387904uL;
		}
	}
}
