
/*
 * Motive overlay kinds; 0, the default of an unset value, is Invalid.
 */
namespace DRASANEX.Sims4.Network.Sims
{
    public enum MotiveOverlayType
    {
        Invalid = 0,
        PowerWarning = 1,
    }
}
