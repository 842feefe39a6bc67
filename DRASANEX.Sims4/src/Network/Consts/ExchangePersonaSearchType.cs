/*
 * Persona search platforms spaced by ten: Origin is 10, Ps4 20 and Xb1 30.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangePersonaSearchType
    {
        Origin = 10,
        Ps4 = 20,
        Xb1 = 30,
    }
}
