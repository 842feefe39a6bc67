/*
 * Opens files read-only while still letting other processes read, write or delete them, so files
 * held open elsewhere can be read.
 */
using System.IO;

namespace Sims4.GameData.IO {
    /// <summary>
    /// workaround: .Net classes open files nonshared
    /// </summary>
    public static class SafeFileAccess {
        public static FileStream OpenRead(string filename, int bufferSize = 4096, FileOptions options = FileOptions.None) {
            return new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete, bufferSize, options);
        }
    }
}
