/*
 * Pairs a package file's FileSource with its FileCache; FileTreeCache stores one of these per full
 * file path.
 */
namespace Sims4TrayImporter.CCTracking
{
    class FileTreeEntry
    {
        public FileTreeEntry()
        {
        }

        public FileTreeEntry(FileSource fileSource, FileCache fileCache)
        {
            FileSource = fileSource;
            FileCache = fileCache;
        }

        public FileSource FileSource { get; set; }
        public FileCache FileCache { get; set; }
    }
}
