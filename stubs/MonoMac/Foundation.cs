// Stand-in for MonoMac.Foundation (MonoMac.dll, macOS only, not served by any registry): only NSUrl,
// which MacExtra.IOShell names. A file URL is built from the path with System.Uri.
using System;

namespace MonoMac.Foundation
{
    public class NSUrl
    {
        public NSUrl(string path, bool isDir)
        {
            var full = System.IO.Path.GetFullPath(path);
            if (isDir && !full.EndsWith("/") && !full.EndsWith("\\"))
            {
                full += System.IO.Path.DirectorySeparatorChar;
            }
            AbsoluteString = new Uri(full).AbsoluteUri;
            Path = full;
        }

        public string AbsoluteString { get; }

        public string Path { get; }

        public override string ToString()
        {
            return AbsoluteString;
        }
    }
}
