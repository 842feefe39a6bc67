
/*
 * Eco footprint states numbered implicitly: Green is 0, Neutral 1, Industrial 2.
 */
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
    public enum EcoFootprintStateType
    {
        Green,
        Neutral,
        Industrial,
    }
}
