
/*
 * Codes for two Mtx operation kinds: catalog is 0, entitlements 1.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum MtxOpsTypes
    {
        Catalog = 0,
        Entitlements = 1,
    }
}
