/*
 * Three deserialization contracts, each reading from a byte array or a stream. The two marked
 * obsolete return the result, one as object and one typed as T, while IProtoDeserializableNEW
 * returns nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ProtoBuffer.Serialization
{
	[Obsolete]
	public interface IProtoDeserializable : IProtoSupportSerialization
	{
		object Deserialize(Byte[] data);
		object Deserialize(Stream stream);
	}

	public interface IProtoDeserializableNEW : IProtoSupportSerialization
	{
		void Deserialize(Byte[] data);
		void Deserialize(Stream stream);
	}

	// generics so IList<> fields can be directly supported
	[Obsolete]
	public interface IProtoDeserializable<T> : IProtoSupportSerialization
	{
		T Deserialize(Byte[] data);
		T Deserialize(Stream stream);
	}
}
