/*
 * Describes a named set of custom content with its URLs, building entirely on the URL-list base,
 * and renders itself for display with a "Set:" prefix.
 */
namespace Sims4TrayImporter
{
    class CCCollectionInfo : CCUrlListInfo
    {
        static CCCollectionInfo _empty;
        CCCollectionInfo(string name, string displayName, bool readOnly = true) : base(name, displayName, readOnly)
        {
        }
        public CCCollectionInfo(string name, params CCUrl[] urls) : base(name, urls)
        {
        }
        public CCCollectionInfo(string name) : base(name)
        {
        }
        public CCCollectionInfo(string name, string displayName, params CCUrl[] urls) : base(name, displayName, urls)
        {
        }
        public CCCollectionInfo(string name, string displayName) : base(name, displayName)
        {
        }
        public CCCollectionInfo()
        {
        }

        public static CCCollectionInfo Empty => _empty ?? (_empty = new CCCollectionInfo(null, "<none>", true));

        public override string ToString()
        {
            var url = FirstUrl;
            var n = DisplayName ?? "<noname>";
            return "Set:" + ((url != null) ? n + " @ " + url.Url.ToString() : n);
        }
    }
}
