
/*
 * Polarity codes: 0, the default, is Neutral, 1 Negative and 2 Positive.
 */
namespace DRASANEX.Sims4.Network.Sims
{
    public enum Polarity
    {
        Neutral     = 0,
        Negative    = 1,
        Positive    = 2,
    }
}
