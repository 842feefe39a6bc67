
/*
 * Effect transition kinds: 0, the default, is soft and 1 is hard.
 */
namespace DRASANEX.Sims4.Network.VFX
{
    public enum VFXTransitionType
    {
        SoftTransition = 0,
        HardTransition = 1,
    }
}
