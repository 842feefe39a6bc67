/*
 * Length of a sentiment, with Invalid as the zero value ahead of Long and Short.
 */
namespace DRASANEX.Sims4.Network.Commodities
{
    public enum SentimentDurationType
    {
        Invalid,
        Long,
        Short,
    }
}
