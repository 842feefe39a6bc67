/*
 * Holds the tracked-content tree for display: a CCList owns a collection of CCGroup objects, each
 * group owns CCItem entries, and items may hold child lists. Both nested collections pair a List
 * with a Dictionary that maps each element's hash code, the hash of its Name, to its position.
 * That map gives name lookup, Contains and IndexOf without scanning, and every mutating member
 * must keep it in step with the list. CCItemCollection can also sort items in several orders,
 * always keeping them clustered by group category.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using SeldaZa.IO;
using XmlSerializer = System.Xml.Serialization.XmlSerializer;

namespace Sims4TrayImporter.CCTracking
{
    [DebuggerDisplay("Groups.Count = {Groups?.Count}")]
    internal class CCList
    {
        public CCList()
        {
            Groups = new CCGroupCollection();
        }

        /// <summary>
        /// Original and Default share the value 0 and select the same sort.
        /// </summary>
        public enum SortItemOrder
        {
            Original = Default,
            Default = 0,
            Name,
            ResourceType,
            Path,
            Id,
            FileSize,
        }



        /// <summary>
        /// Assigning Groups swaps the whole collection; Items reads whichever collection is
        /// current.
        /// </summary>
        public CCGroupCollection Groups { get; set; }

        /// <summary>
        /// Computed lazily on every read, so each enumeration reflects the groups' current
        /// contents.
        /// </summary>
        public IEnumerable<CCItem> Items => EnumerateAllItems();


        public ListView View { get; set; }

        /// <summary>
        /// Returns fresh group instances that are not added to Groups; Internals is not among the
        /// six.
        /// </summary>
        public static List<CCGroup> CreateDefaultGroups()
        {
            return new List<CCGroup>
            {
                new CCGroup(CCGroupCategory.ModsMatched),
                new CCGroup(CCGroupCategory.ModsOverrides),
                new CCGroup(CCGroupCategory.ModsNotFound),
                new CCGroup(CCGroupCategory.Externals),
                new CCGroup(CCGroupCategory.DLCsNotFound),
                new CCGroup(CCGroupCategory.Originals),
            };
        }

        /// <summary>
        /// Yields items depth-first to three levels, each parent before its children. It skips any
        /// group or item whose child list is null or empty.
        /// </summary>
        IEnumerable<CCItem> EnumerateAllItems()
        {
            foreach (var group in this.Groups)
            {
                if (group.Items == null || group.Items.Count == 0)
                    continue;

                foreach (var item in group.Items)
                {
                    yield return item;

                    if (item.Items == null || item.Items.Count == 0)
                        continue;

                    foreach (var subitem in item.Items)
                    {
                        yield return subitem;

                        if (subitem.Items == null || subitem.Items.Count == 0)
                            continue;

                        foreach (var grandchild in subitem.Items)
                        {
                            yield return grandchild;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds groups in insertion order while _innerHashes maps each group's hash code to its
        /// list index. Because CCGroup hashes only its Name, two groups with the same Name occupy a
        /// single slot: adding the second replaces the first in place.
        /// </summary>
        [DebuggerDisplay("Count = {Count}")]
        public class CCGroupCollection : ICollection<CCGroup>, IReadOnlyCollection<CCGroup>, IList<CCGroup>
        {
            private int _capacity;
            private List<CCGroup> _innerItems;
            /// <summary>
            /// Invariant: for each index i, _innerHashes[_innerItems[i].GetHashCode()] == i.
            /// Insert, Remove and RemoveAt rewrite the entries of shifted groups to keep it.
            /// </summary>
            private Dictionary<int, int> _innerHashes;

            public CCGroupCollection()
            {
                _innerHashes = new Dictionary<int, int>();
                _innerItems = new List<CCGroup>();
            }
            /// <summary>
            /// The capacity is remembered so that Clear can recreate the storage at the same size.
            /// </summary>
            public CCGroupCollection(int capacity)
            {
                _innerHashes = new Dictionary<int, int>(capacity);
                _innerItems = new List<CCGroup>(capacity);

                _capacity = capacity;
            }

            public CCGroup this[int index]
            {
                get => _innerItems[index];
                // Drops the old occupant's hash and files the new group at this index. If another
                // slot already used the new hash, its map entry now points here instead.
                set
                {
                    _innerHashes.Remove(_innerItems[index].GetHashCode());
                    _innerItems[index] = value;
                    _innerHashes[value.GetHashCode()] = index;
                }
            }

            /// <summary>
            /// An unknown name returns null rather than throwing, and a null name is looked up as
            /// the empty string.
            /// </summary>
            public CCGroup this[string name]
            {
                get
                {
                    var hash = (name ?? "").GetHashCode();
                    if (_innerHashes.TryGetValue(hash, out var index))
                        return _innerItems[index];
                    return null;
                }
                // The slot is chosen by the hash of the given name, not of value.Name. An unknown
                // name appends value and maps the name's hash to the new last index.
                set
                {
                    var hash = (name ?? "").GetHashCode();
                    if (_innerHashes.TryGetValue(hash, out var index) == false)
                    {
                        index = Count;
                        _innerHashes[hash] = index;
                    }

                    if (index == Count)
                        _innerItems.Add(value);
                    else
                        _innerItems[index] = value;
                }
            }

            public int Capacity => _innerItems.Capacity;

            public int Count => _innerItems.Count;

            public bool IsReadOnly => false;

            /// <summary>
            /// A group whose hash is already mapped replaces the stored one at its existing
            /// position, so Count grows only for new names.
            /// </summary>
            public void Add(CCGroup item)
            {
                var hash = item.GetHashCode();
                if (_innerHashes.TryGetValue(hash, out var index))
                {
                    _innerItems[index] = item;
                }
                else
                {
                    _innerHashes[hash] = Count;
                    _innerItems.Add(item);
                }
            }

            /// <summary>
            /// When the count is known up front, the list is grown once; for example, Count 4 plus
            /// 3 new groups raises Capacity to at least 7. Each group still goes through Add, so
            /// repeated names replace rather than append.
            /// </summary>
            public void AddRange(IEnumerable<CCGroup> collection)
            {
                if (collection is ICollection<CCGroup> c && c.Count > 0)
                {
                    var newCount = Count + c.Count;
                    if (newCount > Capacity)
                    {
                        _innerItems.Capacity = newCount;
                    }
                }

                foreach (var item in collection)
                    Add(item);
            }

            /// <summary>
            /// Fresh instances are created instead of emptying the old ones, so an enumerator
            /// already running over the old list keeps seeing the old contents.
            /// </summary>
            public void Clear()
            {
                if (_capacity == 0)
                {
                    _innerItems = new List<CCGroup>();
                    _innerHashes = new Dictionary<int, int>();
                }
                else
                {
                    _innerItems = new List<CCGroup>(_capacity);
                    _innerHashes = new Dictionary<int, int>(_capacity);
                }
            }

            /// <summary>
            /// Matches by Name hash, not by reference, and a null item throws on the GetHashCode
            /// call.
            /// </summary>
            public bool Contains(CCGroup item)
            {
                return _innerHashes.TryGetValue(item.GetHashCode(), out var index);
            }

            public void CopyTo(CCGroup[] array, int arrayIndex)
            {
                _innerItems.CopyTo(array, arrayIndex);
            }

            public int IndexOf(CCGroup item)
            {
                if (_innerHashes.TryGetValue(item.GetHashCode(), out var index))
                    return index;

                return -1;
            }

            /// <summary>
            /// An index outside 0..Count is ignored without an exception. A group whose name is
            /// already present replaces the stored one at its old position, and index is not used.
            /// </summary>
            public void Insert(int index, CCGroup item)
            {
                if (index >= 0 && index <= Count)
                {
                    var hash = item.GetHashCode();

                    var prevCount = Count;

                    if (_innerHashes.TryGetValue(hash, out var existingIndex))
                    {
                        _innerItems[existingIndex] = item;
                    }
                    else
                    {
                        // After inserting at 1 into three groups, the groups formerly at 1 and 2
                        // sit at 2 and 3, so their map entries are rewritten. Appending at Count
                        // shifts nothing.
                        _innerItems.Insert(index, item);
                        _innerHashes[hash] = index;

                        if (prevCount != index)
                            UpdateHashes(index + 1, Count);
                    }
                }
            }

            public bool Remove(CCGroup item)
            {
                if (_innerHashes.TryGetValue(item.GetHashCode(), out var index))
                {
                    _innerHashes.Remove(item.GetHashCode());
                    // Removing index 1 of four leaves Count at 3, and UpdateHashes(1, 3) remaps
                    // the two groups that moved up one place.
                    _innerItems.RemoveAt(index);

                    if (index < Count)
                        UpdateHashes(index, Count);

                    return true;
                }
                return false;
            }

            public void RemoveAt(int index)
            {
                // Out-of-range indexes are ignored rather than throwing.
                if (index >= 0 && index < Count)
                {
                    var item = _innerItems[index];
                    _innerHashes.Remove(item.GetHashCode());
                    _innerItems.RemoveAt(index);

                    if (index < Count)
                        UpdateHashes(index, Count);
                }
            }

            /// <summary>
            /// endIndex is exclusive. Each group in the range overwrites its hash's entry with its
            /// current position.
            /// </summary>
            private void UpdateHashes(int startIndex, int endIndex)
            {
                for (var i = startIndex; i < endIndex; i++)
                {
                    var hashNew = _innerItems[i].GetHashCode();
                    _innerHashes[hashNew] = i;
                }
            }

            public IEnumerator<CCGroup> GetEnumerator() => _innerItems.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>
        /// Uses the same list-plus-hash-map scheme as CCGroupCollection, keyed by the hash of each
        /// CCItem's Name. Add, the indexers, Insert, Remove and Clear follow the same rules, and
        /// this collection adds sorting.
        /// </summary>
        [DebuggerDisplay("Count = {Count}")]
        public class CCItemCollection : ICollection<CCItem>, IReadOnlyCollection<CCItem>, IList<CCItem>
        {
            private int _capacity;
            private List<CCItem> _innerItems;
            private Dictionary<int, int> _innerHashes;

            public CCItemCollection()
            {
                _innerHashes = new Dictionary<int, int>();
                _innerItems = new List<CCItem>();
            }
            public CCItemCollection(int capacity)
            {
                _innerHashes = new Dictionary<int, int>(capacity);
                _innerItems = new List<CCItem>(capacity);

                _capacity = capacity;
            }

            public CCItem this[int index]
            {
                get => _innerItems[index];
                set
                {
                    _innerHashes.Remove(_innerItems[index].GetHashCode());
                    _innerItems[index] = value;
                    _innerHashes[value.GetHashCode()] = index;
                }
            }

            /// <summary>
            /// Lookup by name works because CCItem.GetHashCode hashes Name the same way, with null
            /// treated as the empty string.
            /// </summary>
            public CCItem this[string name]
            {
                get
                {
                    var hash = (name ?? "").GetHashCode();
                    if (_innerHashes.TryGetValue(hash, out var index))
                        return _innerItems[index];
                    return null;
                }
                set
                {
                    var hash = (name ?? "").GetHashCode();
                    if (_innerHashes.TryGetValue(hash, out var index) == false)
                    {
                        index = Count;
                        _innerHashes[hash] = index;
                    }

                    if (index == Count)
                        _innerItems.Add(value);
                    else
                        _innerItems[index] = value;
                }
            }

            public int Capacity => _innerItems.Capacity;

            public int Count => _innerItems.Count;

            public bool IsReadOnly => false;

            public void Add(CCItem item)
            {
                var hash = item.GetHashCode();
                if (_innerHashes.TryGetValue(hash, out var index))
                {
                    _innerItems[index] = item;
                }
                else
                {
                    _innerHashes[hash] = Count;
                    _innerItems.Add(item);
                }
            }

            public void AddRange(IEnumerable<CCItem> collection)
            {
                if (collection is ICollection<CCItem> c && c.Count > 0)
                {
                    var newCount = Count + c.Count;
                    if (newCount > Capacity)
                    {
                        _innerItems.Capacity = newCount;
                    }
                }

                foreach (var item in collection)
                    Add(item);
            }

            public void Clear()
            {
                if (_capacity == 0)
                {
                    _innerItems = new List<CCItem>();
                    _innerHashes = new Dictionary<int, int>();
                }
                else
                {
                    _innerItems = new List<CCItem>(_capacity);
                    _innerHashes = new Dictionary<int, int>(_capacity);
                }
            }

            public bool Contains(CCItem item)
            {
                return _innerHashes.TryGetValue(item.GetHashCode(), out var index);
            }

            public void CopyTo(CCItem[] array, int arrayIndex)
            {
                _innerItems.CopyTo(array, arrayIndex);
            }

            public int IndexOf(CCItem item)
            {
                if (_innerHashes.TryGetValue(item.GetHashCode(), out var index))
                    return index;

                return -1;
            }

            public void Insert(int index, CCItem item)
            {
                if (index >= 0 && index <= Count)
                {
                    var hash = item.GetHashCode();

                    var prevCount = Count;

                    if (_innerHashes.TryGetValue(hash, out var existingIndex))
                    {
                        _innerItems[existingIndex] = item;
                    }
                    else
                    {
                        _innerItems.Insert(index, item);
                        _innerHashes[hash] = index;

                        if (prevCount != index)
                            UpdateHashes(index + 1, Count);
                    }
                }
            }

            /// <summary>
            /// Removes by name hash, so a different instance with the same Name removes the stored
            /// item.
            /// </summary>
            public bool Remove(CCItem item)
            {
                if (_innerHashes.TryGetValue(item.GetHashCode(), out var index))
                {
                    _innerHashes.Remove(item.GetHashCode());
                    _innerItems.RemoveAt(index);

                    if (index < Count)
                        UpdateHashes(index, Count);

                    return true;
                }
                return false;
            }

            public void RemoveAt(int index)
            {
                if (index >= 0 && index < Count)
                {
                    var item = _innerItems[index];
                    _innerHashes.Remove(item.GetHashCode());
                    _innerItems.RemoveAt(index);

                    if (index < Count)
                        UpdateHashes(index, Count);
                }
            }

            private void UpdateHashes(int startIndex, int endIndex)
            {
                for (var i = startIndex; i < endIndex; i++)
                {
                    var hashNew = _innerItems[i].GetHashCode();
                    _innerHashes[hashNew] = i;
                }
            }

            /// <summary>
            /// The parameterless overload sorts by resource type, ascending.
            /// </summary>
            public void Sort() => Sort(SortItemOrder.ResourceType);
            /// <summary>
            /// Every order first compares Group.Category, so items stay clustered by category.
            /// descending negates the whole result, which reverses the category order as well. An
            /// item without ReferenceOLD borrows the key or location of its first child. Such an
            /// item must have at least one child whose ReferenceOLD is set, or the comparison
            /// throws.
            /// </summary>
            public void Sort(SortItemOrder sortBy, bool descending = false)
            {
#pragma warning disable // Obsolete
                switch (sortBy)
                {
                    case SortItemOrder.Default:
                        // Ties within a category fall back to OriginalIndex.
                        SortInternal((x, y) =>
                        {
                            int result = x.Group.Category.CompareTo(y.Group.Category);

                            if (result == 0)
                                result = x.OriginalIndex.CompareTo(y.OriginalIndex);

                            return descending ? -result : result;
                        });
                        break;
                    case SortItemOrder.ResourceType:
                        // Within a category, orders by the key's Type, then Instance; two items
                        // with equal Type compare by Instance alone.
                        SortInternal((x, y) =>
                        {
                            int result = x.Group.Category.CompareTo(y.Group.Category);

                            if (result == 0)
                            {
                                var key_1 = x.ReferenceOLD?.Key ?? x.Items[0].ReferenceOLD.Key;
                                var key_2 = y.ReferenceOLD?.Key ?? y.Items[0].ReferenceOLD.Key;

                                result = key_1.Type.CompareTo(key_2.Type);

                                if (result == 0)
                                    result = key_1.Instance.CompareTo(key_2.Instance);
                            }

                            return descending ? -result : result;
                        });
                        break;
                    case SortItemOrder.Name:
                        // Compares DisplayName with the invariant culture, ignoring case. Equal
                        // names fall back to Type and then Instance.
                        SortInternal((x, y) =>
                        {
                            int result = x.Group.Category.CompareTo(y.Group.Category);

                            if (result == 0)
                            {
                                result = StringComparer.InvariantCultureIgnoreCase.Compare(x.DisplayName, y.DisplayName);

                                if (result == 0)
                                {
                                    var key_1 = x.ReferenceOLD?.Key ?? x.Items[0].ReferenceOLD.Key;
                                    var key_2 = y.ReferenceOLD?.Key ?? y.Items[0].ReferenceOLD.Key;

                                    result = key_1.Type.CompareTo(key_2.Type);

                                    if (result == 0)
                                        result = key_1.Instance.CompareTo(key_2.Instance);
                                }
                            }


                            return descending ? -result : result;
                        });
                        break;
                    case SortItemOrder.Path:
                        // Orders by location ignoring case, then by Type and Instance for items at
                        // the same location.
                        SortInternal((x, y) =>
                        {
                            int result = x.Group.Category.CompareTo(y.Group.Category);

                            if (result == 0)
                            {
                                // The location comes from the item's own ReferenceOLD or, when
                                // that is null, from its first child's.
                                result = StringComparer.InvariantCultureIgnoreCase.Compare(
                                    x.ReferenceOLD == null ? x.Items[0].ReferenceOLD.Location : x.ReferenceOLD.Location,
                                    y.ReferenceOLD == null ? y.Items[0].ReferenceOLD.Location : y.ReferenceOLD.Location);

                                if (result == 0)
                                {
                                    var key_1 = x.ReferenceOLD?.Key ?? x.Items[0].ReferenceOLD.Key;
                                    var key_2 = y.ReferenceOLD?.Key ?? y.Items[0].ReferenceOLD.Key;

                                    result = key_1.Type.CompareTo(key_2.Type);

                                    if (result == 0)
                                        result = key_1.Instance.CompareTo(key_2.Instance);
                                }
                            }

                            return descending ? -result : result;
                        });
                        break;
                    case SortItemOrder.Id:
                        // Compares Instance before Type, the reverse of the ResourceType order.
                        SortInternal((x, y) =>
                        {
                            int result = x.Group.Category.CompareTo(y.Group.Category);

                            if (result == 0)
                            {
                                var key_1 = x.ReferenceOLD?.Key ?? x.Items[0].ReferenceOLD.Key;
                                var key_2 = y.ReferenceOLD?.Key ?? y.Items[0].ReferenceOLD.Key;

                                result = key_1.Instance.CompareTo(key_2.Instance);

                                if (result == 0)
                                    result = key_1.Type.CompareTo(key_2.Type);
                            }

                            return descending ? -result : result;
                        });
                        break;
                }
#pragma warning restore // Obsolete
            }

            /// <summary>
            /// Sorts each top-level item's child list with the same comparison, one level only, so
            /// grandchildren keep their order. It then sorts the collection itself and rebuilds
            /// every map entry, because positions moved. List.Sort is not stable, so items that
            /// compare equal may change relative order.
            /// </summary>
            private void SortInternal(Comparison<CCItem> comparision)
            {
                foreach (var item in _innerItems)
                    if (item.Items?.Count > 0) item.Items.Sort(comparision);

                _innerItems.Sort(comparision);

                UpdateHashes(0, Count);
            }


            public IEnumerator<CCItem> GetEnumerator() => _innerItems.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
