
/*
 * Fixed system object ids; SystemGeneric is 1, so 0 has no name.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum SystemObjectIds
    {
        SystemGeneric = 1,
    }
}
