/*
 * Kinds of exchange download; Max, at 5, counts the five kinds before it.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum DownloadExchangeType
    {
        SmallThumb,
        LargeThumb,
        Payloaddata,
        ExtraThumbs,
        Webmetadata,
        Max,
    }
}
