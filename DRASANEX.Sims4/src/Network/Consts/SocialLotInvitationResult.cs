
/*
 * Outcomes are numbered implicitly: NoInvitation 0, AcceptFailed 1, Success 2, so reordering the
 * members changes them.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum SocialLotInvitationResult
    {
        NoInvitation,
        AcceptFailed,
        Success
    }
}
