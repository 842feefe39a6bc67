/*
 * Groups a package file's index entries by resource type, then by instance id, building each level
 * lazily on first use. FileCache.TypeCaches walks the entry array once and appends each entry's
 * position to the TypeCache for its type. A TypeCache's ResourceIds map is then built from those
 * positions, mapping each full instance to every position holding it. All lookups resolve
 * positions back into an entry array, which is the TypeCache's own array if one is set and
 * otherwise the parent FileCache's array.
 */
using System;
using System.Collections.Generic;
using Sims4.GameData.Component.Keys;
using static Sims4.GameData.Package;
using Sims4.GameData.PackageHelper;
using ResourceKey = Sims4.GameData.Component.Keys.ResourceKey;

namespace Sims4TrayImporter.CCTracking
{
    class FileCache
    {
        private readonly FileSource _parent;
        /// <summary>
        /// Shared with every TypeCache of this file: the offsets they store are positions in this
        /// array.
        /// </summary>
        internal readonly IndexEntry[] _entries;
        Dictionary<CommonFileTypes, TypeCache> _typeCaches;

        public FileCache(FileSource parent, params IndexEntry[] entries)
        {
            _parent = parent ?? throw new ArgumentNullException(nameof(parent));
            _entries = entries;
        }

        public FileSource Parent { get => _parent; }

        public IndexEntry[] Entries { get => _entries; }

        /// <summary>
        /// Built once on first read and then kept; a null entry array gives an empty dictionary.
        /// </summary>
        public Dictionary<CommonFileTypes, TypeCache> TypeCaches => _typeCaches ?? (_typeCaches = BuildCache());

        Dictionary<CommonFileTypes, TypeCache> BuildCache()
        {
            Dictionary<CommonFileTypes, TypeCache> typeCache = new Dictionary<CommonFileTypes, TypeCache>();
            if (_entries != null)
            {
                int index = 0;
                foreach (var ie in _entries)
                {
                    // Each distinct type gets one TypeCache, created on first sight. Example:
                    // entries of types A, B, A give A with offsets 0 and 2, and B with offset 1.
                    if (!typeCache.TryGetValue((CommonFileTypes)ie.mType, out TypeCache tc))
                        typeCache[(CommonFileTypes)ie.mType] = tc = new TypeCache(this, (CommonFileTypes)ie.mType);
                    tc.AddOffset(index);
                    index++;
                }
            }
            return typeCache;
        }
    }

    class TypeCache
    {
        private readonly FileCache _parent;
        private readonly CommonFileTypes _resourceType;
        /// <summary>
        /// Raw form of the type, compared against the Type of the keys passed to the key-based
        /// lookups.
        /// </summary>
        private readonly uint _resourceTypeRaw;

        /// <summary>
        /// Own entry array, null unless assigned through Entries; while it is null, offsets refer
        /// to the parent's array.
        /// </summary>
        IndexEntry[] _entries;
        private EntryRange _offsets;
        Dictionary<ulong, EntryRange> _resourceIds;

        public TypeCache(FileCache parent, CommonFileTypes resourceType)
        {
            _parent = parent ?? throw new ArgumentNullException(nameof(parent));
            _resourceType = resourceType;
            _resourceTypeRaw = (uint)resourceType;
        }
        public FileCache Parent { get => _parent; }

        public CommonFileTypes ResourceType { get => _resourceType; }

        /// <summary>
        /// Falls back to the parent FileCache's array, which is what the offsets added by
        /// BuildCache point into.
        /// </summary>
        IndexEntry[] Entries { get => _entries ?? _parent._entries; set => _entries = value; }

        public EntryRange IndexEntryOffsets { get => _offsets; set => _offsets = value; }

        public Dictionary<ulong, EntryRange> ResourceIds => _resourceIds ?? (_resourceIds = BuildResourceIds());


        /// <summary>
        /// Reading ResourceIds builds the map on first use; the field is then read directly.
        /// </summary>
        public bool ContainsKey(ulong instance) => ResourceIds != null && _resourceIds.ContainsKey(instance);

        /// <summary>
        /// A key of another type is rejected before any lookup; otherwise both instance and group
        /// must match.
        /// </summary>
        public bool ContainsKey(ResourceKey key) => key.Type == _resourceTypeRaw && ContainsKey(key.Instance, key.Group);

        public bool ContainsKey(ulong instance, uint group)
        {
            if (ResourceIds != null && _resourceIds.TryGetValue(instance, out EntryRange entryOffsets))
            {
                // Several entries can share an instance with different groups, so every offset
                // recorded for the instance is checked.
                for (int index = 0, lim = entryOffsets.Count; index < lim; index++)
                    if (Entries[entryOffsets[index]].mGroup == group)
                        return true;
            }
            return false;
        }

        public bool TryGetValue(ulong instance, out IndexEntry value)
        {
            if (ResourceIds != null && _resourceIds.TryGetValue(instance, out EntryRange entryOffsets))
            {
                // Takes the first offset recorded for the instance and ignores the group.
                value = Entries[entryOffsets.FirstIndex];
                return true;
            }
            value = IndexEntry.Empty;
            return false;
        }

