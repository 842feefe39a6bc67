/*
 * Describes a content creator as a named URL list, reusing the base constructors and adding a
 * shared placeholder and a display string.
 */
namespace Sims4TrayImporter
{
    class CCCreatorInfo : CCUrlListInfo
    {
        static CCCreatorInfo _empty;
        CCCreatorInfo(string name, string displayName, bool readOnly = true) : base(name, displayName, readOnly)
        {
        }
        public CCCreatorInfo(string name, params CCUrl[] urls) : base(name, urls)
        {
        }
        public CCCreatorInfo(string name) : base(name)
        {
        }
        public CCCreatorInfo(string name, string displayName, params CCUrl[] urls) : base(name, displayName, urls)
        {
        }
        public CCCreatorInfo(string name, string displayName) : base(name, displayName)
        {
        }
        public CCCreatorInfo()
        {
        }

        public static CCCreatorInfo Empty => _empty ?? (_empty = new CCCreatorInfo(null, "<none>", true));

        public override string ToString()
        {
            var url = FirstUrl;
            var n = DisplayName ?? "<noname>";
            // Shows "name @ uri" for the URL chosen by FirstUrl, or just the name; "<noname>"
            // covers a display name and Name that are both null.
            return (url != null) ? n + " @ " + url.Url.ToString() : n;
        }
    }
}
