/*
 * Contracts for the search flow: UI classes read and refresh their state, search data runs a
 * search, and each result entry groups found objects under a path.
 */
using System.Collections.Generic;

namespace FindPackage
{
	interface IAppUI
	{
		void ReadUI();
		void UpdateUI( object data );
	}

	interface ISearchData
	{
		string Text { get; set; }
		SearchFlags Flags { get; }

		ISearchResult Search();
	}

	interface ISearchResult
	{
		IEnumerable<ISearchResultEntry> Items { get; }
	}

	interface ISearchResultEntry
	{
		PathReference PathReference { get; set; }
		IEnumerable<object> Entries { get; }
	}
}
