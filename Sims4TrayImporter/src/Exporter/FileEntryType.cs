/*
 * Tells a folder entry from a file entry; Folder is 0 and File is 1.
 */
namespace Sims4TrayImporter.Exporter
{
    internal enum FileEntryType
    {
        Folder,
        File,
    }
}
