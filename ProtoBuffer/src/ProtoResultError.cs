/*
 * Result codes for reading: none, end of stream, bad format or unknown; StreamEnd equals
 * EndOfStream.
 */
using System;

namespace ProtoBuffer.Serialization
{
	public enum ProtoResultError : Int32
	{
		None = 0,
		EndOfStream,
		BadFormat,
		Unknown,

		StreamEnd = EndOfStream
	}
}
