/*
 * Base contract for both serializable and deserializable types: it exposes the numbers of present
 * fields, fields left uninterpreted, and a method that returns ProtoFieldInfo descriptors.
 */
using System;
using System.Collections.Generic;

using Constants = ProtoBuffer.Serialization.ProtoFieldInfo;

namespace ProtoBuffer.Serialization
{
	// base interface for class using proto serialization/deserialization
	public interface IProtoSupportSerialization
	{
		List<Int32> PresentFieldList { get; }
		List<ProtoFieldResult> UninterpretedFields { get; }
		ProtoFieldInfo[] ProtoCreateHelpers();
	}
}
