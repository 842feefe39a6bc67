/*
 * Filters a package's index entries by resource type, group and 64-bit instance, each of which is
 * optional. The three search methods share one predicate pattern. A null criterion is ignored and
 * a set one must match. Deleted records are skipped unless includeDeleted is true. The instance is
 * compared as two 32-bit halves, the way the entries store it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sims4.GameData.Extensions
{
    public static class PackageExtensions
    {
        /// <summary>
        /// Deleted records are included here because no compression check is made. The result is
        /// lazy and reads Entries only when enumerated.
        /// </summary>
        public static IEnumerable<Package.IndexEntry> FindResourcesOfType(this Package package, uint resType)
        {
            return package.Entries.Where(k => k.mType == resType);
        }

        /// <summary>
        /// Returns null when no criterion is given or when no entry matches.
        /// </summary>
        public static Package.IndexEntry? Find(this IEnumerable<Package.IndexEntry> indexEntries, uint? type, uint? group, ulong? instance,
            bool includeDeleted = false)
        {
            var byType = type != null;
            var byGroup = group != null;
            var byInstance = instance != null;
            if (byType || byGroup || byInstance)
            {
                var typeValue = byType ? type.Value : default;
                var groupValue = byGroup ? group.Value : default;
                // Splits the instance to match the stored halves: 0x0000000100000002 gives
                // instanceEx 1 and instance 2.
                var instanceExValue = byInstance ? (uint) (instance.Value >> 32) : default;
                var instanceValue = byInstance ? (uint) instance.Value : default;

                bool success = false;
                // For each criterion, flag == (flag && test) is true when the criterion is off and
                // otherwise equals the test. FirstOrDefault alone cannot tell a match from a
                // default value. So success is set only inside the predicate, as its last operand,
                // once an entry passes every test.
                var first = indexEntries.FirstOrDefault(entry =>
                    (includeDeleted || entry.mnCompressionType != Package.CompressionType.DeletedRecord)
                    && (byType == (byType && entry.mType == typeValue)) & (byGroup == (byGroup && entry.mGroup == groupValue))
                                                                        & (byInstance == (byInstance
                                                                           && entry.mInstanceEx ==
                                                                           instanceExValue &&
                                                                           entry.mInstance == instanceValue)) &&
                    (success = true));

                if (success) return first;
            }

            return null;
        }

        /// <summary>
        /// Unlike Find, with no criterion the input is returned unchanged, deleted records
        /// included. The filter is lazy, so it runs again on each enumeration.
        /// </summary>
        public static IEnumerable<Package.IndexEntry> FindAny(this IEnumerable<Package.IndexEntry> indexEntries, uint? type, uint? group,
            ulong? instance, bool includeDeleted = false)
        {
            var byType = type != null;
            var byGroup = group != null;
            var byInstance = instance != null;
            if (byType || byGroup || byInstance)
            {
                var typeValue = byType ? type.Value : default;
                var groupValue = byGroup ? group.Value : default;
                var instanceExValue = byInstance ? (uint) (instance.Value >> 32) : default;
                var instanceValue = byInstance ? (uint) instance.Value : default;

                return indexEntries.Where(entry =>
                        (includeDeleted || entry.mnCompressionType != Package.CompressionType.DeletedRecord) &&
                        (byType == (byType && entry.mType == typeValue)) & (byGroup == (byGroup && entry.mGroup == groupValue))
                        & (byInstance == (byInstance
                            && entry.mInstanceEx == instanceExValue &&
                            entry.mInstance == instanceValue)));
            }

            return indexEntries;
        }

        /// <summary>
        /// A null or empty instances array turns the instance filter off. Each entry's instance is
        /// rebuilt as (instanceEx &lt;&lt; 32) | instance and looked up by linear search, so the
        /// cost grows with entries times instances.
        /// </summary>
        public static IEnumerable<Package.IndexEntry> FindInstances(this IEnumerable<Package.IndexEntry> indexEntries,
            uint? type, uint? group, ulong[] instances, bool includeDeleted = false)
        {
            var byType = type != null;
            var byGroup = group != null;
            var byInstance = instances != null && instances.Length > 0;
            if (byType || byGroup || byInstance)
            {
                var typeValue = byType ? type.Value : default;
                var groupValue = byGroup ? group.Value : default;

                return indexEntries.Where(entry =>
                        (includeDeleted || entry.mnCompressionType != Package.CompressionType.DeletedRecord) &&
                        (byType == (byType && entry.mType == typeValue)) & (byGroup == (byGroup && entry.mGroup == groupValue))
                        & (byInstance == (byInstance
                                          && Array.IndexOf(instances,
                                              ((ulong) entry.mInstanceEx << 32) | entry.mInstance) != -1)));
            }

            return indexEntries;
        }
    }
}
