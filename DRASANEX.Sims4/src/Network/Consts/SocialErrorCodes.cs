
/*
 * Names social error codes 0 to 8. NoError is zero and therefore default(SocialErrorCodes), so an
 * unset code reads as no error.
 */
namespace DRASANEX.Sims4.Network.Consts 
{
    public enum SocialErrorCodes
    {
        // Error codes between 0-99 are reserved for application_servers/code/exchange/social_rest_handlers.py
        NoError     = 0,
        TooBusy = 1,
        ObjectOwnerNotFound = 2,
        MalformedRequest = 3,
        NoPermission = 4,
        UserBanned = 5,
        UserBlocked = 6,
        ChallengeNotAccepted = 7,
        CandidateNotAvailable = 8,
    }
}
