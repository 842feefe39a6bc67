using System;
using System.Collections.Generic;

namespace FindPackage
{
    /// <summary>
    /// The plugin's shared state: the open window, its labels, the search mode with its search
    /// data, the global flags and the state of the last search.
    /// </summary>
    internal static class AppMain
    {
        private static readonly SearchDataTGI searchDataTGI = new SearchDataTGI();
        private static readonly SearchDataSTBL searchDataSTBL = new SearchDataSTBL();
        private static readonly SearchDataBINARY searchDataBINARY = new SearchDataBINARY();
        private static IDictionary<string, string> localizations = new Dictionary<string, string>();

        public static IAppUI GUI { get; set; }

        public static IDictionary<string, string> Localizations
        {
            get => localizations;
            set => localizations = value ?? new Dictionary<string, string>();
        }

        public static SearchMode SearchMode { get; set; } = SearchMode.TGI;

        /// <summary>
        /// The search data of the current mode. Nothing assigns it: it follows SearchMode.
        /// </summary>
        public static ISearchData SearchData
        {
            get
            {
                switch (SearchMode)
                {
                    case SearchMode.STBL: return searchDataSTBL;
                    case SearchMode.BINARY: return searchDataBINARY;
                    default: return searchDataTGI;
                }
            }
        }

        public static SearchFlags Flags { get; } = new SearchFlags();

        /// <summary>
        /// "Searching" while a search runs, "SearchDone" after it.
        /// </summary>
        public static string State { get; set; }

        public static DateTime SearchStart { get; set; }

        public static DateTime SearchEnd { get; set; }

        public static void UpdateUI(object data) => GUI?.UpdateUI(data);

        public static void ReadUI() => GUI?.ReadUI();
    }
}
