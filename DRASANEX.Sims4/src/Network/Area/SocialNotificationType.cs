/*
 * Kinds of social notification, numbered from 0 in declaration order, from Chat through Exchange.
 */
namespace DRASANEX.Sims4.Network.Area
{
    public enum SocialNotificationType
    {
        Chat,
        BuddyList,
        BuddyListInvite,
        Wall,
        Gameplay,
        Mtx,
        Immediate,
        GameplayAspiration,
        System,
        Exchange,
    }
}
