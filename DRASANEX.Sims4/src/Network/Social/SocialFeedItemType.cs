
namespace DRASANEX.Sims4.Network.Social 
{
    // NOTE: Common/Global.h should include an enumeration
    // that corresponds to this enum. Do not forget to update it.
    public enum SocialFeedItemType
    {
        ItemDownloaded,
        ItemUploaded,
        ItemFavorited,    
        ItemCommented,
        ItemShowcased,
        ProfileCommented,
        NewFollowers,
    }
}
