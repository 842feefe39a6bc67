using System;
using System.Runtime.InteropServices;

namespace ProtoBuffer.Serialization
{
	/// <summary>
	/// Value types overlap at offset 4 and references at 16; the runtime rejects a reference
	/// overlapping a value type, which is why they have separate offsets.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct ProtoVariantValue
	{
		[FieldOffset(0)]
		public ValueTypes ValueType;


		// Has to offset all value types to 4 byte alginment

		[FieldOffset(4)]
		public Boolean _boolValue;

		[FieldOffset(4)]
		public Int32 _intValue;

		[FieldOffset(4)]
		public UInt32 _uintValue;

		[FieldOffset(4)]
		public Single _floatValue;

		/// <summary>
		/// 8-byte members run from offset 4 to 12, below the pointer-aligned reference slot.
		/// </summary>
		[FieldOffset(4)]
		public UInt64 _ulongValue;

		[FieldOffset(4)]
		public Int64 _longValue;

		[FieldOffset(4)]
		public Double _doubleValue;

		[FieldOffset(16)]
		public String _stringValue;

		[FieldOffset(16)]
		public Array _arrayValue;

		[FieldOffset(16)]
		public Enum _enumValue;

		[FieldOffset(16)]
		public Object _objectValue;
	}
}
