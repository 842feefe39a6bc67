/*
 * Protobuf message for one entry in PersistableCommodityTracker. It holds a 64-bit name hash, a
 * float value, a startup flag, a nested LocalizedString message and a 64-bit time of last change.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class Commodity : ProtoMessageBase<Commodity>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong NameHash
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
		public bool ApplyBuffOnStartUp
		{
			get;
			set;
		}

		/// <summary>
		/// This is the only reference-typed field here. DefaultValue(null) is only metadata and
		/// creates no instance, so the property stays null until it is assigned.
		/// </summary>
		[ProtoMember(4, ValueTypes.Message)]
		[DefaultValue(null)]
		public LocalizedString BuffReason
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TimeOfLastValueChange
		{
			get;
			set;
		}
	}
}
