/*
 * Groups file paths by their parent folder and opens each folder in the shell with its files
 * selected. SetFiles replaces the grouping and the file count each time. Folders that no longer
 * exist are dropped, and a folder whose listed files are all missing still gets an entry with an
 * empty set. BrowseFiles and BrowseFolders then walk the grouping once per folder, optionally
 * asking for confirmation when more than one folder would open.
 */
using Sims4TrayImporter.CCTracking;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SeldaZa.IOShell;

namespace Sims4TrayImporter.Helpers
{
    class FileBrowser
    {
        int _fileCount = 0;
        /// <summary>
        /// Maps a folder path to the set of file paths in it, both compared case-insensitively;
        /// null until SetFiles runs.
        /// </summary>
        Dictionary<string, HashSet<string>> _fileTree;

        public FileBrowser()
        {
        }

        public FileBrowser(params string[] files)
        {
            SetFiles(files);
        }

        public FileBrowser(IEnumerable<FileSource> files)
        {
            SetFiles(files);
        }

        public void SetFiles(params string[] files)
        {
            SetFilesInternal(files, false);
        }

        public void SetFiles(IEnumerable<FileSource> files)
        {
            SetFilesInternal(files.Select(k => k.FullName), false);
        }

        /// <summary>
        /// Rebuilds the tree from scratch. Null or empty entries, and files whose folder is
        /// missing, are skipped without being counted.
        /// </summary>
        void SetFilesInternal(IEnumerable<string> files, bool skipFileExists = false, bool removeEmptyDirs = false)
        {
            var comparer = StringComparer.OrdinalIgnoreCase;
            {
                _fileCount = 0;
                _fileTree = new Dictionary<string, HashSet<string>>(comparer);
                foreach (var file in files)
                {
                    if (!string.IsNullOrEmpty(file))
                    {
                        string dir = Path.GetDirectoryName(file);
                        if (Directory.Exists(dir))
                        {
                            bool bEmpty;
                            HashSet<string> list;
                            if (bEmpty = !_fileTree.TryGetValue(dir, out list))
                            {
                                list = new HashSet<string>(comparer);
                            }
                            // FileInfo reports attributes of -1 for a path that doesn't exist, so
                            // only existing files are added and counted unless skipFileExists is
                            // set.
                            if (skipFileExists || new FileInfo(file).Attributes != (FileAttributes)(-1))
                            {
                                list.Add(file);
                                _fileCount++;
                                // A new set is stored only after its first add, or below for a
                                // missing file when empty folders are kept; the public callers
                                // leave removeEmptyDirs false, so such folders stay in the tree.
                                if (bEmpty) _fileTree[dir] = list;
                            }
                            else
                            {
                                if (bEmpty && !removeEmptyDirs)
                                    _fileTree[dir] = list;
                            }
                        }
                    }
                }
            }
        }

        public int TreeCount { get { return _fileTree == null ? 0 : _fileTree.Count; } }

        public int FileCount { get { return _fileCount; } }

        /// <summary>
        /// Returns false when SetFiles never ran or no existing file was added; a cancelled
        /// confirmation still returns true, as if handled.
        /// </summary>
        public bool BrowseFiles(bool warn = false)
        {
            if (_fileTree == null)
            {
                return false;
            }
            if (_fileCount > 0)
            {
                if (warn && _fileTree.Count > 1)
                {
                    // The message box is owned by the most recently opened form, if any.
                    if (MessageBox.Show(System.Windows.Forms.Application.OpenForms.OfType<Form>().LastOrDefault(), StringsLocale.MoreThanOneLocation,
                        StringsLocale.FileView_Context1, MessageBoxButtons.OKCancel) != DialogResult.OK)
                        return true;
                }
                foreach (var pair in _fileTree)
                {
                    Browse.OpenFolderAndSelectFiles(pair.Key, pair.Value.ToArray());
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike BrowseFiles, this also opens folders whose file sets are empty.
        /// </summary>
        public void BrowseFolders(bool warn = false)
        {
            if (_fileTree == null)
            {
                return;
            }
            if (warn && _fileTree.Count > 1)
            {
                if (MessageBox.Show(System.Windows.Forms.Application.OpenForms.OfType<Form>().LastOrDefault(), StringsLocale.MoreThanOneLocation,
                    StringsLocale.FileView_Context1, MessageBoxButtons.OKCancel) != DialogResult.OK)
                    return;
            }
            foreach (var pair in _fileTree)
            {
                // A folder with several files opens with them selected. With one file, that file's
                // path is passed to OpenFolder; with none, the folder path itself is used.
                if (pair.Value.Count > 1)
                    Browse.OpenFolderAndSelectFiles(pair.Key, pair.Value.ToArray());
                else
                    Browse.OpenFolder(pair.Value?.FirstOrDefault() ?? pair.Key);
            }
        }
    }
}
