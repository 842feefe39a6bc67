using System;
using Sims4.GameData;

namespace Sims4.UserData
{
    /// <summary>Represents and provides convenient access to a <see cref="Uri"/> source for a file.</summary>
    public sealed class FileUriSource : IFileSource<Uri>
    {
        public FileUriSource(Uri source)
        {
            Source = source;
            // File URIs also carry the File flag, so consumers that handle paths can treat them as
            // files.
            SourceType = source.IsFile ? FileSourceType.File | FileSourceType.Uri : FileSourceType.Uri;
        }

        public Uri Source { get; }
        /// <summary>
        /// OriginalString returns the text as constructed, not a normalized form.
        /// </summary>
        public string SourceName => Source.OriginalString;
        public FileSourceType SourceType { get; set; }
        object IFileSource.Source => Source;
    }
}
