/*
 * Sign of a sentiment, with Invalid as the zero value ahead of Positive and Negative.
 */
namespace DRASANEX.Sims4.Network.Commodities
{
    public enum SentimentSignType
    {
        Invalid,
        Positive,
        Negative,
    }
}
