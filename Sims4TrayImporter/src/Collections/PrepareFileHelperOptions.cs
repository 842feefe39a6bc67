/*
 * Each option takes its own bit, so options can be ORed together, and Default sets none.
 */
namespace Sims4TrayImporter.Collections
{
    internal enum PrepareFileHelperOptions
    {
        Default = 0,
        NoRelativePath = (1 << 0),
        InitialPathName = (1 << 1),
    }
}
