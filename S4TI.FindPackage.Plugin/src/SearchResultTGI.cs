/*
 * Holds a search outcome made of packages, each with the index entries that matched in it. Through
 * the interfaces only PathReference and Entries are seen; RawData is reachable only through the
 * concrete type.
 */
using System;
using System.Collections.Generic;

using Sims4.GameData;

namespace FindPackage
{
    internal class SearchResultTGI : ISearchResult
    {
        internal List<SearchResultTGIEntry> _items { get; set; }

        public IReadOnlyList<SearchResultTGIEntry> Items => this._items;

        IEnumerable<ISearchResultEntry> ISearchResult.Items
        {
            get
            {    
                if (this._items != null)
                {
                    foreach (SearchResultTGIEntry entry in this._items)
                    {
                        yield return entry;
                    }
                }
            }
        }
    }

    internal class SearchResultTGIEntry : ISearchResultEntry
    {
        public PathReference PathReference { get; set; }

        public List<Package.IndexEntry> Entries { get; set; }

        public List<String> RawData { get; set; }

        /// <summary>
        /// Yields the index entries one at a time, or nothing when Entries is null.
        /// </summary>
        IEnumerable<Object> ISearchResultEntry.Entries
        {
            get
            {
                if (this.Entries != null)
                {
                    foreach (Package.IndexEntry indexEntry in this.Entries)
                    {
                        yield return indexEntry;
                    }
                }
            }
        }
    }
}
