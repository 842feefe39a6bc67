using System;

namespace ProtoBuffer.Serialization
{
	/// <summary>
	/// NotSet is zero, so a default value means no pack mode has been chosen.
	/// </summary>
	public enum ProtoPackMode : Byte
	{
		NotSet = 0,
		Normal = 1,
		Packed = 2
	}
}
