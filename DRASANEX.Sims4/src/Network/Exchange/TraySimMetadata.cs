/*
 * Protobuf message summarizing one sim inside household metadata: names, id, gender, age, species,
 * occult type, breed, aspiration, fame, family relations and trait data. Traits, likes and
 * dislikes each appear twice, as a PersistableTraitTracker object (tags 1, 18 and 20) and as a
 * repeated WebTraitTracker list (tags 10, 19 and 21); nothing in this class keeps the two forms in
 * step. Numeric and enum fields declare 0 as their default, the bool false, and object and string
 * fields null, while the list fields have no default and start null.
 */
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using ProtoBuffer.Serialization;
using Sims4.Common.Enums;
using Sims4.GameData.Enums;
using System;
using System.ComponentModel;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class TraySimMetadata : ProtoMessageBase<TraySimMetadata>
  {
    [ProtoMember(1, ValueTypes.Object)]
    [DefaultValue(null)]
    public PersistableTraitTracker TraitTracker { get; set; }

    [ProtoMember(2, ValueTypes.Object)]
    [DefaultValue(null)]
    public PersistableGenealogyTracker GenealogyTracker { get; set; }

    [ProtoMember(3, ValueTypes.String)]
    [DefaultValue(null)]
    public string FirstName { get; set; }

    [ProtoMember(4, ValueTypes.String)]
    [DefaultValue(null)]
    public string LastName { get; set; }

    [ProtoMember(5, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong Id { get; set; }

    [ProtoMember(6, ValueTypes.Enum)]
    [DefaultValue(default (int))]
    public SimGender Gender { get; set; }

    [ProtoMember(7, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong AspirationId { get; set; }

    /// <summary>
    /// Repeated list of FamilyRelation entries, null until assigned.
    /// </summary>
    [ProtoMember(8, ValueTypes.Object, Kind=LabelKinds.List)]
    public FamilyRelation[] SimRelationships { get; set; }

    [ProtoMember(9, ValueTypes.Enum)]
    [DefaultValue(default (int))]
    public SimAge Age { get; set; }

    [ProtoMember(10, ValueTypes.Object, Kind=LabelKinds.List)]
    public WebTraitTracker[] WebTraitTracker { get; set; }

    [ProtoMember(11, ValueTypes.Object)]
    [DefaultValue(null)]
    public WebAspirationInfo WebAspirationInfo { get; set; }

    [ProtoMember(12, ValueTypes.Enum)]
    [DefaultValue(default (int))]
    public SimSpecies Species { get; set; }

    [ProtoMember(13, ValueTypes.Bool)]
    [DefaultValue(default (bool))]
    public bool IsCustomGender { get; set; }

    [ProtoMember(14, ValueTypes.Enum)]
    [DefaultValue(default (int))]
    public OccultType OccultTypes { get; set; }

    [ProtoMember(15, ValueTypes.String)]
    [DefaultValue(null)]
    public string BreedName { get; set; }

    /// <summary>
    /// Carried alongside the BreedName string; this class does not derive either one from the
    /// other.
    /// </summary>
    [ProtoMember(16, ValueTypes.UInt32)]
    [DefaultValue(default (int))]
    public uint BreedNameKey { get; set; }

    [ProtoMember(17, ValueTypes.Object)]
    [DefaultValue(null)]
    public TrayRankedStatMetadata Fame { get; set; }

    [ProtoMember(18, ValueTypes.Object)]
    [DefaultValue(null)]
    public PersistableTraitTracker LikeTraitTracker { get; set; }

    [ProtoMember(19, ValueTypes.Object, Kind=LabelKinds.List)]
    public WebTraitTracker[] WebLikeTraitTracker { get; set; }

    [ProtoMember(20, ValueTypes.Object)]
    [DefaultValue(null)]
    public PersistableTraitTracker DislikeTraitTracker { get; set; }

    [ProtoMember(21, ValueTypes.Object, Kind=LabelKinds.List)]
    public WebTraitTracker[] WebDislikeTraitTracker { get; set; }
  }
}
