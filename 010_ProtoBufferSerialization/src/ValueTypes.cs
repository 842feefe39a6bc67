using System;

namespace ProtoBuffer.Serialization
{
	/// <summary>
	/// Values 0 to 5 match the wire's 3-bit type codes; None and SignedVariant do not fit in 3 bits
	/// and are only used inside this library.
	/// </summary>
	public enum WireType : SByte
	{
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
		/// Only used in this library; the low 3 bits become 0, so it is written as a varint tag.
		/// </summary>
		SignedVariant = 8,
	}

	/// <summary>
	/// Field value types; Unknown is the zero default.
	/// </summary>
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
		SInt64
	};

	public enum LabelKinds : Byte
	{
		NotDefined = 0,
		Optional,
		Required,
		Repeated
	}
}
