
/*
 * Names the int codes carried by social cluster messages: login and logoff, presence, feed updates
 * and subscriptions, broadcasts and REST user registration.
 */
namespace DRASANEX.Sims4.Network.Social
{
    public enum SocialClusterMessageType : int
    {
        Login = 0,
        Logoff = 1,
        PresenceUpdate = 2,
        FeedUpdate = 3,
        AddFeedSub = 4,
        RemoveFeedSub = 5,
        /// <summary>
        /// 7 has no member.
        /// </summary>
        BroadcastPrivOp = 6,
        BroadcastQueued = 8,
		BroadcastCacheInvalidate = 9,
        RestUserRegister = 10,
    }
}
