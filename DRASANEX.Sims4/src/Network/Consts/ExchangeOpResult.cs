/*
 * Result codes for exchange operations: Success is 0, and the remaining members follow in order as
 * 1 to 15.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangeOpResult
    {
        Success = 0,
        UploadFailed,
        NotFound,
        InvalidOp,
        ReplaywriteFail,
        DeleteFailed,
        FileTooLarge,
        PersonaNotFound,
        TrendLookupFailure,
        Banned,
        Timeout,
        FailThrottle,
        IgnoreError,
        Msg,
        Fail,
        CgObjectFail,
    }
}
