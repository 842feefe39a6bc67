/*
 * Holds the state shared by a tray content list: the loaded and displayed item lists, recent item
 * ids, a per-item image cache, icon images, the current selection and the filter options. The
 * collection getters never return null, because each creates an empty instance whenever its field
 * is null, even after null is assigned. A selection is stored either as an index or as an item,
 * and the other is derived from DisplayedItemsCache on read. Each real selection change raises
 * both change events. Icons are read from resources on the first GetContentImage call that needs
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Sims4TrayImporter;
using System.IO;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// Provides common cache and external export
    /// </summary>
    internal class ContentListCommonCache
    {
        /// <summary>
        /// Full set of loaded items; Count reports only this list.
        /// </summary>
        List<Sims4.UserData.TrayItem> loadedItemCache;
        /// <summary>
        /// Subset currently shown; selection indexes refer to this list.
        /// </summary>
        List<Sims4.UserData.TrayItem> displayedItemCache;

        List<ulong> recentItems;

        public ContentListCommonCache()
        { }

        public List<Sims4.UserData.TrayItem> LoadedItemsCache
        {
            get
            {
                // A new list gets room for 64 items.
                if (loadedItemCache == null)
                {
                    this.loadedItemCache = new List<Sims4.UserData.TrayItem>(64);
                }
                return this.loadedItemCache;
            }
            set
            {
                this.loadedItemCache = value;
            }
        }

        public List<Sims4.UserData.TrayItem> DisplayedItemsCache
        {
            get
            {
                if (displayedItemCache == null)
                {
                    this.displayedItemCache = new List<Sims4.UserData.TrayItem>(64);
                }
                return this.displayedItemCache;
            }
            set
            {
                this.displayedItemCache = value;
            }
        }

        public List<ulong> RecentItems
        {
            get
            {
                if(recentItems == null)
                {
                    recentItems = new List<ulong>();
                }
                return recentItems;
            }
            set
            {
                recentItems = value;
            }
        }


        #region Items Export
        public int VisibleCount
        {
            get
            {
                // Reads the fields directly, so counting never creates a list; with no displayed
                // list and 10 loaded items this returns 10.
                List<Sims4.UserData.TrayItem> cache = displayedItemCache == null ? loadedItemCache : displayedItemCache;
                return cache == null ? 0 : cache.Count;
            }
        }
        public int Count 
        {
            get
            {
                return loadedItemCache == null ? 0 : loadedItemCache.Count;
            }
        }
        #endregion

        #region Content Image
        private System.Drawing.Image[] image_cc_cached;
        private System.Drawing.Image image_featuredstuffs_cached;
        /// <summary>
        /// Keyed by the TrayItem itself, so lookups follow how TrayItem implements Equals and
        /// GetHashCode.
        /// </summary>
        Dictionary<Sims4.UserData.TrayItem, ImageInfo> contentImageCacheNew;
        System.Drawing.Image[] itemTypeImageCache;

        public struct ImageInfo
        {
            public string name;
            public Image image;
            public int version;
            public ImageInfoFlags flags;
        }

        /// <summary>
        /// Values combine, e.g. Missing | Modded gives 9.
        /// </summary>
        [Flags]
        public enum ImageInfoFlags
        {
            None = 0,
            Missing = 1,
            Invalid = 2,
            Broken = 4,
            Modded = 8
        }

        public Dictionary<Sims4.UserData.TrayItem, ImageInfo> ItemImageCacheNew
        {
            get
            {
                if (contentImageCacheNew == null)
                {
                    this.contentImageCacheNew = new Dictionary<Sims4.UserData.TrayItem, ImageInfo>(64);
                }
                return contentImageCacheNew;
            }
            set
            {
                contentImageCacheNew = value;
            }
        }

        void LoadImages()
        {
            if(itemTypeImageCache == null)
            {
                try
                {
                    // Slot 0 is never filled, because GetContentImage indexes this array directly
                    // by the enum's integer value; the four streams fill slots 1 to 4 in the order
                    // requested. The array is assigned before any stream is read, so after an
                    // exception the remaining slots stay null and the null check keeps later calls
                    // from loading again.
                    itemTypeImageCache = new Image[5];
                    Stream[] ss = Utility.GetManifestResources("Images", new string[] {
                        "icons4_HH.png",
                        "icons4_BP.png",
                        "icons4_RO.png",
                        "icons5_ALL.png" 
                    });
                    itemTypeImageCache[1] = Image.FromStream(ss[0]);
                    itemTypeImageCache[2] = Image.FromStream(ss[1]);
                    itemTypeImageCache[3] = Image.FromStream(ss[2]);
                    itemTypeImageCache[4] = Image.FromStream(ss[3]);
                }
                catch { }
            }
            // Each icon group loads separately and only while its field is null, so an exception
            // in one group does not stop the others.
            if (image_cc_cached == null)
            {
                try
                {
                    // Two entries, addressed by GetContentImage as the enum value minus 5.
                    image_cc_cached = new Image[]{
                       Sims4TrayImporter.Properties.Resources.icon4_gray_cc,
                       Sims4TrayImporter.Properties.Resources.icon4_gray_ccpic,                       
                    };
                }
                catch { }
            }

            if(image_featuredstuffs_cached == null)
            {
                try
                {
                    image_featuredstuffs_cached = Sims4TrayImporter.Properties.Resources.icon4_green_featured;
                }
                catch { }
            }
        }

        /// <summary>
        /// Loads icons on first use; values not listed in the switch return null.
        /// </summary>
        public System.Drawing.Image GetContentImage(ContentImage contentImage)
        {
            switch(contentImage)
            {
                case ContentImage.TypeHH:
                case ContentImage.TypeBP:
                case ContentImage.TypeRO:
                case ContentImage.TypeALL:
                    if (itemTypeImageCache == null) LoadImages();
                    return itemTypeImageCache[(int)contentImage];
                case ContentImage.ModdedContent:
                case ContentImage.ModdedImage:
                    if (image_cc_cached == null) LoadImages();
                    // Subtracting 5 maps onto the two-slot array, e.g. a value of 5 reads slot 0
                    // and 6 reads slot 1.
                    return image_cc_cached[(int)contentImage - 5];
                case ContentImage.Featured:
                    if (image_featuredstuffs_cached == null) LoadImages();
                    return image_featuredstuffs_cached;
                default: return null;
            }
        }

        #endregion



        #region Selection
        public int SelectedIndex
        {
            get
            {
                // A stored index wins; it is null only after selecting by item.
                if (this._selectedIndex.HasValue)
                    return this._selectedIndex.Value;
                if (this.displayedItemCache == null || this._selectedItem == null) return -1;
                // Caches the position so later reads skip the search; an item missing from the
                // displayed list gives -1.
                int index = displayedItemCache.IndexOf(_selectedItem);
                this._selectedIndex = index;
                return index;
            }
            set
            {
                // Anything below -1 means no selection. No upper bound is checked, so callers must
                // keep the index inside DisplayedItemsCache, which SelectItem reads directly.
                if (value < -1)
                {
                    value = -1;
                }
                if (value != this._selectedIndex)
                {
                    this._selectedIndex = value;
                    // Clearing the item makes the index the source of the selection; the index
                    // event is raised before the item event.
                    this._selectedItem = null;

                    this.OnSelectedIndexChanged(EventArgs.Empty);
                    this.OnSelectedItemChanged(EventArgs.Empty);
                }
            }
        }

        Sims4.UserData.TrayItem _selectedItem = null;
        /// <summary>
        /// Index -1 with no item means nothing is selected.
        /// </summary>
        int? _selectedIndex = -1;

        public Sims4.UserData.TrayItem SelectItem
        {
            get
            {
                // An index-based selection is looked up in the displayed list on every read and
                // never stored as an item.
                if (this._selectedItem == null && this.displayedItemCache != null
                    && this._selectedIndex.HasValue
                    && this._selectedIndex.Value != -1)
                {
                    return this.DisplayedItemsCache[this._selectedIndex.Value];
                }
                return this._selectedItem;
            }
            set
            {
                // The second test lets assigning null clear an index-based selection even though
                // the stored item is already null.
                if (value != this._selectedItem
                    || (value == null && this._selectedIndex.HasValue && this._selectedIndex.Value != -1))
                {
                    // Nulling the index makes SelectedIndex recompute it from the new item on its
                    // next read.
                    this._selectedIndex = null;
                    this._selectedItem = value;

                    this.OnSelectedIndexChanged(EventArgs.Empty);
                    this.OnSelectedItemChanged(EventArgs.Empty);
                }
            }
        }

        public void SetSelectedItem(int itemIndex)
        {
            // -1 clears the selection; any other value is resolved to its item, so the selection
            // becomes item-based, and an index outside the displayed list throws from the list
            // indexer.
            if (itemIndex == -1)
            {
                this.SelectItem = null;
                return;
            }
            this.SelectItem = this.DisplayedItemsCache[itemIndex];
        }

        public void SetSelection(Sims4.UserData.TrayItem item)
        {
            this.SelectItem = item;
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedItemChanged;

        protected void OnSelectedIndexChanged(EventArgs e)
        {
            // Raises nothing when no handler is attached.
            if (this.SelectedIndexChanged != null)
                this.SelectedIndexChanged(this, e);
        }

        protected void OnSelectedItemChanged(EventArgs e)
        {
            if (this.SelectedItemChanged != null)
                this.SelectedItemChanged(this, e);
        }

        #endregion
        #region Filter System
        private ContentFilterOptions filterOptions;
        public ContentFilterOptions FilterOptions
        {
            get
            {
                if (this.filterOptions == null)
                {
                    // Created on first access and never replaced, since there is no setter.
                    this.filterOptions = new ContentFilterOptions();
                }
                return this.filterOptions;
            }
        }

        public ContentListViewMode ModifiedByViewMode
        {
            get
            {
                // Forwards to FilterOptions, creating it if needed.
                return FilterOptions.ModifiedByViewMode;                
            }
            set
            {
                FilterOptions.ModifiedByViewMode = value;                
            }
        }
        #endregion
    }
}
