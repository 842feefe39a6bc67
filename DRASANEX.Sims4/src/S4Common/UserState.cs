
/*
 * Login states take 1 to 5, and server connections take 100, 200 and 300. The default, 0, has no
 * name.
 */
namespace DRASANEX.Sims4.S4Common
{
    public enum UserState
    {
        UserStatePending = 1,
        UserStateLoggedIn = 2,
        UserStateLoggedOut = 3,
        UserStateTimedout = 4,
        UserStateBadLogin = 5,

        // Keep updated in vic2_connection.py
        ConnectedToMtxServer = 100,
        ConnectedToExchangeServer = 200,
        ConnectedToSocialServer = 300,
    }
}
