/*
 * Declares three message classes on ProtoMessageBase, each a set of auto-properties tied to
 * numbered fields by ProtoMemberAttribute, with no logic of their own. CustomizableObjectDataList
 * wraps an array of CustomizableObjectData, so one list message carries any number of per-object
 * records. MakeMemoryFromPhoto stands alone. Warning 1591, raised for public members without XML
 * documentation, is switched off for the whole file and restored at its end.
 */
#pragma warning disable 1591

using System.ComponentModel;
using ProtoBuffer;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.Math;
using DRASANEX.Sims4.Network.UI;
using DRASANEX.Sims4.S4Common;

namespace DRASANEX.Sims4.Network.DistributorOps
{
	/// <summary>
	/// The first ProtoMemberAttribute argument runs 1 through 7 across the properties below, giving
	/// each one a distinct field number; reusing a number would make two properties claim the same
	/// field.
	/// </summary>
	public class CustomizableObjectData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.CustomizableObjectData>
	{
		public CustomizableObjectData()
		{
			// Matches the DefaultValue of 4294967295 declared on TextureEffect, which is
			// uint.MaxValue. Without this line a new instance would hold 0 while the attribute
			// states 4294967295.
			TextureEffect = uint.MaxValue;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)6)]
		[DefaultValue(0)]
		public ulong ObjectId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Raw bytes with no length or layout rule in this class; a new instance holds null, as
		/// DefaultValue(null) states.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)12)]
		[DefaultValue(null)]
		public byte[] Attributes
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)6)]
		[DefaultValue(0)]
		public ulong TextureId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)13)]
		[DefaultValue(0)]
		public uint MaterialVariant
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)13)]
		[DefaultValue(4294967295L)]
		public uint TextureEffect
		{
			get;
			set;
		}
		
		/// <summary>
		/// Both ParentId and ObjectId are ulong but are declared with different ValueTypes
		/// arguments, so copying one attribute onto the other changes how that field is declared.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(6, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0)]
		public ulong ParentId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(7, (ProtoBuffer.Serialization.ValueTypes)13)]
		[DefaultValue(0)]
		public uint SlotHash
		{
			get;
			set;
		}
	}
	
	public class CustomizableObjectDataList : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.CustomizableObjectDataList>
	{
		public CustomizableObjectDataList()
		{
		}
		
		/// <summary>
		/// The array is null until assigned, and nothing here rejects null elements or two entries
		/// with the same ObjectId.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
		public DRASANEX.Sims4.Network.DistributorOps.CustomizableObjectData[] ObjectData
		{
			get;
			set;
		}
	}
	
	public class MakeMemoryFromPhoto : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.MakeMemoryFromPhoto>
	{
		public MakeMemoryFromPhoto()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public ulong HouseholdId
		{
			get;
			set;
		}
		
		/// <summary>
		/// A new instance holds null here, since nothing in the constructor assigns the array.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
		public ulong[] SimIds
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public ulong TextureId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)13)]
		[DefaultValue(0)]
		public uint FilterStyle
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(false)]
		public bool Favorite
		{
			get;
			set;
		}
		
		/// <summary>
		/// Plain string with no format checked here; it stays null unless set.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(6, (ProtoBuffer.Serialization.ValueTypes)9)]
		[DefaultValue(null)]
		public string TimeStamp
		{
			get;
			set;
		}
	}
}
#pragma warning restore 1591
