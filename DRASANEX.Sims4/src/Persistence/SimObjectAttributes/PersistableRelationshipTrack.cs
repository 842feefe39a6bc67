/*
 * Protobuf message for one relationship track: a 64-bit id, a float value, a visibility flag and a
 * float tick count.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableRelationshipTrack : ProtoMessageBase<PersistableRelationshipTrack>
	{
		public PersistableRelationshipTrack()
		{
			// DefaultValue(-1f) is only metadata and sets nothing. Without this assignment a new
			// track would hold 0 while its declared default says -1.
			this.TicksUntilDecayBegins = -1f;
		}

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TrackId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Single)]
		[DefaultValue(0f)]
		public float Value
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool Visible
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Single)]
		[DefaultValue(-1f)]
		public float TicksUntilDecayBegins
		{
			get;
			set;
		}
	}
}
