/*
 * Wraps a stream as a file source, choosing its source type from the stream's concrete type and
 * resolving the display name when it is read.
 */
using System;
using System.IO;
using Sims4.GameData;

namespace Sims4.UserData
{
    /// <summary>Represents and provides convenient access to an object data source containing a given <see cref="System.IO.Stream"/>.</summary>
    public sealed class FileStreamSource : IFileSource<Stream>
    {
        private string _sourceName;

        public FileStreamSource(Stream source, string sourceName = null)
        {
            Source = source;
            _sourceName = sourceName;
            // A FileStream gets the File flag on top of Stream, which lets SourceName fall back to
            // the stream's own file name.
            SourceType = source is FileStream ? FileSourceType.Stream | FileSourceType.File : FileSourceType.Stream;
        }

        public Stream Source { get; }

        public string SourceName {
            get {
                // With no explicit name, only a FileStream can supply one; any other stream throws
                // NotSupportedException when the name is read.
                if (_sourceName == null) {
                    if ((SourceType & FileSourceType.File) == FileSourceType.File && Source is FileStream sourceStream) {
                        return sourceStream.Name;
                    }
                    throw new NotSupportedException();
                }
                return _sourceName;
            }
        }

        public FileSourceType SourceType { get; }
        object IFileSource.Source => Source;
    }
}
