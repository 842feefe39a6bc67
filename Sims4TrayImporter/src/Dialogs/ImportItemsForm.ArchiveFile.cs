/*
 * Pairs an opened SharpCompress archive with a FileLink for its path, so the install routines can
 * pass both together and log the archive path next to each entry they extract.
 */
using SharpCompress.Archives;
using SharpCompress.Readers;
using Sims4TrayImporter.Helpers;
using System.IO.Compression;

namespace Sims4TrayImporter.Dialogs
{
    partial class ImportItemsForm
    {
        private class ArchiveFile
        {
            public ArchiveFile(IArchive archive, string archiveName)
            {
                this.Archive = archive;
                this.FileSource = new FileLink(archiveName);
            }
            public ArchiveFile(IArchive archive, FileLink fileSource)
            {
                this.Archive = archive;
                this.FileSource = fileSource;
            }

            public IArchive Archive { get; }
            public FileLink FileSource { get; }
        }
    }
}
