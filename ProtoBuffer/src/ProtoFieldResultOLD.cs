/*
 * Obsolete mutable struct holding one decoded field's tag, number, wire type and boxed value, plus
 * a success flag, an error code and a name; the debugger shows them on one line.
 */
using System;
using System.Diagnostics;

namespace ProtoBuffer.Serialization
{
	[Obsolete]
	[DebuggerDisplay("number: {number}, tag: {tag}, type: {wire_type}, name: {name}, value: {value}")]
	public struct ProtoFieldResultOLD
	{
		public Int32? index;

		public Int32 tag;
		public Int32 number;
		public WireType wire_type;

		public Object value;

		/* Additional stuff added to the deserializer */
		public Boolean success;
		public ProtoResultError error;
		public String name;
	}
}
