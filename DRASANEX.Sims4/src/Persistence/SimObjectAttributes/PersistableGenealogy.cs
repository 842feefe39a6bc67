/*
 * Stores a sim's family ties as a flat list of FamilyRelation messages, each naming a relation
 * kind and the related sim's id. PersistableGenealogyTracker wraps that list.
 */
using System;
using ProtoBuffer.Serialization;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	public class FamilyRelation : ProtoMessageBase<FamilyRelation>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
		public RelationshipIndex RelationType
		{
			// Both fields are labelled Required, so each entry must carry both a relation type and
			// a sim id to be a complete message.
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
		public ulong SimId
		{
			get;
			set;
		}


		#endregion
	}

	///-- Class --/// 
	/// <summary>
	/// 
	///  PersistableGenealogyTracker 
	/// 
	/// </summary>
	public class PersistableGenealogyTracker : ProtoMessageBase<PersistableGenealogyTracker>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public FamilyRelation[] FamilyRelations
		{
			get;
			set;
		}


		#endregion
	}
}
