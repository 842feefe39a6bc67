/*
 * Outcome of a billing client response: Success is 0, Failure is 1.
 */
namespace DRASANEX.Sims4.Network.BillingClient
{
    public enum BillingClientResponseType
    {
        Success,
        Failure,
    }
}
