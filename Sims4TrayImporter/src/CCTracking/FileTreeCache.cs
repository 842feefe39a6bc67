/*
 * Keeps, for one content origin, a case-insensitive map from each package file's full path to an
 * entry pairing its FileSource with a FileCache built from the file's index entries. CreateEntry
 * adds a path only once, and lookups go through TryGetEntry. A nested monitor, created on first
 * read of FileMonitors and released by Dispose, runs one file system watcher per folder for
 * .package files. Its watcher threads queue change records per folder under a lock, and readers
 * can copy those queues or test whether any are pending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sims4.GameData.PackageHelper;

namespace Sims4TrayImporter.CCTracking
{
    class FileTreeCache : IDisposable
    {
        ChangesMonitor _fileMonitor = null;

        public FileTreeCache(FileOrigin origin)
        {
            Origin = origin;
        }

        public FileOrigin Origin { get; }

        /// <summary>
        /// Zero until the first entry is created, because the map stays null until then.
        /// </summary>
        public int Count => FileEntries?.Count ?? 0;

        /// <summary>
        /// CreateEntry creates this map with case-insensitive ordinal keys, which are full paths.
        /// </summary>
        public Dictionary<string, FileTreeEntry> FileEntries { get; set; } = null;

        [Obsolete]
        public bool TryGetFile(string key, out FileSource value)
        {
            if (FileEntries != null && FileEntries.TryGetValue(key, out FileTreeEntry fileCache))
            {
                value = fileCache.FileSource;
                return true;
            }
            value = null;
            return false;
        }

        [Obsolete]
        public bool TryGetValue(FileSource key, out Dictionary<CommonFileTypes, TypeCache> value)
        {
            // Matches on the file's FullName and returns that file's per-type caches, building
            // them on first access.
            if (FileEntries != null && FileEntries.TryGetValue(key.FullName, out FileTreeEntry fileCache))
            {
                value = fileCache.FileCache.TypeCaches;
                return true;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// Gives false and null while no map exists yet.
        /// </summary>
        public bool TryGetEntry(string key, out FileTreeEntry value)
        {
            if (FileEntries != null)
                return FileEntries.TryGetValue(key, out value);
            value = null;
            return false;
        }

        /// <summary>
        /// Returns the new entry only for a path not yet present. For a known path it returns null
        /// and leaves the existing entry untouched, so callers must read null as already known.
        /// </summary>
        public FileTreeEntry CreateEntry(FileSource fileSource, IEnumerable<Sims4.GameData.Package.IndexEntry> indexEntries)
        {
            if (!TryGetEntry(fileSource.FullName, out FileTreeEntry fileCache))
            {
                if (FileEntries == null) FileEntries = new Dictionary<string, FileTreeEntry>(StringComparer.OrdinalIgnoreCase);

                if (fileCache == null)
                    FileEntries[fileSource.FullName] = fileCache = new FileTreeEntry(fileSource, new FileCache(fileSource, indexEntries != null ? indexEntries.ToArray() : null));
                return fileCache;
            }
            return null;
        }

        [Obsolete]
        internal ChangesMonitor FileMonitors { get { return _fileMonitor ?? (_fileMonitor = new ChangesMonitor(this)); } }
        [Obsolete]
        internal void AddMonitor(FolderSource folderSource)
        {
        }
        [Obsolete]
        internal void RemoveMonitor(FolderSource folderSource)
        {
        }
        [Obsolete]
        internal void EnableMonitors(bool enable = true)
        {
        }
        [Obsolete]
        internal bool ContainsChanges()
        {
            return _fileMonitor != null && _fileMonitor.ContainsChanges();
        }

        public void Dispose()
        {
            // Disposes the monitor and drops it, so a later read of FileMonitors creates a fresh
            // one.
            if (_fileMonitor != null)
            {
                _fileMonitor.Dispose();
                _fileMonitor = null;
            }
        }

        internal class ChangesMonitor : IDisposable
        {
            /// <summary>
            /// Per watched folder, a first-in, first-out queue of pairs holding a path and the
            /// change code set by the handlers in Add.
            /// </summary>
            Dictionary<FolderSource, Queue<Tuple<string, string>>> _changes;
            /// <summary>
            /// One watcher per folder, keyed by its FolderSource.
            /// </summary>
            Dictionary<FolderSource, FileSystemWatcherEx> _watchers;
            readonly object _changesLock = new object();

            public ChangesMonitor(FileTreeCache fileTreeCache)
                : base()
            {
                FileTreeCache = fileTreeCache;
            }

            public FileTreeCache FileTreeCache { get; }

            /// <summary>
            /// Runs on watcher threads; access to the dictionary and queues is serialized by a lock.
            /// </summary>
            void AppendChange(FolderSource root, string path, string value)
            {
                // Events from a watcher whose FolderSource is null are dropped.
                if (root == null) return;
                lock (_changesLock)
                {
                    if (!_changes.TryGetValue(root, out var changes))
                        _changes[root] = changes = new Queue<Tuple<string, string>>();
                    changes.Enqueue(new Tuple<string, string>(path, value));
                }
            }

            public void Enabled(bool enabled = true)
            {
                // Does nothing before any folder is added. An exception from one watcher is
                // swallowed, so the rest are still switched.
                if (_watchers == null || _watchers.Count == 0) return;
                foreach (var kvp in _watchers)
                {
                    try
                    {
                        kvp.Value.EnableRaisingEvents = enabled;
                    }
                    catch { }
                }
            }
            public void Add(FolderSource folderSource)
            {
                if (folderSource == null) return;
                if (_watchers == null) _watchers = new Dictionary<FolderSource, FileSystemWatcherEx>();
                // Created on first use; changes queued so far are kept.
                lock (_changesLock)
                {
                    if (_changes == null) _changes = new Dictionary<FolderSource, Queue<Tuple<string, string>>>();
                }

                // A folder already watched is skipped.
                if (_watchers.TryGetValue(folderSource, out _)) return;
                // Watches the folder tree recursively for .package files, reporting name, size and
                // write-time changes.
                var f = new FileSystemWatcherEx()
                {
                    IncludeSubdirectories = true,
                    Filter = "*.package",
                    NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size | NotifyFilters.LastWrite,
                    FolderSource = folderSource
                };
                // Each handler queues the full path with a code: m for changed, c for created and
                // d for deleted.
                f.Changed += (object s, FileSystemEventArgs e) =>
                {
                    AppendChange((s as FileSystemWatcherEx).FolderSource, e.FullPath, "m|");
                };
                f.Created += (object s, FileSystemEventArgs e) =>
                {
                    AppendChange((s as FileSystemWatcherEx).FolderSource, e.FullPath, "c|");
                };
                f.Deleted += (object s, FileSystemEventArgs e) =>
                {
                    AppendChange((s as FileSystemWatcherEx).FolderSource, e.FullPath, "d|");
                };
                f.Renamed += (object s, RenamedEventArgs e) =>
                {
                    // For renames the old path is queued, with the new path after the r code, as
                    // in r|newpath.
                    if (e.FullPath != null)
                        AppendChange((s as FileSystemWatcherEx).FolderSource, e.OldFullPath, "r|" + e.FullPath);
                };
                // Watcher errors are ignored, and no change is queued for them.
                f.Error += (object s, ErrorEventArgs e) =>
                {
                };
                // Events can start arriving before the watcher is stored in _watchers.
                f.EnableRaisingEvents = true;

                _watchers[folderSource] = f;
            }
            public void Remove(params FolderSource[] folderSources)
            {
                if (_watchers == null || _watchers.Count == 0) return;
                // A null array means all folders; the keys are copied first so that removing
                // entries inside the loop doesn't alter the dictionary being enumerated.
                if (folderSources == null)
                {
                    folderSources = new FolderSource[_watchers.Count];
                    _watchers.Keys.CopyTo(folderSources, 0);
                }

                foreach (FolderSource fs in folderSources)
                {
                    if (_watchers.TryGetValue(fs, out var w))
                    {
                        w.Dispose();
                        _watchers.Remove(fs);
                    }
                }
            }

            public Dictionary<FolderSource, Queue<Tuple<string, string>>> GetChanges()
            {
                lock (_changesLock)
                {
                    // Copies the dictionary under the lock, but the Queue objects are shared with
                    // the live map, which the watcher threads keep filling.
                    return _changes?.ToDictionary(k => k.Key, v => v.Value);
                }
            }

            public bool ContainsChanges()
            {
                lock (_changesLock)
                {
                    if (_changes == null) return false;
                    // True when any folder has at least one queued change; empty queues left in
                    // the map don't count.
                    return _changes.Any(k => k.Value?.Count > 0);
                }
            }

            public void Dispose()
            {
                if (_watchers != null && _watchers.Count > 0)
                {
                    try
                    {
                        // Remove(null) disposes every watcher; its exceptions are swallowed so the
                        // fields are still cleared.
                        Remove(null);
                    }
                    catch { }
                    _watchers = null;
                }
                _changes = null;
            }

            class FileSystemWatcherEx : FileSystemWatcher
            {
                FolderSource _folderSource;

                public FolderSource FolderSource
                {
                    get => _folderSource;
                    // Add relies on this setter to point the watcher's Path at the folder before
                    // events are enabled; setting null keeps the old Path.
                    set
                    {
                        if (value != _folderSource)
                        {
                            _folderSource = value;
                            if (value != null)
                                Path = value.FullName;
                        }
                    }
                }


            }
        }
    }
}
