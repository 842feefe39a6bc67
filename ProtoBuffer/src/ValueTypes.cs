/*
 * Enums for the encoding and the schema. WireType values fill the low three bits of each tag,
 * ValueTypes numbers field types from Double = 1 to SInt64 = 18, and LabelKinds marks a field as
 * optional, required or repeated.
 */
using System;

namespace ProtoBuffer.Serialization
{
	public enum WireType : SByte
	{
		/// <summary>
		/// None = -1 lies outside the three tag bits, and ProtoWriter rejects it.
		/// </summary>
		None = -1,
		Variant,
		Fixed64,
		String,
		[Obsolete]
		StartGroup,
		[Obsolete]
		EndGroup,
		Fixed32,
		/// <summary>
		/// 8 does not fit in three bits; ProtoWriter masks it to 0 and zigzag-encodes the value.
		/// </summary>
		SignedVariant = 8,
	}

	public enum ValueTypes : Byte
	{
		Unknown = 0,

		Double,
		Float,

		Int64,
		UInt64,
		Int32,

		Fixed64,
		Fixed32,

		Bool,
		String,
		[Obsolete]
		Group,

		Message,
		Bytes,

		UInt32,
		Enum,
		SFixed32,
		SFixed64,
		SInt32,
		SInt64,

		// Other spellings callers use, same values.
		None = Unknown,
		/// <summary>
		/// Aliases share their values, so e.g. ValueTypes.Class == ValueTypes.Message, and ToString
		/// may print either name.
		/// </summary>
		Object = Message, Class = Message, MESSAGE = Message, TYPE_MESSAGE = Message, String_Len = Message,
		STRING = String, TYPE_STRING = String,
		UINT64 = UInt64, ULONG = UInt64, ULong = UInt64, Uint64 = UInt64, UnsignedInt64 = UInt64, TYPE_UINT64 = UInt64,
		UINT32 = UInt32, UInt = UInt32, UINT = UInt32, Uint32 = UInt32, UnsignedInt32 = UInt32, TYPE_UINT32 = UInt32,
		INT32 = Int32, Int = Int32, TYPE_INT32 = Int32,
		INT64 = Int64,
		FLOAT = Float, Single = Float, TYPE_FLOAT = Float,
		BOOL = Bool, TYPE_BOOL = Bool,
		ENUM = Enum, EnumType = Enum, TYPE_ENUM = Enum,
		BYTES = Bytes, ByteArray = Bytes,
		FIXED64 = Fixed64, TYPE_FIXED64 = Fixed64,
		FIXED32 = Fixed32
	};

	public enum LabelKinds : Byte
	{
		NotDefined = 0,
		Optional,
		Required,
		Repeated,

		// Other spellings callers use, same values.
		Unknown = NotDefined,
		Singular = Optional,
		REQUIRED = Required, label_required = Required,
		Array = Repeated, List = Repeated, Repeatable = Repeated, REPEATED = Repeated, label_repeated = Repeated
	}
}
