/*
 * Holds the outcome of a byte-pattern search: a list of packages, each with the resources where
 * the pattern was found. The interface views walk the same lists lazily and yield nothing when a
 * list is null.
 */
using System;
using System.Collections.Generic;

using Sims4.GameData;

namespace FindPackage
{
    internal class SearchResultBINARY : ISearchResult
    {
        /// <summary>
        /// SearchDataBINARY creates this list and appends to it during the search; Items is the
        /// same list seen as read-only.
        /// </summary>
        internal List<SearchResultBINARYEntry> _items { get; set; }

        public IReadOnlyList<SearchResultBINARYEntry> Items => this._items;

        IEnumerable<ISearchResultEntry> ISearchResult.Items
        {
            get
            {
                if (this._items != null)
                {
                    foreach (SearchResultBINARYEntry entry in this._items)
                    {
                        yield return entry;
                    }
                }
            }
        }
    }

    internal class SearchResultBINARYEntry : ISearchResultEntry
    {
        public PathReference PathReference { get; set; }

        public List<BINARYEntry> Entries { get; set; }

        IEnumerable<Object> ISearchResultEntry.Entries
        {
            get
            {
                if (this.Entries != null)
                {
                    foreach (BINARYEntry entry in this.Entries)
                    {
                        yield return entry;
                    }
                }
            }
        }
    }

    internal struct BINARYEntry
    {
        public Package.IndexEntry IndexEntry { get; set; }

        /// <summary>
        /// Offset of the first match within the resource's stream. Length is the pattern's byte
        /// count, so the match spans Position to Position + Length − 1.
        /// </summary>
        public Int32 Position { get; set; }

        public Int32 Length { get; set; }
    }
}
