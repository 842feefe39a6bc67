
namespace DRASANEX.Sims4.Network.Consts 
{
    // NOTE: Common/OriginPresence.h should include an enumeration
    // that corresponds to this enum. Do not forget to update it.
    public enum OnlinePresenceStatus 
    {
        /// <summary>
        /// Online to Xa have implicit values 1 to 5. Inserting a member shifts every value after
        /// it, which breaks the corresponding header enum noted above.
        /// </summary>
        Unavailable = 0,
        Online,
        Away,
        Chat,
        Dnd,
        Xa,
        /// <summary>
        /// OriginOnline and OriginAway follow implicitly as 101 and 102.
        /// </summary>
        OriginUnavailable = 100,
        OriginOnline,
        OriginAway
    }

}
