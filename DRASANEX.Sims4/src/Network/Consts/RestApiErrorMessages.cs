
namespace DRASANEX.Sims4.Network.Consts {
    /// <summary>
    /// No member holds 0, so default(RestApiErrorMessages) has no name and is not Success.
    /// </summary>
    public enum RestApiErrorMessages {
        Success = 1,
        NoRef = 2,
        NoNucleus = 3,
        NoExchange = 4,
        NoSocial = 5,
        Retry = 6,
        GalleryConnectionFailed = 7,
        NeedAuth = 8,
        Busy = 9,
        Profane = 10,
        TooLong = 11,
        // These errors are custom... Python dispatcher returns NoRefError instead of InvalidRequest
        InvalidSocial = 12,
        InvalidExchange = 13,
    }
}
