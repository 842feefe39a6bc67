/*
 * Plain record of one web item: its name, links, thumbnail addresses, creator, date and counts as
 * strings, plus an integer level; ToString returns uri.
 */
namespace Sims4TrayImporter
{
    class WebElement
    {
        public string name;
        public string uri;
        public string thumb_uri;
        public string thumb_uri_temp;
        public string creator;
        public string date;
        public string favorites;
        public string downloads;
        public int level;
        public override string ToString()
        {
            return uri;
        }
    }
}
