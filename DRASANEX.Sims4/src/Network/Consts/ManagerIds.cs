/*
 * Manager identifiers numbered from 0, starting at Unmanaged and ending at TravelGroup with value
 * 10.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    using System;
    public enum ManagerIds
    {
        Unmanaged,
        Object,
        SocialGroup,
        SimInfo,
        Client,
        Situation,
        Party,
        Household,
        System,
        Inventory,
        TravelGroup,
    }
}
