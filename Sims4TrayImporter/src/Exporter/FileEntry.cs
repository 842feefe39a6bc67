/*
 * Models an export tree node for a folder or file, linked upward through Parent and downward
 * through Folders and Files lists that are created on demand. Each node has its original Name and
 * an AltName used when a name must change; the path properties join either kind of name from the
 * root with '/'. Equality and hashing rest on FullAltName, so the sets built by Flatten merge
 * nodes that resolve to the same alternate path.
 */
using Sims4TrayImporter.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Sims4TrayImporter.Exporter
{
    [DebuggerDisplay("{Name}")]
    class FileEntry
    {
        public FileEntry(FileEntry parent, string name)
        {
            this.Parent = parent;
            this.Name = name;
        }

        public FileEntry()
        {
        }

        /// <summary>
        /// Null means no alternate name, which makes AltName fall back to Name.
        /// </summary>
        private string altname;
        private List<FileEntry> folders;
        private List<FileEntry> files;

        public FileEntry Parent { get; set; }

        /// <summary>
        /// Walks Parent links to the topmost node, which is this node when Parent is null.
        /// </summary>
        public FileEntry Root
        {
            get
            {
                FileEntry next = this;
                while (next.Parent != null)
                    next = next.Parent;
                return next;
            }
        }

        public string Name { get; set; }

        public string AltName
        {
            get
            {
                return altname ?? Name;
            }
            set
            {
                // Setting null, empty or whitespace clears the alternate name instead of storing
                // it.
                altname = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public FileEntryType FileType { get; set; }

        public bool IsFolder => FileType == FileEntryType.Folder;

        public bool IsFile => FileType == FileEntryType.File;

        public List<FileEntry> Folders
        {
            get
            {
                // Created on first read, and again after null is assigned, so the getter never
                // returns null.
                return folders ?? (folders = new List<FileEntry>());
            }
            set
            {
                folders = value;
            }
        }

        public List<FileEntry> Files
        {
            get
            {
                return files ?? (files = new List<FileEntry>());
            }
            set
            {
                files = value;
            }
        }

        /// <summary>
        /// Holds the full path of the file this entry copies from; BuildFileTree sets it only on
        /// file entries.
        /// </summary>
        public string FileSource { get; set; }

        public DateTime? LastWriteTime { get; set; }

        public long Length { get; set; }

        /// <summary>
        /// Includes the root's own name: hair.package in folder CAS below a root named Mods gives
        /// Mods/CAS/hair.package.
        /// </summary>
        public string FullName
        {
            get
            {
                string path = Name;
                FileEntry p = Parent;
                while (p != null)
                {
                    path = p.Name + "/" + path;
                    p = p.Parent;
                }
                return path;
            }
        }

        /// <summary>
        /// Uses the same walk as FullName but takes each node's AltName; this path is the identity
        /// that Equals and GetHashCode use.
        /// </summary>
        public string FullAltName
        {
            get
            {
                string path = AltName;
                FileEntry p = Parent;
                while (p != null)
                {
                    path = p.AltName + "/" + path;
                    p = p.Parent;
                }
                return path;
            }
        }

        /// <summary>
        /// Returns this node and every descendant, ordered by alternate path when sorted is true.
        /// </summary>
        public FileEntry[] Flatten(bool sorted = false)
        {
            if (sorted)
                return FlattenSortedInternal().ToArray();
            return FlattenInternal().ToArray();
        }

        /// <summary>
        /// Walks folders depth-first, adding each popped folder with its direct files and then
        /// pushing its subfolders. The private fields are read so that the walk creates no empty
        /// lists, and entries with equal FullAltName collapse into one.
        /// </summary>
        private HashSet<FileEntry> FlattenInternal()
        {
            HashSet<FileEntry> flattened = new HashSet<FileEntry>();

            Stack<FileEntry> dfs = new Stack<FileEntry>();
            dfs.Push(this);
            while (dfs.Count > 0)
            {
                var curNode = dfs.Pop();
                if (curNode == null)
                    continue;
                flattened.Add(curNode);
                if (curNode.files != null && curNode.files.Count > 0)
                    flattened.UnionWith(curNode.files);
                if (curNode.folders != null && curNode.folders.Count > 0)
                    dfs.PushMany(curNode.folders, true);
            }
            return flattened;
        }

        /// <summary>
        /// Ordered by FullAltName (ordinal, the same string equality uses).
        /// </summary>
        private SortedSet<FileEntry> FlattenSortedInternal()
        {
            // Because the comparer decides membership, two entries with the same FullAltName also
            // collapse into one here.
            SortedSet<FileEntry> flattened = new SortedSet<FileEntry>(Comparer<FileEntry>.Create((a, b) => string.CompareOrdinal(a.FullAltName, b.FullAltName)));

            Stack<FileEntry> dfs = new Stack<FileEntry>();
            dfs.Push(this);
            while (dfs.Count > 0)
            {
                var curNode = dfs.Pop();
                if (curNode == null)
                    continue;
                flattened.Add(curNode);
                if (curNode.files != null && curNode.files.Count > 0)
                    flattened.UnionWith(curNode.files);
                if (curNode.folders != null && curNode.folders.Count > 0)
                    dfs.PushMany(curNode.folders, true);
            }
            return flattened;
        }

        /// <summary>
        /// Yields this node first, then each ancestor up to the root.
        /// </summary>
        public IEnumerable<FileEntry> ToRoot()
        {
            FileEntry p = this;
            while (p != null)
            {
                yield return p;
                p = p.Parent;
            }
        }

        /// <summary>
        /// Computed by walking all ancestors on each call; changing an AltName or Parent along the
        /// path while the entry is in a hash set changes its hash and leaves it unfindable.
        /// </summary>
        public override int GetHashCode()
        {
            return FullAltName.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Reference identity decides first; otherwise two entries are equal when their
            // alternate paths match case-sensitively.
            if (base.Equals(obj))
                return true;
            if (!(obj is FileEntry t))
                return false;
            return t.FullAltName == this.FullAltName;
        }
    }
}
