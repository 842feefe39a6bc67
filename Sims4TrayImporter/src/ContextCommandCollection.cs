/*
 * Holds the children of one ContextCommand and keeps their Parent links pointing at that owner.
 * Inserting or replacing an item sets Parent to the owner, and removing one resets it to null. The
 * Find overloads compare Name with case-sensitive string equality and return the first match. With
 * searchAllChildren they descend depth first, checking an item's name before its subtree, by
 * calling the child's FindItem, which re-enters this class on the child's own collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sims4TrayImporter
{
    /// <summary>菜单集合</summary>
    internal sealed class ContextCommandCollection : Collection<ContextCommand>
    {
        #region  Member

        /// <summary>父级菜单</summary>
        private readonly ContextCommand owner;
        #endregion

        #region 构造

        /// <summary>初始化 ContextCommandCollection 类的新实例。</summary>
        /// <param name="owner"></param>
        /// <param name="items">项目集合</param>
        public ContextCommandCollection(ContextCommand owner, IEnumerable<ContextCommand> items)
        {
            // owner is assigned before AddRange because InsertItem reads it to set each item's
            // Parent.
            this.owner = owner;
            if (items != null)
                this.AddRange(items);
        }

        /// <summary>初始化 ContextCommandCollection 类的新实例。</summary>
        /// <param name="owner"></param>
        public ContextCommandCollection(ContextCommand owner)
        {
            this.owner = owner;
        }
        #endregion

        #region  Method

        /// <summary>查找菜单项目</summary>
        /// <param name="key">键</param>
        /// <returns></returns>
        public ContextCommand Find(string key)
        {
            // A call with only a key binds to this overload rather than the one with the optional
            // flag; it gives the same result as Find(key, false), and a null key returns null.
            if (key == null)
                return null;
            for (var i = 0; i < this.Count; i++)
            {
                if (this.Items[i].Name == key)
                    return this.Items[i];
            }
            return null;
        }

        /// <summary>查找菜单项目</summary>
        /// <param name="key">键</param>
        /// <param name="searchAllChildren">查找所有子菜单，如果为 false 只查找第一级菜单</param>
        /// <returns></returns>
        public ContextCommand Find(string key, bool searchAllChildren = false)
        {
            if (key == null)
                return null;
            for (var i = 0; i < this.Count; i++)
            {
                if (this.Items[i].Name == key)
                    return this.Items[i];
                // An item's subtree is searched before moving on to the next sibling, so a deeper
                // match under an earlier item wins over a later sibling with the same name.
                if (searchAllChildren && this.Items[i].HasItems)
                {
                    var ni = this.Items[i].FindItem(key, true);
                    if (ni != null)
                        return ni;
                }
            }
            return null;
        }

        /// <summary>按名称批量查找菜单项目</summary>
        /// <param name="keys">键</param>
        /// <param name="searchAllChildren">查找所有子菜单，如果为 false 只查找第一级菜单</param>
        /// <returns></returns>
        public ContextCommand[] Find(string[] keys, bool searchAllChildren = false)
        {
            // Unlike ContextCommand.FindItems, which yields null when there are no children, this
            // throws on null keys and returns an empty array for an empty key list.
            if (keys == null)
                throw new ArgumentNullException(nameof(keys));
            if (keys.Length == 0)
                return new ContextCommand[0];
            var list = new List<ContextCommand>(keys.Length);
            // fs marks keys already matched, so each key adds at most one result; null keys are
            // skipped and unmatched keys are simply absent, so the result can be shorter than
            // keys.
            var fs = new bool[keys.Length];
            // Results follow collection order, not key order: keys ["b","a"] over items a, b give
            // [a, b].
            for (var i = 0; i < this.Count; i++)
            {
                for (var k = 0; k < keys.Length; k++)
                {
                    if (keys[k] == null || fs[k])
                        continue;
                    if (this.Items[i].Name == keys[k])
                    {
                        fs[k] = true;
                        list.Add(this.Items[i]);
                        continue;
                    }
                    else if (searchAllChildren && this.Items[i].HasItems)
                    {
                        var ni = this.Items[i].FindItem(keys[k], true);
                        if (ni != null)
                        {
                            fs[k] = true;
                            list.Add(ni);
                        }
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>添加菜单项目范围</summary>
        /// <param name="items"></param>
        public void AddRange(IEnumerable<ContextCommand> items)
        {
            // Contains uses ContextCommand's default reference equality, so adding the same
            // instance twice is a no-op, while distinct instances with equal names are both kept;
            // items must not be null.
            foreach (var item in items)
            {
                if (!this.Items.Contains(item))
                    this.Add(item);
            }
        }

        /// <summary>在指定索引处插入项目</summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        protected override void InsertItem(int index, ContextCommand item)
        {
            base.InsertItem(index, item);
            // Parent is set after the base insert, so an item added here takes this owner as
            // Parent even if it had another.
            item.Parent = this.owner;
        }

        /// <summary>替换指定索引处的项目</summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        protected override void SetItem(int index, ContextCommand item)
        {
            base.SetItem(index, item);
            item.Parent = this.owner;
        }

        /// <summary>删除指定索引处的项目</summary>
        /// <param name="index"></param>
        protected override void RemoveItem(int index)
        {
            // The item is read before removal because afterwards the index refers to the next
            // item.
            var item = this.Items[index];
            base.RemoveItem(index);
            item.Parent = null;
        }

        /// <summary>删除集合中的所有项目</summary>
        protected override void ClearItems()
        {
            base.ClearItems();
        }

        /// <summary>返回显示集合中项目数目的字符串</summary>
        public override string ToString() => $"Count: {this.Count}";
        #endregion
    }
}
