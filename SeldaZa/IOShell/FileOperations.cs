/*
 * Moves existing files and folders to the recycle bin. On Windows all paths go to one
 * SHFileOperation call. Elsewhere each path is moved into the freedesktop.org trash's files
 * folder, after a matching .trashinfo record has been written under info. Missing paths are
 * dropped first and the rest made absolute, since the record stores the full path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace SeldaZa.IOShell
{
    public static class FileOperations
    {
        /// <summary>
        /// Moves files (or folders) to the recycle bin. Windows does it through the shell, which
        /// asks the user first; other systems use the freedesktop.org trash of the user
        /// ($XDG_DATA_HOME/Trash), from which the files can be restored. Paths that don't exist
        /// are skipped. False when the user cancelled or a path could not be moved.
        /// </summary>
        public static bool MoveToRecycleBin(string[] filenames)
        {
            // A null array yields null here, which is treated like an empty list.
            string[] paths = filenames?.Where(k => !string.IsNullOrEmpty(k) && (File.Exists(k) || Directory.Exists(k))).Select(Path.GetFullPath).ToArray();
            if (paths == null || paths.Length == 0)
            {
                // Having nothing to move counts as success.
                return true;
            }
            if (SeldaZaEnvironment.OSVersion.IsRunningOnWindows)
            {
                return ShellDelete(paths);
            }

            // The trash folder is $XDG_DATA_HOME/Trash when that variable is set and not empty,
            // otherwise ~/.local/share/Trash.
            string trash = Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME") is string dataHome && dataHome.Length > 0
                ? dataHome
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".local", "share"), "Trash");
            bool result = true;
            foreach (string path in paths)
            {
                // &= instead of && keeps trying the remaining paths after one fails.
                result &= MoveToTrash(trash, path);
            }
            return result;
        }

        private static bool MoveToTrash(string trash, string path)
        {
            string infoFile = null;
            try
            {
                string filesDir = Path.Combine(trash, "files");
                string infoDir = Path.Combine(trash, "info");
                Directory.CreateDirectory(filesDir);
                Directory.CreateDirectory(infoDir);

                // Trimming the separator lets a folder path such as "/home/u/docs/" still give the
                // name "docs".
                string name = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar));
                string trashName = name;
                StringBuilder info = new StringBuilder("[Trash Info]\n");
                // Each segment between slashes is percent-escaped and the slashes are kept:
                // "/tmp/a b" becomes "/tmp/a%20b".
                info.Append("Path=").Append(string.Join("/", path.Split('/').Select(Uri.EscapeDataString))).Append('\n');
                info.Append("DeletionDate=").Append(DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)).Append('\n');
                byte[] infoBytes = Encoding.UTF8.GetBytes(info.ToString());

                // The .trashinfo file is created first and exclusively: it reserves the name.
                for (int n = 2; ; n++)
                {
                    string candidate = Path.Combine(infoDir, trashName + ".trashinfo");
                    // A name must be free in files as well as in info before it is reserved.
                    if (!File.Exists(Path.Combine(filesDir, trashName)) && !Directory.Exists(Path.Combine(filesDir, trashName)))
                    {
                        try
                        {
                            // CreateNew fails when the file exists; the filter below swallows only
                            // that case, and any other error reaches the outer catch.
                            using (FileStream fs = new FileStream(candidate, FileMode.CreateNew, FileAccess.Write))
                            {
                                fs.Write(infoBytes, 0, infoBytes.Length);
                            }
                            infoFile = candidate;
                            break;
                        }
                        catch (IOException) when (File.Exists(candidate))
                        {
                        }
                    }
                    // The next candidate for "photo.jpg" is "photo (2).jpg", then "photo (3).jpg",
                    // and so on.
                    trashName = Path.GetFileNameWithoutExtension(name) + " (" + n + ")" + Path.GetExtension(name);
                }

                string target = Path.Combine(filesDir, trashName);
                if (Directory.Exists(path))
                {
                    Directory.Move(path, target);
                }
                else
                {
                    try
                    {
                        File.Move(path, target);
                    }
                    catch (IOException)
                    {
                        // Another file system: copy, then delete.
                        File.Copy(path, target);
                        // The source is deleted only after the copy succeeded; if the delete
                        // fails, the outer catch removes the record.
                        File.Delete(path);
                    }
                }
                return true;
            }
            catch
            {
                // Removing the reserved record keeps the trash from listing an item that was never
                // moved.
                if (infoFile != null)
                {
                    try { File.Delete(infoFile); } catch { }
                }
                return false;
            }
        }

        private static bool ShellDelete(string[] paths)
        {
            const uint FO_DELETE = 0x0003;
            const ushort FOF_ALLOWUNDO = 0x0040;
            // With FOF_ALLOWUNDO the delete goes to the recycle bin; pFrom must end with two null
            // characters to close the list.
            SHFILEOPSTRUCT op = new SHFILEOPSTRUCT
            {
                wFunc = FO_DELETE,
                pFrom = string.Join("\0", paths) + "\0\0",
                fFlags = FOF_ALLOWUNDO,
            };
            try
            {
                // A cancel by the user can still return 0, so fAnyOperationsAborted is checked as
                // well.
                return SHFileOperation(ref op) == 0 && !op.fAnyOperationsAborted;
            }
            catch
            {
                return false;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public uint wFunc;
            public string pFrom;
            public string pTo;
            public ushort fFlags;
            /// <summary>
            /// The native BOOL is four bytes wide, so the flag is marshalled as one.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);
    }
}
