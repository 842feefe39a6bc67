/*
 * Loads images embedded in the assembly under the Images folder and keeps each one in a static
 * cache keyed by the combined path. Repeated requests return the same Image instance, so callers
 * share these images and must not dispose them. GetImages checks the cache first and fetches every
 * missing image with a single GetResources call.
 */
using System.Collections;
using System.Drawing;
using System.IO;

namespace Sims4TrayImporter.UIResources
{
    partial class ManifestResourceManager
    {
        private static Hashtable ImageCache = new Hashtable();

        public static Stream GetResource(string path, string name)
        {
            return Utility.GetManifestResource(path, name);
        }

        public static Stream[] GetResources(string path, params string[] names)
        {
            return Utility.GetManifestResources(path, names);
        }

        public static Image GetImage(string name)
        {
            var img = ImageCache[Path.Combine(_manifestBasePath, name)] as Image;
            if (img == null)
            {
                // The stream is not disposed because Image.FromStream needs it open for as long as
                // the image is used.
                img = Image.FromStream(GetResource(_manifestBasePath, name));
                ImageCache[Path.Combine(_manifestBasePath, name)] = img;
            }
            return img;
        }

        public static Image[] GetImages(string[] names)
        {
            int count = names.Length;
            if (count > 0)
            {
                var needLoadedName = new System.Collections.Generic.List<string>(count);
                var needLoadedIndex = new System.Collections.Generic.List<int>(count);
                var images = new Image[count];
                for (int i = 0; i < count; i++)
                {
                    // Null or whitespace names are skipped and leave null at their index in the
                    // result.
                    if (!string.IsNullOrWhiteSpace(names[i]))
                    {
                        var img = ImageCache[Path.Combine(_manifestBasePath, names[i])] as Image;
                        if (img != null)
                        {
                            images[i] = img;
                        }
                        else
                        {
                            needLoadedName.Add(names[i]);
                            needLoadedIndex.Add(i);
                        }
                    }
                }
                if (needLoadedName.Count > 0)
                {
                    // The streams are taken to come back in the same order as the names, so stream
                    // i fills the original position needLoadedIndex[i].
                    var streams = GetResources(_manifestBasePath, needLoadedName.ToArray());
                    for (int i = 0; i < streams.Length; i++)
                    {
                        var img = Image.FromStream(streams[i]);
                        var name = needLoadedName[i];
                        var index = needLoadedIndex[i];
                        ImageCache[Path.Combine(_manifestBasePath, name)] = img;
                        images[index] = img;
                    }
                }
                return images;
            }
            return new Image[0];
        }
    }
}
