/*
 * Platforms an exchange item can come from, spaced in steps of 100 from Unknown at 0.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangeItemPlatform
    {
        Unknown = 0,
        Windows = 100,
        Osx = 200,
        Ps4 = 300,
        Xb1 = 400,
    }
}
