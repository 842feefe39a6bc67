
/*
 * Mixer state codes from 0 to 5; the default value, 0, is Available.
 */
namespace DRASANEX.Sims4.Network.Sims
{
    public enum MixerStateTypes
    {
        Available = 0,
        Pending = 1,
        Active = 2,
        Cooldown = 3,
        Disabled = 4,
        PendingFail = 5,
    }  
}
