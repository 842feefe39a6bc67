/*
 * Keeps an ordered list of tree-grid items together with a lookup keyed by Name, and keeps each
 * item's Owner, Parent and Index in step with its position. Every path here that adds, inserts,
 * replaces, removes, clears or sorts items updates those links and renumbers the positions that
 * shifted. When an owner item is given, it becomes the Parent of each member, which links one tree
 * level to the next. The string indexer, ContainsKey, TryGetValue and GetValueOrDefault all read
 * from the dictionary.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Sims4TrayImporter.CCTracking;

namespace Sims4TrayImporter.Dialogs.Controls
{
    internal class TreeGridItemCollection : Collection<TreeGridItemEx>
    {
        private TreeGridItemEx _owner;
        /// <summary>
        /// Both refer to the base Items list; the parameterless base constructor backs it with a
        /// List, so the cast gives access to Capacity, AddRange, InsertRange and Sort.
        /// </summary>
        private IList<TreeGridItemEx> _itemsO;
        private List<TreeGridItemEx> _items;
        /// <summary>
        /// Name to item. Dictionary.Add in AddRange and InsertRange throws on a duplicate or null
        /// name, while InsertItem and SetItem overwrite the mapping.
        /// </summary>
        private Dictionary<string, TreeGridItemEx> _dictionary;

        public TreeGridItemCollection() : base()
        {
            _items = (_itemsO = Items) as List<TreeGridItemEx>;
            _dictionary = new Dictionary<string, TreeGridItemEx>();
        }

        public TreeGridItemCollection(TreeGridItemEx owner) : base()
        {
            _owner = owner;
            _items = (_itemsO = Items) as List<TreeGridItemEx>;
            _dictionary = new Dictionary<string, TreeGridItemEx>();
        }

        public int Capacity { get { return _items.Capacity; } set { _items.Capacity = value; } }
        protected IDictionary<string, TreeGridItemEx> Dictionary { get; }
        public TreeGridItemEx Owner { get { return _owner; } internal set { _owner = value; } }
        public TreeGridItemEx this[string key] => _dictionary[key];

        public void AddRange(IEnumerable<TreeGridItemEx> collection)
        {
            if (_itemsO.IsReadOnly)
            {
                throw new System.NotSupportedException("Collection is readonly.");
            }

            var index = _items.Count;
            var count = 0;
            // Links and indexes are set before the items reach the list. Example: with 4 items
            // present, adding 2 gives them Index 4 and 5.
            foreach (var item in collection)
            {
                item.Owner = this;
                item.Parent = _owner;
                item.Index = index + count;
                _dictionary.Add(GetKeyForItem(item), item);
                count++;
            }

            if (count > 0)
            {
                // Capacity is raised to exactly the needed size before the list grows.
                if (_items.Count + count > _items.Capacity)
                {
                    _items.Capacity = _items.Count + count;
                }

                // The collection is enumerated a second time here, so it must yield the same items
                // in the same order both times.
                _items.AddRange(collection);
            }
        }

        public void InsertRange(int index, IEnumerable<TreeGridItemEx> collection)
        {
            if (_itemsO.IsReadOnly)
            {
                throw new System.NotSupportedException("Collection is readonly.");
            }

            var count = 0;
            foreach (var item in collection)
            {
                item.Owner = this;
                item.Parent = _owner;
                // Example: inserting 3 items at 2 gives them Index 2, 3 and 4; the items formerly
                // at 2 and later shift to 5 and onward, and UpdateIndex renumbers them.
                item.Index = index + count;
                _dictionary.Add(GetKeyForItem(item), item);
                count++;
            }

            if (count > 0)
            {
                if (_items.Count + count > _items.Capacity)
                {
                    _items.Capacity = _items.Count + count;
                }

                _items.InsertRange(index, collection);
                UpdateIndex(index + count);
            }
        }

        public bool Remove(TreeGridItemEx item)
        {
            // An item owned by another collection, or by none, is left alone and false is
            // returned.
            if (item.Owner == this)
            {
                if (_itemsO.IsReadOnly)
                {
                    throw new System.NotSupportedException("Collection is readonly.");
                }

                // The stored Index avoids a search; a negative Index falls back to IndexOf.
                var index = item.Index;
                if (index < 0)
                {
                    index = _items.IndexOf(item);
                }

                if (index >= 0)
                {
                    RemoveItem(index);
                    return true;
                }
            }
            return false;
        }

        protected override void InsertItem(int index, TreeGridItemEx item)
        {
            base.InsertItem(index, item);
            item.Owner = this;
            item.Parent = _owner;
            item.Index = index;
            // Indexer assignment, so a duplicate name replaces the earlier mapping instead of
            // throwing.
            _dictionary[GetKeyForItem(item)] = item;
            // Every item after the inserted one has moved up by one.
            UpdateIndex(index + 1);
        }

        protected override void RemoveItem(int index)
        {
            _items[index].Owner = null;
            _items[index].Parent = null;
            _items[index].Index = -1;
            // The key is removed before base.RemoveItem, while _items[index] still refers to the
            // item being removed.
            _dictionary.Remove(GetKeyForItem(_items[index]));
            base.RemoveItem(index);
            UpdateIndex(index);
        }

        protected override void SetItem(int index, TreeGridItemEx item)
        {
            var old = _items[index];
            old.Owner = null;
            old.Parent = null;
            old.Index = -1;
            // The old key is unmapped only if it still points at the old item, so another item
            // with the same name keeps its entry.
            if (_dictionary.TryGetValue(GetKeyForItem(old), out var mapped) && ReferenceEquals(mapped, old))
            {
                _dictionary.Remove(GetKeyForItem(old));
            }
            base.SetItem(index, item);
            item.Owner = this;
            item.Parent = _owner;
            item.Index = index;
            // The replaced item is unlinked above and its key unmapped before the new item is
            // mapped.
            _dictionary[GetKeyForItem(item)] = item;
        }

        protected override void ClearItems()
        {
            foreach (var item in _items)
            {
                item.Owner = null;
                item.Parent = null;
                item.Index = -1;
            }
            // Items are unlinked before the base clears the list, while they can still be
            // enumerated.
            base.ClearItems();
            _dictionary.Clear();
        }

        /// <summary>
        /// Keys come from Name when the item is mapped, so renaming an item afterwards leaves it
        /// under its former key.
        /// </summary>
        protected string GetKeyForItem(TreeGridItemEx item)
        {
            return item.Name;
        }

        public bool ContainsKey(string key)
        {
            return _dictionary.ContainsKey(key);
        }

        public bool TryGetValue(string key, out TreeGridItemEx value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Returns null for a missing key, whereas the string indexer throws.
        /// </summary>
        public TreeGridItemEx GetValueOrDefault(string key)
        {
            if (!_dictionary.TryGetValue(key, out var value))
            {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Sorting reorders only the list; the dictionary is unaffected, and every Index is
        /// renumbered from 0.
        /// </summary>
        public void Sort()
        {
            _items?.Sort();
            UpdateIndex(0);
        }

        public void Sort(System.Comparison<TreeGridItemEx> comparison)
        {
            _items?.Sort(comparison);
            UpdateIndex(0);
        }

        public void Sort(System.Collections.Generic.IComparer<TreeGridItemEx> comparer)
        {
            _items?.Sort(comparer);
            UpdateIndex(0);
        }

        /// <summary>
        /// Sets Index to the actual position for every item from start to the end. Example: start 3
        /// with Count 6 renumbers positions 3, 4 and 5.
        /// </summary>
        private void UpdateIndex(int start)
        {
            for (int i = Count, j = start; j < i; j++)
            {
                _items[j].Index = j;
            }
        }
    }
}
