
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public enum RelationshipIndex
    {
        /// <summary>
        /// Mother to FathersFather and None have implicit values 0 to 6 and are stored in
        /// persistence. Reordering them changes saved data.
        /// </summary>
        Mother,
        Father,
        MothersMom,
        MothersFather,
        FathersMom,
        FathersFather,
        None,

        // Don't use, it should be only used in easter egg hunting, not stored in persistence
        Parent,
        Sibling,
        Spouse,
        Unused1,
        Unused2,
        Descendant,
        Grandparent,
        Grandchild,
        SiblingsChildren,
        ParentsSibling,
        Cousin,
    }
}
