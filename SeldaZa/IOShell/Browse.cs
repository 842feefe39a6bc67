using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SeldaZa.IOShell
{
    /// <summary>
    /// Opens web pages and folders in the user's browser and file manager. On Windows the shell
    /// does it (with the files selected in Explorer); elsewhere xdg-open opens the folder.
    /// </summary>
    public static class Browse
    {
        /// <summary>What OpenUrl does when the page cannot be opened.</summary>
        public enum HandleError
        {
            /// <summary>Nothing is shown; the result is false.</summary>
            ReturnBool,
            /// <summary>An error message box is shown.</summary>
            Show,
            /// <summary>A warning message box is shown.</summary>
            Warn,
        }

        public static bool OpenUrl(string url, HandleError handleError)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(url))
                {
                    throw new ArgumentException("No address was given.", nameof(url));
                }
                Start(url);
                return true;
            }
            catch (Exception ex)
            {
                if (handleError != HandleError.ReturnBool)
                {
                    MessageBox.Show(ex.Message + Environment.NewLine + Environment.NewLine + url, Application.ProductName, MessageBoxButtons.OK,
                        handleError == HandleError.Warn ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
                }
                return false;
            }
        }

        /// <summary>
        /// Opens a folder. A file path opens its folder with that file selected.
        /// </summary>
        public static bool OpenFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (!Directory.Exists(path) && File.Exists(path))
            {
                return OpenFolderAndSelectFiles(Path.GetDirectoryName(path), path);
            }
            try
            {
                Start(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens folder with the given files selected. Files may be names in the folder or full
        /// paths. Without the Windows shell only the folder opens.
        /// </summary>
        public static bool OpenFolderAndSelectFiles(string folder, params string[] files)
        {
            if (files == null || files.Length == 0 || !SeldaZaEnvironment.OSVersion.IsRunningOnWindows)
            {
                try
                {
                    Start(folder);
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            IntPtr folderPidl = IntPtr.Zero;
            IntPtr[] itemPidls = files.Select(k => ILCreateFromPathW(Path.Combine(folder, k))).Where(k => k != IntPtr.Zero).ToArray();
            try
            {
                folderPidl = ILCreateFromPathW(folder);
                if (folderPidl == IntPtr.Zero)
                {
                    return false;
                }
                return SHOpenFolderAndSelectItems(folderPidl, (uint)itemPidls.Length, itemPidls, 0) == 0;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (folderPidl != IntPtr.Zero)
                {
                    ILFree(folderPidl);
                }
                foreach (IntPtr pidl in itemPidls)
                {
                    ILFree(pidl);
                }
            }
        }

        private static void Start(string target)
        {
            if (SeldaZaEnvironment.OSVersion.IsRunningOnWindows)
            {
                Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
                return;
            }
            using (Process.Start(new ProcessStartInfo("xdg-open") { Arguments = Quote(target), UseShellExecute = false }))
            {
            }
        }

        private static string Quote(string argument)
        {
            return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr ILCreateFromPathW(string pszPath);

        [DllImport("shell32.dll")]
        private static extern void ILFree(IntPtr pidl);

        [DllImport("shell32.dll")]
        private static extern int SHOpenFolderAndSelectItems(IntPtr pidlFolder, uint cidl, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl, uint dwFlags);
    }
}
