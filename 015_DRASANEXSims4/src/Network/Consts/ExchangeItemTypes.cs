namespace DRASANEX.Sims4.Network.Consts
{
    /// <summary>
    /// AllTypes = 4 is a query value, and ItemTypeMax = 5 is the bound.
    /// </summary>
    public enum ExchangeItemTypes
    {
        InvalidType = 0,
        Household = 1,
        Blueprint = 2,
        Room = 3,
        AllTypes = 4,
        ItemTypeMax = 5,
    }
}