        public bool TryGetValue(ulong instance, out IndexEntry[] value)
        {
            if (ResourceIds != null && _resourceIds.TryGetValue(instance, out EntryRange entryOffsets))
            {
                var lim = entryOffsets.Count;
                value = new IndexEntry[lim];
                for (int index = 0; index < lim; index++)
                    value[index] = Entries[entryOffsets.Indice[index]];
                // Ranges built by BuildResourceIds always hold at least one index, so a hit
                // returns true.
                return lim > 0;
            }
            // A miss yields an empty array rather than null.
            value = Array.Empty<IndexEntry>();
            return false;
        }

        /// <summary>
        /// Shares its type check with the two overloads below; the three differ only in the key
        /// struct they accept.
        /// </summary>
        public bool TryGetValue(ResourceKey key, out IndexEntry value)
        {
            if (key.Type == _resourceTypeRaw)
                return TryGetValue(key.Instance, key.Group, out value);
            value = IndexEntry.Empty;
            return false;
        }


        public bool TryGetValue(ResourceKeyInverted key, out IndexEntry value)
        {
            if (key.Type == _resourceTypeRaw)
                return TryGetValue(key.Instance, key.Group, out value);
            value = IndexEntry.Empty;
            return false;
        }

        public bool TryGetValue(ResourceKeyInstanceFirst key, out IndexEntry value)
        {
            if (key.Type == _resourceTypeRaw)
                return TryGetValue(key.Instance, key.Group, out value);
            value = IndexEntry.Empty;
            return false;
        }

        public bool TryGetValue(ulong instance, uint group, out IndexEntry value)
        {
            if (ResourceIds != null && _resourceIds.TryGetValue(instance, out EntryRange entryOffsets))
            {
                var entries = Entries;
                // Returns the first entry, in offset order, whose group matches.
                for (int index = 0, lim = entryOffsets.Count; index < lim; index++)
                {
                    if (entries[entryOffsets[index]].mGroup == group)
                    {
                        value = entries[entryOffsets[index]];
                        return true;
                    }
                }
            }
            value = IndexEntry.Empty;
            return false;
        }

        private Dictionary<ulong, EntryRange> BuildResourceIds()
        {
            int lim;
            Dictionary<ulong, EntryRange> resourceIds;
            // Without an own array, the type's offsets are walked into the parent array and the
            // stored values are parent positions. Example: offsets 3, 7 and 9 holding instances X,
            // Y and X give X with 3 and 9, and Y with 7. With an own array, the values are
            // positions in that array.
            if (_entries == null)
            {
                lim = _offsets.Count;
                resourceIds = new Dictionary<ulong, EntryRange>(lim / 4);
                for (int index = 0; index < lim; index++)
                {
                    // EntryRange is a class, so adding to the range found in the map updates it in
                    // place without storing it again.
                    if (resourceIds.TryGetValue(_parent._entries[_offsets.Indice[index]].FullInstance, out EntryRange entryOffset))
                        entryOffset.Indice.Add(_offsets.Indice[index]);
                    else
                        resourceIds[_parent._entries[_offsets.Indice[index]].FullInstance] = new EntryRange(_offsets.Indice[index]);
                }
            }
            else
            {
                lim = _entries.Length;
                resourceIds = new Dictionary<ulong, EntryRange>(lim / 4);
                for (int index = 0; index < lim; index++)
                {
                    if (resourceIds.TryGetValue(_entries[index].FullInstance, out var entryOffset))
                        entryOffset.Indice.Add(index);
                    else
                        resourceIds[_entries[index].FullInstance] = new EntryRange(index);
                }
            }

            return resourceIds;
        }

        public void AddOffset(int index)
        {
            // The first index creates the range and fixes its FirstIndex; later ones append.
            if (_offsets == null) _offsets = new EntryRange(index);
            else _offsets._indice.Add(index);
        }

        public void AddOffsets(params int[] indice)
        {
            // A range built from an array starts with FirstIndex unset and takes it from the list
            // on first read.
            if (_offsets==null) _offsets = new EntryRange(indice);
            else _offsets._indice.AddRange(indice);
        }

        /// <summary>
        /// Growable list of entry positions plus a cached first position, where -1 means none.
        /// </summary>
        public class EntryRange
        {
            int _firstIndex;
            internal readonly List<int> _indice;

            public EntryRange()
            {
                _firstIndex = -1;
                _indice = new List<int>();
            }
            public EntryRange(int index)
            {
                _firstIndex = index;
                _indice = new List<int>() { index };
            }
            public EntryRange(int[] indice)
            {
                _firstIndex = -1;
                _indice = new List<int>(indice);
            }

            /// <summary>
            /// Returns -1 when the list is empty; otherwise an out-of-range index throws from the
            /// list.
            /// </summary>
            public int this[int index] => _indice.Count == 0 ? -1 : _indice[index];

            /// <summary>
            /// When unset, the first element is cached on first read; while the list is empty it
            /// stays -1 and is tried again on later reads.
            /// </summary>
            public int FirstIndex => _firstIndex < 0 ? (_indice.Count == 0 ? -1 : (_firstIndex = _indice[0])) : _firstIndex;

            public List<int> Indice { get => _indice; }
            public int Count { get => _indice.Count; }

            public void Add(int index) => _indice.Add(index);
        }
    }
}
