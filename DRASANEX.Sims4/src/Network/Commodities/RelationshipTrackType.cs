/*
 * Kind of relationship track: Relationship is 0, Sentiment is 1.
 */
namespace DRASANEX.Sims4.Network.Commodities
{
    public enum RelationshipTrackType
    {
        Relationship,
        Sentiment,
    }
}
