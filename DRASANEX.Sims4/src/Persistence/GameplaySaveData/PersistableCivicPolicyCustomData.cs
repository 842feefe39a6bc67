/*
 * Holds one civic policy's saved state: a policy id plus an opaque byte blob whose layout this
 * message does not define.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableCivicPolicyCustomData : ProtoMessageBase<PersistableCivicPolicyCustomData>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong PolicyId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Bytes)]
		[DefaultValue(null)]
		public byte[] CustomData
		{
			get; set;
		}

		#endregion
	}
}
