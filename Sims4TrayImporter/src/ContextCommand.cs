/*
 * Models one menu entry that may own a child collection of entries, forming a tree whose Parent
 * links are set by ContextCommandCollection as children are added. Every constructor ends in the
 * params constructor, which builds the child collection only when it receives at least one item.
 * Otherwise the collection is created lazily by the Items getter. Checking a radio-style entry
 * clears the checked state of its radio-style siblings through the shared parent collection. Name
 * lookups go to the child collection and yield null when no collection exists.
 */
using System;
using System.Collections.Generic;

namespace Sims4TrayImporter
{
    /// <summary>菜单项目</summary>
    internal class ContextCommand
    {
        #region  Member
        /// <summary>
        /// Backing field for IsChecked; UpdateRadioCheck writes the siblings' fields directly, so
        /// clearing them does not run the setter again.
        /// </summary>
        private bool isChecked;
        /// <summary>
        /// Stays null until children are passed to a constructor or Items is read; HasItems,
        /// FindItem, FindItems and ToString all handle the null case.
        /// </summary>
        private ContextCommandCollection items;
        #endregion

        #region Properties

        /// <summary>获取或设置一个值，该值指示启用。</summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>获取或设置一个值，该值指示可见。</summary>
        public bool IsVisible { get; set; } = true;
        #endregion

        #region 构造

        /// <summary>初始化 ContextCommand 类的新实例。</summary>
        /// <param name="name">指示命令的名称。</param>
        /// <param name="text">由命令显示的的文本。</param>
        /// <param name="clickAction">操作</param>
        public ContextCommand(string name, string text, Action<ContextCommand> clickAction) : this()
        {
            // this() binds to the params constructor with an empty array, so no child collection
            // is created here.
            this.Name = name;
            this.Text = text;
            this.ClickAction = clickAction;
        }

        /// <summary>初始化 ContextCommand 类的新实例。</summary>
        /// <param name="name">指示命令的名称。</param>
        /// <param name="text">由命令显示的文本。</param>
        /// <param name="items">菜单集合</param>
        public ContextCommand(string name, string text, params ContextCommand[] items) : this(items)
        {
            this.Name = name;
            this.Text = text;
        }

        /// <summary>初始化 ContextCommand 类的新实例。</summary>
        /// <param name="name">指示命令的名称。</param>
        /// <param name="clickAction">操作</param>
        public ContextCommand(string name, Action<ContextCommand> clickAction) : this()
        {
            this.Name = name;
            this.ClickAction = clickAction;
        }

        /// <summary>初始化 ContextCommand 类的新实例。</summary>
        /// <param name="name">指示命令的名称。</param>
        /// <param name="items">菜单集合</param>
        public ContextCommand(string name, params ContextCommand[] items) : this(items)
        {
            this.Name = name;
        }

        /// <summary>初始化 ContextCommand 类的新实例。</summary>
        /// <param name="items">菜单集合</param>
        public ContextCommand(params ContextCommand[] items)
        {
            // A null or empty array leaves items null, so a leaf holds no collection; AddRange
            // then sets each child's Parent to this and skips repeated references.
            if (items != null && items.Length > 0)
            {
                this.items = new ContextCommandCollection(this);
                this.items.AddRange(items);
            }
        }
        #endregion

        #region Public Properties

        /// <summary>获取或设置命令的名称。</summary>
        public string Name { get; set; }

        /// <summary>获取或设置由命令显示的文本。</summary>
        public string Text { get; set; }

        /// <summary>获取或设置命令索引。</summary>
        /// <returns></returns>
        public int Index { get; set; }

        /// <summary>命令是否显示为选中状态。</summary>
        /// <returns></returns>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // Only a real change does anything, so re-checking an already checked radio entry
                // leaves its siblings alone, and unchecking never affects siblings.
                if (isChecked != value)
                {
                    isChecked = value;
                    // Example: siblings A, B and C are all radio-style and A is checked; setting
                    // B.IsChecked = true leaves B checked and A and C unchecked.
                    if (value && this.IsRadioCheck)
                        this.UpdateRadioCheck();
                }
            }
        }

        /// <summary>菜单是否支持单选</summary>
        public bool IsRadioCheck { get; set; }

        /// <summary>父级菜单。</summary>
        public ContextCommand Parent { get; set; }

        /// <summary>命令的名称。</summary>
        public string ActionName { get; set; }

        /// <summary>命令的标记。</summary>
        public object Tag { get; set; }

        /// <summary>获取有无菜单集合</summary>
        public bool HasItems => this.items?.Count > 0;

        /// <summary>获取菜单集合。</summary>
        public ContextCommandCollection Items
        {
            // Reading Items creates an empty collection, which still leaves HasItems false.
            get { return items ?? (items = new ContextCommandCollection(this)); }
        }

        /// <summary>菜单要触发的操作。</summary>
        public Action<ContextCommand> ClickAction { get; set; }

        /// <summary>菜单要触发的委托。</summary>
        public EventHandler ClickHandler { get; set; }
        #endregion

        #region  Method

        /// <summary>按名称查找菜单</summary>
        /// <param name="name"></param>
        /// <param name="searchAllChildren"></param>
        /// <returns></returns>
        public ContextCommand FindItem(string name, bool searchAllChildren = false)
            => this.items?.Find(name, searchAllChildren);

        /// <summary>按名称查找菜单集合</summary>
        /// <param name="names"></param>
        /// <param name="searchAllChildren"></param>
        /// <returns></returns>
        public ContextCommand[] FindItems(string[] names, bool searchAllChildren = false)
            => this.items?.Find(names, searchAllChildren);

        /// <summary>取消同级单选菜单的选中状态</summary>
        private void UpdateRadioCheck()
        {
            // An entry with no Parent has no siblings to clear; Parent is only set when the entry
            // is added through a collection.
            if (this.Parent != null && this.Parent.items != null)
            {
                foreach (ContextCommand item in this.Parent.items)
                {
                    // Non-radio siblings keep their state, so radio and plain check entries can
                    // share one parent.
                    if (!ReferenceEquals(item, this) && item.IsRadioCheck && item.isChecked)
                        item.isChecked = false;
                }
            }
        }

        /// <summary>返回包含有关菜单信息的字符串。</summary>
        public override string ToString() => this.HasItems ? $"{this.Name}::Count: {this.items?.Count ?? 0}" : this.Name ?? base.ToString();
        #endregion
    }
}
