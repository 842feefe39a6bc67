/*
 * Records a file path with the root it was found under and its origin. MainForm groups results by
 * BasePath and prints FullPath relative to it.
 */
namespace FindPackage
{
    internal class PathReference
    {
        public PathOrigin Origin;
        public string FullPath, BasePath;
        public PathReference()
        {

        }

        public PathReference(string fullPath, PathOrigin origin = PathOrigin.Unknown)
        {
            FullPath = fullPath;
            BasePath = fullPath;
            Origin = origin;
        }

        public PathReference(string fullPath, string basePath, PathOrigin origin = PathOrigin.Unknown)
        {
            FullPath = fullPath;
            BasePath = basePath;
            Origin = origin;
        }

        /// <summary>
        /// Takes root and origin from the parent reference.
        /// </summary>
        public PathReference(string fullPath, PathReference basePath)
        {
            FullPath = fullPath;
            BasePath = basePath.BasePath;
            Origin = basePath.Origin;
        }
    }
}
