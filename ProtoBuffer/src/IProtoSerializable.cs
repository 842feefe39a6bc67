/*
 * Contract for encoding an object into a new byte array or onto a given stream; ProtoWriter uses
 * the array form for nested messages.
 */
using System;
using System.IO;

namespace ProtoBuffer.Serialization
{
	public interface IProtoSerializable : IProtoSupportSerialization
	{
		Byte[] Serialize();
		void Serialize(Stream stream);
	}
}
