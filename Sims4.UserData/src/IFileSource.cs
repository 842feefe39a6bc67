using System;

namespace Sims4.UserData
{
    /// <summary>Where a file's data comes from; a FileStream or a file URI also carries File.</summary>
    [Flags]
    public enum FileSourceType
    {
        None = 0,
        File = 1,
        Stream = 2,
        Uri = 4,
    }

    public interface IFileSource
    {
        object Source { get; }
        string SourceName { get; }
        FileSourceType SourceType { get; }
    }

    public interface IFileSource<T> : IFileSource
    {
        new T Source { get; }
    }
}
