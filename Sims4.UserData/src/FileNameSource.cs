/*
 * Wraps a plain string as a file source; the same string serves as both source and name, and the
 * type always reports File.
 */
using Sims4.GameData;

namespace Sims4.UserData
{
    /// <summary>Provides the filename source as an <see cref="IFileSource{T}"/>.</summary>
    public sealed class FileNameSource : IFileSource<string>
    {
        public FileNameSource(string source)
        {
            Source = source;
        }

        public string Source { get; }
        public string SourceName => Source;
        public FileSourceType SourceType => FileSourceType.File;
        object IFileSource.Source => Source;
    }
}
