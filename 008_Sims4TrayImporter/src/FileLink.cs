namespace Sims4TrayImporter
{
    class FileLink
    {
        public string filename;
        public string source;
        public FileLink(string filename)
        {
            this.filename = filename;
        }

        public FileLink(string filename, string source)
        {
            this.filename = filename;
            this.source = source;
        }

        /// <summary>
        /// Any non-null source, even an empty one, marks the file as coming from an archive.
        /// </summary>
        public bool IsFromArchive
        {
            get
            {
                return (source != null);
            }
        }

        public string FullPath
        {
            get
            {
                // Gives "source|filename" when both are non-blank, e.g. "a.zip|b.package",
                // otherwise whichever one is non-blank.
                return (!string.IsNullOrWhiteSpace(filename)) ? ((!string.IsNullOrWhiteSpace(source)) ? source + "|" + filename : filename) : ((!string.IsNullOrWhiteSpace(source)) ? source : filename);
            }
        }
    }
}
