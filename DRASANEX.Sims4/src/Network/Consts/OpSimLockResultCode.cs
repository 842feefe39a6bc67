
/*
 * Result codes for sim lock operations; numbers 3 and 4 have no name.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum OpSimLockResultCode
    {
        Set = 0,
        Changed = 1,
        Removed = 2,
        NoResults = 5,
        Error = 99,
    } 
}
