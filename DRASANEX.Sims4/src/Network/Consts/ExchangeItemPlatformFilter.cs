/*
 * Platform filters: groupings numbered 0 to 3, then single platforms at 200 to 203, which differ
 * from the ExchangeItemPlatform values.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    using System;
    public enum ExchangeItemPlatformFilter
    {
        All,
        Local,
        Desktop,
        Console,
        Windows = 200,
        Osx = 201,
        Ps4 = 202,
        Xb1 = 203,
    }
}
