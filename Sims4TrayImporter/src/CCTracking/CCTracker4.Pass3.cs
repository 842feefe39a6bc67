/*
 * Works out which loaded packages hold each referenced resource key and records the answer on the
 * ResourceKeyRef objects as container flags: Self, External, and Stock, Innate or Custom, plus a
 * FileSource for keys found elsewhere. Both passes group the references by resource type, then
 * walk every origin in _contentCache, each file in that origin and that file's per-type cache,
 * checking whether each referenced key is present. Pass3 consumes references found in their own
 * package and strips them from the parent's dependency list; Pass3New only sets flags. The file
 * also holds usage records, a path comparer and a search-list holder.
 */
using Sims4.GameInfo;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.PackageHelper;
using Sims4.UserData;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Xml.Linq;
using ConditionalAttribute = System.Diagnostics.ConditionalAttribute;
using ResourceKey = Sims4.GameData.Component.Keys.ResourceKey;

namespace Sims4TrayImporter.CCTracking
{
    internal partial class CCTracker4
    {
        /// <summary>
        /// Flag-only variant: no reference is removed, so every file is checked against every
        /// reference. Each inner group maps a rebuilt ResourceKey to all references sharing that
        /// key, so a single cache lookup serves all of them.
        /// </summary>
        void Pass3New(List<ResourceKeyRef> resourceKeyRefs, CancellationToken cancellationToken)
        {
            AddLogMessage("BEGIN PASS3");

            //Group reference entries by the resource type so we can classify each cache.
            var groupedReferences = resourceKeyRefs
                .GroupBy(k => k.Key)
                .GroupBy(k => (CommonFileTypes)k.Key.Type)
                .ToDictionary(k => k.Key,
                    v => v.ToDictionary(dk => new ResourceKey(dk.Key.Type, dk.Key.Group, dk.Key.Instance), dv => dv.ToArray()));

            foreach (var contentCache in _contentCache.GetAllOrigins())
            {
                // Origins with no files are skipped before touching their file entries.
                if (contentCache.Count == 0) continue;

                foreach (var fileCache in contentCache.FileEntries)
                {
                    // FileSource identifies the package being scanned, and FileCache holds its
                    // per-type indexes. They are compared against each reference's parent and its
                    // current FileSource.
                    var fileSource = fileCache.Value.FileSource;
                    var fileContents = fileCache.Value.FileCache;

                    //Iterate through the grouped references of this resource type.
                    foreach (var spec in groupedReferences)
                    {
                        //Get the respective cache of this resource type from the current file's contents.
                        if (fileContents.TypeCaches.TryGetValue(spec.Key, out var cache))
                        {
                            //For each reference of this type, update all parsed references
                            foreach (var reference in spec.Value)
                            {
                                //If the current resource is indexed in the current cache, mark where its references are contained.
                                if (cache.ContainsKey(reference.Key))
                                {
                                    foreach (var keyref in reference.Value)
                                    {
                                        // A match in the same package that declares the reference
                                        // makes it a self reference. Any external FileSource set
                                        // by an earlier file is cleared, so a self match wins
                                        // regardless of the order in which files are visited.
                                        if (fileSource == keyref.Parent.FileSource)
                                        {
                                            //10/28/2019: Hotfix - resources contained within the self-same package were getting the External ResourceContainers value attached on conditions that shouldn't permit it.
                                            keyref.Containers |= ResourceContainers.Self;

                                            if (keyref.FileSource != null)
                                                keyref.FileSource = null;
                                        }
                                        else
                                        {
                                            //Resources from higher-priority packages will override the FileSource property. 
                                            if (keyref.FileSource == null || keyref.FileSource.Origin == FileOrigin.Unknown || fileSource.Origin < keyref.FileSource.Origin)
                                            {
                                                // Once Self is set, later external matches can still
                                                // add the External flag but can no longer assign a
                                                // FileSource.
                                                if ((keyref.Containers & ResourceContainers.Self) == 0)
                                                    keyref.FileSource = fileSource;
                                            }

                                            // External is set even when the FileSource is not
                                            // replaced, so the flag means "present in some other
                                            // package", not "resolved to this package".
                                            keyref.Containers |= ResourceContainers.External;
                                        }

                                        // Flags accumulate across files. Origin values at or above
                                        // Common count as stock, UserMods counts as innate and
                                        // anything lower as custom. A key found both in a game
                                        // pack and in a mod therefore ends up with Stock and
                                        // Custom together.
                                        keyref.Containers |= fileSource.Origin >= FileOrigin.Common ? ResourceContainers.Stock : fileSource.Origin == FileOrigin.UserMods ? ResourceContainers.Innate : ResourceContainers.Custom;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            AddLogMessage("END PASS3");
        }

        /// <summary>
        /// Consuming variant: a reference matched in its parent's package, or in the package
        /// already recorded as its FileSource, is removed from the working lists. Later files then
        /// test fewer references, and the pass ends early once none remain.
        /// </summary>
        void Pass3(List<ResourceKeyRef> resourceKeyRefs, CancellationToken cancellationToken)
        {
            AddLogMessage("BEGIN PASS3");

            //Make a copy of the available ResourceKeyRefs since this will be processed and dumped throughout the process.
            var taskParams = new List<ResourceKeyRef>(resourceKeyRefs);
            // Counts unconsumed references. Only the consume branch decrements it, so the early
            // exits fire only when every reference has been consumed. External matches never
            // reduce it.
            var refResourceCount = resourceKeyRefs.Count;

            //Group reference entries by the resource type so we can classify each cache.
            var groupedReferences = taskParams
                .GroupBy(k => (CommonFileTypes)k.Key.Type)
                .ToDictionary(
                    k => k.Key,
                    v => v.Select(k => new Tuple<ResourceKeyRef, ResourceKey>(k, new ResourceKey(k.Key.Type, k.Key.Group, k.Key.Instance))).ToList());

            // The same origin, file and type walk as Pass3New, except that typeSpec.Value lists
            // shrink as references are consumed.
            foreach (var contentCache in _contentCache.GetAllOrigins())
            {
                if (contentCache.Count == 0) continue;

                foreach (var fileCache in contentCache.FileEntries)
                {
                    var fileSource = fileCache.Value.FileSource;
                    var fileContents = fileCache.Value.FileCache;

                    //Iterate through the grouped references of this resource type.
                    foreach (var typeSpec in groupedReferences)
                    {
                        //Get the respective cache of this resource type from the current file's contents.
                        if (fileContents.TypeCaches.TryGetValue(typeSpec.Key, out var cache))
                        {
                            //For each reference of this type, remove all parsed references
                            for (int i = 0; i < typeSpec.Value.Count; i++)
                            {
                                // Each tuple pairs the reference with a ResourceKey rebuilt from
                                // its Type, Group and Instance, built once up front so the cache
                                // lookup needs no allocation per file.
                                var reference = typeSpec.Value[i].Item1;
                                var resourceKey = typeSpec.Value[i].Item2;

                                //Check if any references remain unfulfilled. If the current resource is indexed in the current cache,
                                //remove it from the references collection.
                                if (cache.ContainsKey(resourceKey))
                                {
                                    // Example: a reference whose parent is package A, found in
                                    // package A, is consumed here. The same reference found in
                                    // package B is consumed only if B was already stored as its
                                    // FileSource; otherwise it takes the else branch.
                                    if (fileSource == reference.Parent.FileSource || fileSource == reference.FileSource)
                                    {
                                        //Consume reference
                                        typeSpec.Value.RemoveAt(i--);

                                        //10/28/2019: Hotfix - resources contained within the self-same package were getting the External ResourceContainers value attached on conditions that shouldn't permit it.
                                        reference.Containers |= ResourceContainers.Self;

                                        if (reference.FileSource != null)
                                            reference.FileSource = null;

                                        // Removing the reference from its parent's
                                        // DependencyReferences stops the parent from listing a
                                        // dependency it already satisfies. The i-- before it keeps
                                        // the loop index on the element that moved into the
                                        // removed slot.
                                        reference.Parent.DependencyReferences.Remove(reference);

                                        // This break leaves only the reference loop. The checks
                                        // after that loop, after the type loop and after the file
                                        // loop carry the stop outward one level at a time.
                                        if (--refResourceCount == 0)
                                            break;
                                    }
                                    else
                                    {
                                        //Resources from higher-priority packages will override the FileSource property. 
                                        if (reference.FileSource == null || reference.FileSource.Origin == FileOrigin.Unknown || fileSource.Origin < reference.FileSource.Origin)
                                        {
                                            // Self-marked references keep a null FileSource, which
                                            // matches the clearing done in the consume branch.
                                            if ((reference.Containers & ResourceContainers.Self) == 0)
                                                reference.FileSource = fileSource;
                                        }

                                        reference.Containers |= ResourceContainers.External;
                                    }

                                    // The matched reference gets its origin class from the scanned
                                    // file, using the same Stock, Innate and Custom rule as
                                    // Pass3New.
                                    reference.Containers |= fileSource.Origin >= FileOrigin.Common ? ResourceContainers.Stock : fileSource.Origin == FileOrigin.UserMods ? ResourceContainers.Innate : ResourceContainers.Custom;
                                }
                            }

                            if (refResourceCount == 0)
                                break;
                        }
                    }

                    if (refResourceCount == 0)
                        break;
                }

                if (refResourceCount == 0)
                    break;
            }

            AddLogMessage("END PASS3");
        }

        /// <summary>
        /// Per-package usage record: how often the package is used, its name and an optional list
        /// of the resources that account for that use.
        /// </summary>
        [DebuggerDisplay("Usage = {UsageCount}, Count = {Contents?.Count}")]
        public class PackageUsage
        {
            internal int _usageCount;

            internal string _name;

            internal string _displayName;

            internal List<ResourceUsage> _contents;

            /// <summary>
            /// Leaves every field at its default, so UsageCount is zero and Name, DisplayName and
            /// Contents are null until the internal fields are set directly.
            /// </summary>
            internal PackageUsage() { }

            public PackageUsage(int usageCount, string name)
                : this(usageCount, name, null, null) { }

            public PackageUsage(int usageCount, string name, List<ResourceUsage> contents)
                : this(usageCount, name, null, contents) { }

            public PackageUsage(int usageCount, string name, string displayName)
                : this(usageCount, name, displayName, null) { }

            /// <summary>
            /// The shorter constructors all chain here, passing null for whichever of displayName
            /// and contents they omit.
            /// </summary>
            public PackageUsage(int usageCount, string name, string displayName, List<ResourceUsage> contents)
            {
                this._usageCount = usageCount;
                this._name = name;
                this._displayName = displayName;
                this._contents = contents;
            }

            public int UsageCount { get { return _usageCount; } }

            /// <summary>
            /// Falls back to the display name when no name is set, so Name is null only when both
            /// fields are null.
            /// </summary>
            public string Name { get { return _name ?? _displayName; } }

            /// <summary>
            /// Mirrors Name but the other way round: the display name is preferred and the plain
            /// name is the fallback.
            /// </summary>
            public string DisplayName { get { return _displayName ?? _name; } }

            public List<ResourceUsage> Contents { get { return _contents; } }
        }

        /// <summary>
        /// Usage record for one referenced resource: a count, the tray items that reference it and
        /// the ResourceKeyRef itself.
        /// </summary>
        [DebuggerDisplay("Usage = {UsageCount}")]
        public class ResourceUsage
        {
            internal int _usageCount;

            internal List<Sims4.UserData.TrayItem> _owners;

            internal ResourceKeyRef _content;

            internal ResourceUsage() { }

            public ResourceUsage(int usageCount, List<Sims4.UserData.TrayItem> owners, ResourceKeyRef content)
            {
                this._usageCount = usageCount;
                this._owners = owners;
                this._content = content;
            }

            public int UsageCount { get { return _usageCount; } }

            public List<Sims4.UserData.TrayItem> Owners { get { return _owners; } }

            public ResourceKeyRef Content { get { return _content; } }
        }

        /// <summary>
        /// Orders file paths by directory first and file name second, rather than by raw
        /// characters. Directories are compared segment by segment, so a separator always ends a
        /// segment whatever character follows it.
        /// </summary>
        internal class PathFullNameComparer : Comparer<string>
        {
            readonly PathComparerOptions _options;
            readonly StringComparison _comparison;
            readonly StringComparer _stringComparer;

            /// <summary>
            /// Null sorts before any string. Each path is split at its last separator; with no
            /// separator, the whole string is treated as the directory part. Example:
            /// "Mods\a.package" against "Mods\B.package" with the default comparer gives equal
            /// directories "Mods", then stems "a" and "B", which compare negative when case is
            /// ignored.
            /// </summary>
            public override int Compare(string x, string y)
            {
                if (x == null) return y == null ? 0 : -1;
                else if (y == null) return 1;

                string xp = x, yp = y;

                // When both separator constants are the same character, one search is enough;
                // otherwise either separator counts.
                var sx = Path.DirectorySeparatorChar == Path.AltDirectorySeparatorChar
                    ? xp.LastIndexOf(Path.DirectorySeparatorChar)
                    : xp.LastIndexOfAny(directorySeparatorChars);
                var dex = new DirectoryEnumerator(sx == -1 ? xp : xp.Substring(0, sx));

                var sy = Path.DirectorySeparatorChar == Path.AltDirectorySeparatorChar
                    ? yp.LastIndexOf(Path.DirectorySeparatorChar)
                    : yp.LastIndexOfAny(directorySeparatorChars);
                var dey = new DirectoryEnumerator(sy == -1 ? yp : yp.Substring(0, sy));

                int c = 0;

                // Compares aligned segments until one differs. If x still has a segment and y has
                // run out, x sorts after; if x runs out first, it sorts before y when y has more
                // segments.
                while (c == 0)
                {
                    if (dex.MoveNext()) c = dey.MoveNext() ? _stringComparer.Compare(dex.Current, dey.Current) : 1;
                    else { c = dey.MoveNext() ? -1 : 0; break; }
                }

                if (c == 0)
                {
                    // Directory parts matched. A path with no separator sorts before one that has
                    // a directory part, and two such paths are equal here because their whole text
                    // has already been compared.
                    if (sx == -1)
                        return sy == -1 ? 0 : -1;

                    if (sy == -1)
                        return 1;

                    // The stem before the last dot is compared first and the extension second. For
                    // "a.b.txt" the stem is "a.b" and the extension "txt". A name without an
                    // extension sorts before the same stem with one.
                    if (_options == PathComparerOptions.Default || _options == PathComparerOptions.NameAndExtension)
                    {
                        x = xp.Substring(sx + 1);
                        y = yp.Substring(sy + 1);
                        int ex = x.LastIndexOf('.');
                        int ey = y.LastIndexOf('.');
                        int px = ex == -1 ? x.Length : ex;
                        int py = ey == -1 ? y.Length : ey;
                        c = _stringComparer.Compare(x.Substring(0, px), y.Substring(0, py));
                        if (c == 0)
                        {
                            if (ex == -1)
                                return ey == -1 ? 0 : -1;

                            if (ey == -1)
                                return 1;

                            return _stringComparer.Compare(x.Substring(px + 1), y.Substring(py + 1));
                        }
                    }
                    else
                    {
                        // The Name option compares the whole file name in one step, so the dot
                        // gets no special treatment.
                        return _stringComparer.Compare(xp.Substring(sx + 1), yp.Substring(sy + 1));
                    }
                }

                return c;
            }

            public PathFullNameComparer()
            {
                _options = PathComparerOptions.Default;
                _comparison = StringComparison.OrdinalIgnoreCase;
                _stringComparer = StringComparer.OrdinalIgnoreCase;
            }

            /// <summary>
            /// Any comparison other than OrdinalIgnoreCase falls back to the ordinal comparer; for
            /// example, CurrentCulture becomes Ordinal.
            /// </summary>
            public PathFullNameComparer(StringComparison comparison, PathComparerOptions options = PathComparerOptions.Default)
            {
                _options = options;
                _comparison = comparison;
                _stringComparer = comparison == StringComparison.OrdinalIgnoreCase
                    ? StringComparer.OrdinalIgnoreCase
                    : StringComparer.Ordinal;
            }

            /// <summary>
            /// Shared instances using the Name option: a case-sensitive one here and a
            /// case-insensitive one below.
            /// </summary>
            public static PathFullNameComparer BasicOrdinal { get; }
                = new PathFullNameComparer(StringComparison.Ordinal, PathComparerOptions.Name);

            public static PathFullNameComparer BasicOrdinalIgnoreCase { get; }
                = new PathFullNameComparer(StringComparison.OrdinalIgnoreCase, PathComparerOptions.Name);

            private static readonly char[] directorySeparatorChars = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

            /// <summary>
            /// Steps through the separator-delimited segments of a directory string without
            /// allocating until Current is read. pos and len mark the current segment, and lvl
            /// counts how many segments have been returned.
            /// </summary>
            private ref struct DirectoryEnumerator
            {
                private readonly string _value;
                private int lvl;
                private int pos;
                private int len;

                public DirectoryEnumerator(string value)
                {
                    _value = value;
                    this.lvl = 0;
                    this.pos = 0;
                    this.len = 0;
                }

                public string Current => _value.Substring(pos, len);

                /// <summary>
                /// Example "a\b": the first call yields "a" (pos 0, len 1). The second skips the
                /// separator, so pos is 2 and len is 1, yielding "b". The third finds pos + len
                /// equal to the length and returns false.
                /// </summary>
                public bool MoveNext()
                {
                    if (pos + len < _value.Length)
                    {
                        pos = lvl > 0 && pos + len + 1 < _value.Length ? pos + len + 1 : pos + len;
                        len = Path.DirectorySeparatorChar == Path.AltDirectorySeparatorChar
                            ? _value.IndexOf(Path.DirectorySeparatorChar, pos)
                            : _value.IndexOfAny(directorySeparatorChars, pos);
                        if (len == -1) len = _value.Length - pos; else len -= pos;
                        lvl++;
                        return true;
                    }
                    return false;
                }

                public void Reset()
                {
                    lvl = -1;
                    pos = 0;
                    len = 0;
                }
            }
        }

        /// <summary>
        /// Groups the ulong id arrays by category, such as CAS parts, traits, sliders, objects and
        /// lot traits, alongside full resource keys of a ResourceKey type from a different
        /// namespace than the one aliased at the top.
        /// </summary>
        private class SearchLists
        {
            public ulong[] CASParts { get; set; }
            public ulong[] SkinTones { get; set; }
            public ulong[] SimAspirations { get; set; }
            public ulong[] SimTraits { get; set; }
            public ulong[] CASPresets { get; set; }
            public ulong[] FaceSliders { get; set; }
            public ulong[] BodySliders { get; set; }
            public ulong[] Objects { get; set; }
            public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey[] ResourceKeys { get; set; }
            public ulong[] LotTraits { get; set; }
        }
    }
}
