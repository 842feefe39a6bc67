
/*
 * Looping state codes, where 0, the default, means looping does not apply.
 */
namespace DRASANEX.Sims4.Network.Sims 
{
    public enum LoopingStates
    {
        NotApplicable = 0,
        Enabled = 1,
        Disabled = 2,
        DisabledLocked = 3,
    }
}
