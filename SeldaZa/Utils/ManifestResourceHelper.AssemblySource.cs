/*
 * Opens embedded resource streams by building a dotted manifest name from a namespace, an optional
 * folder path and a file name. Every public overload ends in GetManifestResourcesCore, which first
 * asks for that exact name, then, for names still unresolved, scans the assembly's resource list
 * for a case-insensitive match and, depending on which of namespace and path were given, for a
 * name ending in the path and file. The overloads differ only in which assembly is searched: one
 * passed in, or one picked through AssemblySource, where Find tries the calling assembly and then
 * the entry assembly. Single-name overloads return one stream or null, while array overloads
 * return one slot per requested name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SeldaZa.Utils
{
    public static partial class ManifestResourceHelper
    {
        /// <summary>
        /// Chooses the assembly the AssemblySource overloads search; the Find loops cast the
        /// underlying values 2 and 3 back to this enum, so they rely on this declaration order.
        /// </summary>
        public enum AssemblySource
        {
            Default,
            Executing,
            Calling,
            Entry,
            Find
        }

        /// <summary>
        /// Searches the assembly that called this method with the namespace left null, so the core
        /// uses that assembly's simple name and may also try a suffix match on path and name.
        /// </summary>
        public static Stream GetManifestResource(string path, string resourceName)
        {
            return GetManifestResourcesCore(Assembly.GetCallingAssembly(), null, path, resourceName)?.FirstOrDefault();
        }

        public static Stream[] GetManifestResources(string path, params string[] resourceNames)
        {
            return GetManifestResourcesCore(Assembly.GetCallingAssembly(), null, path, resourceNames);
        }

        public static Stream GetManifestResource(AssemblySource source, string @namespace, string path, string resourceName)
        {
            if (source == AssemblySource.Find)
            {
                // The casts give Calling and then Entry, so Find never tries Default or Executing.
                for (int i = 2; i < 4; i++)
                {
                    Assembly assembly = null;
                    switch ((AssemblySource) i)
                    {
                        case AssemblySource.Default:
                        case AssemblySource.Calling:
                            assembly = Assembly.GetCallingAssembly();
                            break;
                        case AssemblySource.Executing:
                            assembly = Assembly.GetExecutingAssembly();
                            break;
                        case AssemblySource.Entry:
                            assembly = Assembly.GetEntryAssembly();
                            break;
                    }

                    var stream = GetManifestResourcesCore(assembly, @namespace, path, resourceName)?.FirstOrDefault();
                    // A stream counts only if it is non-null and non-empty, otherwise the next
                    // assembly is tried; after Entry the method returns null.
                    if (stream != null && stream.Length > 0L)
                        return stream;
                }

                return null;
            }

            Assembly assemblyCore = null;
            // A value outside the enum leaves the assembly null, and GetEntryAssembly can itself
            // return null; either way the core's catch turns the exception into an empty array, so
            // the result here is null.
            switch (source)
            {
                case AssemblySource.Default:
                case AssemblySource.Calling:
                    assemblyCore = Assembly.GetCallingAssembly();
                    break;
                case AssemblySource.Executing:
                    assemblyCore = Assembly.GetExecutingAssembly();
                    break;
                case AssemblySource.Entry:
                    assemblyCore = Assembly.GetEntryAssembly();
                    break;
            }

            return GetManifestResourcesCore(assemblyCore, @namespace, path, resourceName)?.FirstOrDefault();
        }

        public static Stream[] GetManifestResources(AssemblySource source, string @namespace, string path, params string[] resourceNames)
        {
            if (source == AssemblySource.Find)
            {
                for (var k = 2; k < 4; k++)
                {
                    Assembly assembly = null;
                    switch ((AssemblySource) k)
                    {
                        case AssemblySource.Default:
                        case AssemblySource.Calling:
                            assembly = Assembly.GetCallingAssembly();
                            break;
                        case AssemblySource.Executing:
                            assembly = Assembly.GetExecutingAssembly();
                            break;
                        case AssemblySource.Entry:
                            assembly = Assembly.GetEntryAssembly();
                            break;
                    }

                    var streams = GetManifestResourcesCore(assembly, @namespace, path, resourceNames);
                    // An array is accepted only when at least one of its slots holds a stream.
                    if (streams != null && streams.Any(s => s != null))
                        return streams;
                }

                // Unlike the single-name form, Find ends here with an empty array rather than
                // null.
                return new Stream[0];
            }

            Assembly assemblyCore = null;
            switch (source)
            {
                case AssemblySource.Default:
                case AssemblySource.Calling:
                    assemblyCore = Assembly.GetCallingAssembly();
                    break;
                case AssemblySource.Executing:
                    assemblyCore = Assembly.GetExecutingAssembly();
                    break;
                case AssemblySource.Entry:
                    assemblyCore = Assembly.GetEntryAssembly();
                    break;
            }

            return GetManifestResourcesCore(assemblyCore, @namespace, path, resourceNames);
        }

        public static Stream GetManifestResource(Assembly assembly, string @namespace, string path, string resourceName)
        {
            return GetManifestResources(assembly, @namespace, path, resourceName)?.FirstOrDefault();
        }

        public static Stream[] GetManifestResources(Assembly assembly, string @namespace, string path, params string[] resourceNames)
        {
            return GetManifestResourcesCore(assembly, @namespace, path, resourceNames);
        }

        /// <summary>
        /// Returns an array as long as resourceNames and in the same order, with null in each slot
        /// no lookup resolves; a null or empty name list, or any exception, gives an empty array
        /// instead.
        /// </summary>
        private static Stream[] GetManifestResourcesCore(Assembly assembly, string @namespace, string path, params string[] resourceNames)
        {
            try
            {
                string ns;
                // A blank namespace falls back to the assembly's simple name, but the suffix
                // fallback below checks only for null, so an empty or whitespace namespace skips
                // it.
                if (!string.IsNullOrWhiteSpace(@namespace))
                {
                    ns = @namespace;
                }
                else
                {
                    ns = assembly.GetName().Name;
                }

                if (resourceNames != null && resourceNames.Length > 0)
                {
                    int counter = 0;
                    Stream[] streams = new Stream[resourceNames.Length];
                    // With ns "App", path "Images" and name "icon.png" the full name is
                    // "App.Images.icon.png"; a blank path gives "App.icon.png".
                    string requestedPath = ns + ".";
                    if (!string.IsNullOrWhiteSpace(path))
                        requestedPath += path + ".";

                    for (int i = 0; i < resourceNames.Length; i++)
                    {
                        streams[i] = assembly.GetManifestResourceStream(requestedPath + resourceNames[i]);
                        if (streams[i] != null)
                            counter++;
                    }

                    // The resource list is read only when the exact, case-sensitive lookups left
                    // some slot empty.
                    if (counter != resourceNames.Length)
                    {
                        string[] rscNames = assembly.GetManifestResourceNames();
                        for (int i = 0; i < resourceNames.Length; i++)
                        {
                            if (streams[i] != null) continue;

                            string rscName = rscNames.FirstOrDefault(k => k.Equals(requestedPath + resourceNames[i], StringComparison.InvariantCultureIgnoreCase));
                            // With no namespace and a non-null path, any resource ending in
                            // ".Images.icon.png" matches, so the file is found under another root
                            // name; a blank path shortens the suffix to ".icon.png".
                            if (rscName == null && @namespace == null && path != null)
                                rscName = rscNames.FirstOrDefault(k => k.EndsWith((string.IsNullOrWhiteSpace(path) ? "" : "." + path) + "." + resourceNames[i], StringComparison.InvariantCultureIgnoreCase));
                            // With a null path, any resource ending in "." plus the name matches,
                            // whatever its folder, and the first one in the assembly's list wins.
                            if (rscName == null && path == null)
                                rscName = rscNames.FirstOrDefault(k => k.EndsWith("." + resourceNames[i], StringComparison.InvariantCultureIgnoreCase));

                            if (rscName != null && rscName != resourceNames[i])
                                streams[i] = assembly.GetManifestResourceStream(rscName);
                        }

                    }

                    return streams;
                }
            }
            catch { }

            return new Stream[0];
        }
    }
}
