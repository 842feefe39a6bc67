/*
 * Adds a SortedSet union that does nothing when the other sequence is null.
 */
using System.Collections.Generic;

namespace Sims4TrayImporter.Extensions
{
    static class SortedSetExtensions
    {
        public static void UnionWithIfNotNull<T>(this SortedSet<T> o, IEnumerable<T> others)
        {
            if (others != null)
                o.UnionWith(others);
        }
    }
}
