
namespace DRASANEX.Sims4.Network.Consts {
    /// <summary>
    /// These map directly to the 'service' persistence schema
    /// Must be kept in sync
    /// </summary>
    public enum Service  // Keep updated in persistence/object_cache.py
    {
        /// <summary>
        /// These numbers are persisted, so changing one misreads stored rows that use the old
        /// value.
        /// </summary>
        Origin = 0,
        Cassandra = 1,
        Database = 2
    }
}
