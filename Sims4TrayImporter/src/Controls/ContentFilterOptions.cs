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

        /// <summary>
        /// Starts with the name saved by UserNameDialog (null when none).
        /// </summary>
        public string UserName { get; set; } = string.IsNullOrEmpty(Properties.Settings.Default.UserName) ? null : Properties.Settings.Default.UserName;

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
