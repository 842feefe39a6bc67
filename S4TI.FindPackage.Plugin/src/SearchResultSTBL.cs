/*
 * Holds the outcome of a string table search: a list of packages, each with the matching strings
 * found in it. The interface properties expose the same lists as plain sequences and yield nothing
 * when a list is null.
 */
using System;
using System.Collections.Generic;

using Sims4.GameData;

namespace FindPackage
{
    internal class SearchResultSTBL : ISearchResult
    {
        /// <summary>
        /// SearchDataSTBL creates and fills this list during the search; Items is the same list
        /// seen as read-only.
        /// </summary>
        internal List<SearchResultSTBLEntry> _items { get; set; }

        public IReadOnlyList<SearchResultSTBLEntry> Items => this._items;

        IEnumerable<ISearchResultEntry> ISearchResult.Items
        {
            get
            {
                if (this._items != null)
                {
                    foreach (SearchResultSTBLEntry entry in this._items)
                    {
                        yield return entry;
                    }
                }
            }
        }
    }

    internal class SearchResultSTBLEntry : ISearchResultEntry
    {
        public PathReference PathReference { get; set; }

        public List<STBLEntry> Entries { get; set; }

        IEnumerable<Object> ISearchResultEntry.Entries
        {
            get
            {
                if (this.Entries != null)
                {
                    foreach (STBLEntry entry in this.Entries)
                    {
                        yield return entry;
                    }
                }
            }
        }
    }
}
