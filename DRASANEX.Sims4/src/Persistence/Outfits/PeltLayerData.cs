/*
 * Stores one pelt layer as a 64-bit layer id and a 32-bit color, both defaulting to 0.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Outfits
{
	public class PeltLayerData : ProtoMessageBase<PeltLayerData>
	{
		[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
		public ulong LayerId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
		public uint Color
		{
			get;
			set;
		}
	}
}
