namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// The library's filters (search text, creator, item types), shared by both views through
    /// ContentListCommonCache.FilterOptions. Every type is shown at first, as the views' type
    /// buttons start checked.
    /// </summary>
    internal class ContentFilterOptions
    {
        public string SearchText { get; set; }

        public string UserName { get; set; }

        public UserNameOption UserNameOption { get; set; }

        public bool ShowHHType { get; set; } = true;

        public bool ShowBPType { get; set; } = true;

        public bool ShowROType { get; set; } = true;

        /// <summary>
        /// The view that last changed the options.
        /// </summary>
        public ContentListViewMode ModifiedByViewMode { get; set; }
    }
}
