/*
 * Gallery wall-height limits, numbered 0 to 2 from five metres down, with Max at 3.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangeGalleryWallHeight
    {
        UpTo5Meters,
        UpTo4Meters,
        UpTo3Meters,
        Max,
    }
}
