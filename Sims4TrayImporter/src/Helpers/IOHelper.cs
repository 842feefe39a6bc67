/*
 * Enumerates files under a folder lazily and depth first, without letting an unreadable folder
 * stop the walk. Each public overload funnels into SearchFilesCore, which keeps a list of
 * PathEntry items as a stack. It yields a folder's files before pushing that folder's subfolders,
 * and skips listed folders together with everything beneath them. GetContents wraps each directory
 * listing: it swallows access, path length and I/O errors and passes them to the optional logger.
 * It also records the failing folder in a shared LastError, so the file listing and folder listing
 * of one folder report its error only once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sims4TrayImporter.Helpers
{
    internal static class IOHelper
    {
        private struct PathEntry
        {
            public string _path;
            public int _depth;

            public PathEntry(string path, int depth)
            {
                _path = path;
                _depth = depth;
            }
        }

        /// <summary>
        /// TopDirectoryOnly maps to depth 0, the root alone; any other option maps to -1, no limit.
        /// </summary>
        public static IEnumerable<string> EnumerateFilesSafe(string path, string searchPattern, System.IO.SearchOption searchOption = SearchOption.TopDirectoryOnly, params string[] ignorePaths)
        {
            return SearchFilesCore(path, searchPattern, 0, searchOption == SearchOption.TopDirectoryOnly ? 0 : -1, ignorePaths, null);
        }

        public static IEnumerable<string> EnumerateFilesSafe(string path, string searchPattern, System.IO.SearchOption searchOption = SearchOption.TopDirectoryOnly, string[] ignorePaths = null, Action<Exception> logErrors = null)
        {
            return SearchFilesCore(path, searchPattern, 0, searchOption == SearchOption.TopDirectoryOnly ? 0 : -1, ignorePaths, logErrors);
        }

        /// <summary>
        /// searchDepth counts levels below the root: 0 lists the root only, 1 adds its direct
        /// subfolders, and -1 removes the limit.
        /// </summary>
        public static IEnumerable<string> EnumerateFilesSafe(string path, string searchPattern, int searchDepth = 0, params string[] ignorePaths)
        {
            return SearchFilesCore(path, searchPattern, 0, searchDepth, ignorePaths, null);
        }

        public static IEnumerable<string> EnumerateFilesSafe(string path, string searchPattern, int searchDepth = 0, string[] ignorePaths = null, Action<Exception> logErrors = null)
        {
            return SearchFilesCore(path, searchPattern, 0, searchDepth, ignorePaths, logErrors);
        }

        #region Core Algorithm
        static T Peek<T>(this List<T> list)
        {
            return list.Count > 0 ? list[list.Count - 1] : default(T);
        }

        static void Push<T>(this List<T> list, T item)
        {
            list.Add(item);
        }

        /// <summary>
        /// With reverse, the new items are appended and then reversed in place, so later Pops
        /// return them in their original order: A, B, C are stored as C, B, A and A pops first.
        /// </summary>
        static void PushMany<T>(this List<T> list, IEnumerable<T> items, bool reverse = false)
        {
            if (reverse)
            {
                int res = list.Count;
                list.AddRange(items);
                list.Reverse(res, list.Count - res);
            }
            else
            {
                list.AddRange(items);
            }
        }

        /// <summary>
        /// Reads the last item, and the finally block removes it after the value is fetched; the
        /// caller must make sure the list is not empty.
        /// </summary>
        static T Pop<T>(this List<T> list)
        {
            try
            {
                return list[list.Count - 1];
            }
            finally
            {
                list.RemoveAt(list.Count - 1);
            }
        }

        static IEnumerable<string> SearchFilesCore(string path, string searchPattern, int a, int searchDepth, string[] ignorePaths, Action<Exception> logErrors)
        {
            // The array is copied into a new list, so removing matched entries never changes the
            // caller's array.
            return SearchFilesCore(path, searchPattern, a, searchDepth, ignorePaths == null ? null : new List<string>(ignorePaths), logErrors);
        }

        static IEnumerable<string> SearchFilesCore(string path, string searchPattern, int a, int searchDepth, List<string> ignorePaths, Action<Exception> logErrors)
        {
            // Because this is an iterator method, the throw happens on the first MoveNext, not
            // when an EnumerateFilesSafe overload is called; values below -1 are rejected.
            if (searchDepth < -1)
            {
                throw new ArgumentOutOfRangeException("searchDepth");
            }
            int ignoreCount = ignorePaths == null ? 0 : ignorePaths.Count;
            var lastError = new LastError();
            var stack = new List<PathEntry>();
            Push(stack, new PathEntry(path, 0));
            while (stack.Count > 0)
            {
                var currentDir = Pop(stack);
                // A folder whose whole path matches an ignore entry, without regard to case, is
                // skipped along with its subtree, since its children are never pushed. The entry
                // is then dropped, and once the list is used up the check stops running.
                if (ignoreCount > 0)
                {
                    if (ignorePaths.Contains(currentDir._path, StringComparer.OrdinalIgnoreCase))
                    {
                        ignorePaths.Remove(currentDir._path);
                        --ignoreCount;
                        continue;
                    }
                }
                foreach (var file in GetFiles(currentDir._path, searchPattern, logErrors, lastError))
                {
                    yield return file;
                }
                // Children get their parent's depth plus one. With searchDepth 1 the root's
                // subfolders are depth 1 and get listed, but their own subfolders are never pushed
                // because 1 < 1 is false.
                if (searchDepth == -1 || currentDir._depth < searchDepth)
                {
                    PushMany(stack, GetDirectories(currentDir._path, "*", logErrors, lastError).Select(k => new PathEntry(k, currentDir._depth + 1)), true);
                }
                // The error marker only lasts for the current folder, so a failure in another
                // folder is logged again.
                if (lastError.path != null)
                {
                    lastError.path = null;
                }
            }
        }

        class LastError
        {
            internal string path;
        }

        static IEnumerable<string> GetDirectories(string directory, string searchPattern, Action<Exception> logErrors, LastError lastError)
        {
            return GetContents(directory, searchPattern, Directory.EnumerateDirectories, logErrors, lastError);
        }
        static IEnumerable<string> GetFiles(string directory, string searchPattern, Action<Exception> logErrors, LastError lastError)
        {
            return GetContents(directory, searchPattern, Directory.EnumerateFiles, logErrors, lastError);
        }
        /// <summary>
        /// Only exceptions from the call that starts the listing are caught. C# forbids yield
        /// inside a try with a catch, so the items are yielded outside it. A null result means the
        /// call failed, and that folder is recorded in lastError.
        /// </summary>
        static IEnumerable<string> GetContents(string directory, string searchPattern, Func<string, string, SearchOption, IEnumerable<string>> task, Action<Exception> logErrors, LastError lastError)
        {
            IEnumerable<string> result = null;
            try
            {
                result = task(directory, searchPattern, SearchOption.TopDirectoryOnly);
            }
            catch (UnauthorizedAccessException ex)
            {
                // A folder already recorded by its failed file listing is not reported again by
                // its folder listing.
                if (directory != lastError.path && logErrors != null)
                    logErrors(ex);
            }
            catch (PathTooLongException ex2)
            {
                if (directory != lastError.path && logErrors != null)
                    logErrors(ex2);
            }
            catch (IOException ex)
            {
                if (directory != lastError.path && logErrors != null)
                    logErrors(ex);
            }
            if (result != null)
            {
                foreach (var item in result)
                {
                    yield return item;
                }
            }
            else
            {
                lastError.path = directory;
            }
        }
        #endregion
    }
}
