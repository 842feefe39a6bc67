using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SeldaZa.Utils
{
    /// <summary>
    /// The one-argument lookup that UniPluginForm uses. The other members of this class are in
    /// ManifestResourceHelper.AssemblySource.cs.
    /// </summary>
    public static partial class ManifestResourceHelper
    {
        /// <summary>
        /// A resource embedded in the calling assembly, by file name: "Assembly.name" first, then
        /// any resource whose name ends with ".name" (case ignored). Null when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Stream GetManifestResource(string resourceName)
        {
            Assembly assembly = Assembly.GetCallingAssembly();
            Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + "." + resourceName);
            if (stream != null)
            {
                return stream;
            }
            string found = assembly.GetManifestResourceNames().FirstOrDefault(k => k.Equals(resourceName, StringComparison.InvariantCultureIgnoreCase)
                || k.EndsWith("." + resourceName, StringComparison.InvariantCultureIgnoreCase));
            return found != null ? assembly.GetManifestResourceStream(found) : null;
        }
    }
}
