/*
 * Relationship slots numbered implicitly from 0 (Mother) to 17 (Cousin). None is 6, so the default
 * value is Mother rather than None, and inserting a member renumbers every later one.
 */
namespace Sims4.UserData.Persistence
{
    public enum RelationshipIndex
    {
        Mother,
        Father,
        Mothers_Mom,
        Mothers_Father,
        Fathers_Mom,
        Fathers_Father,
        None,
        Parent,
        Sibling,
        Spouse,
        Unused1,
        Unused2,
        Descendant,
        Grandparent,
        Grandchild,
        Siblings_Children,
        Parents_Sibling,
        Cousin,
    }
}
