/*
 * Read-only description of one message field: its number, label kind, value type, name, message
 * type and default value.
 */
using System;

namespace ProtoBuffer.Serialization
{
	public interface IProtoFieldInfo
	{
		Int32 number { get; }
		LabelKinds kind { get; }
		ValueTypes type { get; }
		String name { get; }
		Type message_type { get; }
		Object default_value { get; }
	}
}
