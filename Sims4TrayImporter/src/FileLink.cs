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

        /// <summary>
        /// Two links are equal when file name and source are equal (ordinal), so a new link finds
        /// a dictionary entry made with another instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is FileLink other && string.Equals(filename, other.filename, System.StringComparison.Ordinal) && string.Equals(source, other.source, System.StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return ((filename?.GetHashCode() ?? 0) * 397) ^ (source?.GetHashCode() ?? 0);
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
