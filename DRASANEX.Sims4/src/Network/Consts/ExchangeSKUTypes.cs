/*
 * SKU codes; Esku2Test has value 1, the same as EskuCasDemo.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangeSKUTypes
    {
        EskuCasDemo = 1,
        EskuBaseGame = 2,
        EskuTest = 4,
        Esku2Test = 1,
    }
}
