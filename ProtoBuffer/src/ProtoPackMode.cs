/*
 * Byte-sized packing setting with three values: not set, normal and packed. Every alias below maps
 * onto one of these, so aliases compare equal to them.
 */
using System;

namespace ProtoBuffer.Serialization
{
	public enum ProtoPackMode : Byte
	{
		NotSet = 0,
		Normal = 1,
		Packed = 2,

		// Other spellings callers use, same values.
		Unknown = NotSet,
		PACKED = Packed, PackAlways = Packed, Pack = Packed, TRUE = Packed, DataPackOpen = Packed,
		ProtoPackRepeats = Packed, Linear = Packed, Array = Packed, ARRAY = Packed, Direct = Packed
	}
}
