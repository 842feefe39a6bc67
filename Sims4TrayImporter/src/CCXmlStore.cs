/*
 * Keeps details about custom-content items in an XML store held in memory, backed either by a file
 * or by a stream. OpenStore loads the document or creates an empty one, migrating older layouts,
 * and every reader and writer goes through it; a file-backed store is reparsed only when the
 * file's last write time changes. Items sit under three items containers chosen from the resource
 * type (unknown, cas and build/buy), and each item is keyed by a group!instance.type hex string.
 * ReadStoreItems turns stored items into CCItemInfo objects, and UpdateStore writes one item back
 * and saves a file-backed store. MergeStore copies in the items that another store lacks, and
 * CreateStore builds a separate document for a given set of items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.IO.Compression;
using System.Globalization;
using System.Collections;
using Sims4TrayImporter.CCTracking;
using Sims4.UserData;
using SeldaZa.Windows.Forms;
using SharpCompress.Archives;
using SharpCompress.Readers;
using SharpCompress.Common;

namespace Sims4TrayImporter
{
    class CCXmlStore
    {
        /// <summary>
        /// Written into description/version of new stores. A loaded store whose version differs, or
        /// has none (read as "0.0"), is migrated.
        /// </summary>
        private const string store_version = "1.0";

        /// <summary>
        /// The document returned by the last OpenStore call. All readers and writers share it, and
        /// it is the only copy that Save writes.
        /// </summary>
        private XElement store_cached;
        /// <summary>
        /// For a file-backed store, this is the last write time of the file the cached document
        /// came from, and OpenStore compares it with the file on disk. For streams and newly
        /// created stores, it is just the time of creation.
        /// </summary>
        private DateTime store_timestamp;
        public XElement Store { get { return store_cached; } }

        /// <summary>
        /// Shared instance with no name or source file, so it reads the file from GetStorePath and
        /// creates a root named store.
        /// </summary>
        public static CCXmlStore Default { get; } = new CCXmlStore();

        public static string GetStorePath()
        {
            return Path.Combine(ApplicationHelper.CommonAppDataPath, "ccinfo_store.xml");
        }

        /// <summary>
        /// File-backed stores always go through the timestamp check below. Stream-backed stores
        /// never reread their stream: they return the cached document and fall back to an empty
        /// store only when nothing was loaded.
        /// </summary>
        private XElement OpenStore()
        {
            if (!IsStream)
            {
                string store_filename = SourceFile ?? GetStorePath(); 
                return OpenStore(store_filename, Name ?? "store");
            }
            else
            {
                if (store_cached == null) return OpenStore((Stream)null, Name ?? "store");
                return store_cached;
            }
        }
        /// <summary>
        /// If the file is missing, a new empty store is built on every call and replaces the cache
        /// until something saves it to disk.
        /// </summary>
        private XElement OpenStore(string store_filename, string store_name)
        {
            XElement store;

                // load store
                if (File.Exists(store_filename))
                {
                    DateTime dt_timestamp = File.GetLastWriteTime(store_filename);
                    // An unchanged write time means the cached document still matches the file, so
                    // it is reused without parsing. Saving changes the write time, so the call
                    // after a save reparses the saved file.
                    if (dt_timestamp == store_timestamp) return store_cached;
                    store = XElement.Load(store_filename);
                    if (dt_timestamp != store_timestamp)
                    {
                        // A missing version counts as "0.0", which never equals store_version, so
                        // such a store is always migrated.
                        string description_version = (store.GetElement("description").GetElementValue("version") ?? "0.0");
                        if (description_version != store_version)
                        {
                            // convert to new store structure
                            store = MigrateStore(store);
                        }
                    }
                    // The time is recorded only after a successful load and migration, so if
                    // XElement.Load throws, the old timestamp and cache stay in place.
                    store_timestamp = dt_timestamp;
                }
                else
                {
                    store = CreateEmptyStore(store_name);
                    store_timestamp = DateTime.Now;
                }

            return store_cached = store;
        }
        /// <summary>
        /// Reads the given stream once. A null stream yields an empty store whose root is named
        /// store_name. The stream is read here but not closed.
        /// </summary>
        private XElement OpenStore(Stream store_stream, string store_name)
        {
            XElement store = null;

            if (store_stream != null)
            {
                store = XElement.Load(store_stream);
                store_timestamp = DateTime.Now;
                string description_version = (store.GetElement("description").GetElementValue("version") ?? "0.0");
                if (description_version != store_version)
                {
                    // convert to new store structure
                    store = MigrateStore(store);
                }
            }
            else
            {
                store = CreateEmptyStore(store_name);
                store_timestamp = DateTime.Now;
            }

            return store_cached = store;
        }
        /// <summary>
        /// Default layout: a version entry, empty images and authors elements, and one items
        /// container per category in the order unknown, build/buy, cas.
        /// </summary>
        private XElement CreateEmptyStore(string store_name)
        {
            return new XElement(store_name ?? "store", 
                                new XElement("description",
                                    new XElement("version", store_version)),
                                new XElement("images"),
                                new XElement("authors"),
                                new XElement("items",
                                    new XAttribute("category", "unknown")),
                                new XElement("items",
                                        new XAttribute("category", "build/buy")),
                                new XElement("items",
                                    new XAttribute("category", "cas")));
        }


        /// <summary>
        /// Root element name used when an empty store has to be created; null falls back to store.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// File backing the store; null means the path from GetStorePath.
        /// </summary>
        public string SourceFile { get; private set; }

        /// <summary>
        /// Decides whether OpenStore rereads a file, and whether Save() and UpdateStore write to
        /// disk.
        /// </summary>
        public bool IsStream { get; private set; }

        /// <summary>
        /// Set by MigrateStore and MergeStore when the in-memory document changed. UpdateStore does
        /// not set it, and nothing in this class clears it.
        /// </summary>
        public bool IsDirty { get; private set; }

        /// <summary>
        /// Loads at construction, so a missing file gives an empty store and an old one is migrated
        /// right away. Nothing is written until Save or UpdateStore.
        /// </summary>
        public static CCXmlStore Load(string filename, string name)
        {
            CCXmlStore store = new CCXmlStore { Name = name, SourceFile = filename };
            store.OpenStore();
            return store;
        }
        public static CCXmlStore Load(Stream stream, string name)
        {
            // IsStream is set before loading so that later OpenStore calls keep this document and
            // never look for a file.
            CCXmlStore store = new CCXmlStore { Name = name, IsStream = true };
            store.OpenStore(stream, (name ?? "store"));
            return store;
        }

        /// <summary>
        /// Stream-backed stores are skipped here and have to be written with Save(Stream) or
        /// Save(string).
        /// </summary>
        public void Save()
        {
            if (!IsStream && store_cached != null)
            {
                string store_filename = SourceFile ?? GetStorePath();
                store_cached.Save(store_filename);
            }
        }
        public void Save(string filename)
        {
            store_cached.Save(filename);
        }
        public void Save(Stream stream)
        {
            store_cached.Save(stream);
        }

        /// <summary>
        /// Returns a Hashtable from each key reference to its CCItemInfo. Null references,
        /// references whose category container is missing, and references with no matching item get
        /// no entry. Returns null when keyrefs is null or the store has no items container.
        /// </summary>
        public Hashtable ReadStoreItems(params ResourceKeyRef[] keyrefs)
        {
            if (keyrefs == null) return null;
            
            XElement item;
            XElement store_items_cas = null;
            XElement store_items_buildbuy = null;
            XElement store_items_unknown = null;
            XElement store_category;
            string store_item_name, store_item_key, store_item_key2, store_item_location;
            XElement[] store_items = OpenStore().Elements("items")?.ToArray();
            if (store_items == null || store_items.FirstOrDefault() == null) return null;

            store_item_name = "item";

            Hashtable store_info = new Hashtable(keyrefs.Length);
            int keyRefIndex = 0;
            foreach (var keyref in keyrefs)
            {
                if (keyref == null) continue;
                // Each category's container is searched on first need only and then reused for
                // later references of that category.
                string keyCategory = GetItemCatagory(keyref.Key.Type);
                if (keyCategory == "unknown")
                {
                    if (store_items_unknown == null)
                        store_items_unknown = store_items.FirstOrDefault(k => k.GetAttributeValue("category") == "unknown");
                    store_category = store_items_unknown;
                }
                else if (keyCategory == "cas")
                {
                    if (store_items_cas == null)
                        store_items_cas = store_items.FirstOrDefault(k => k.GetAttributeValue("category") == "cas");
                    store_category = store_items_cas;
                }
                else
                {
                    if (store_items_buildbuy == null)
                        store_items_buildbuy = store_items.FirstOrDefault(k => k.GetAttributeValue("category") == "build/buy");
                    store_category = store_items_buildbuy;
                }
                if (store_category == null)
                    continue;

                // Example: Type 0x12345678, Group 0, Instance 0x1234 gives
                // "0x00000000!0x0000000000001234.0x12345678".
                store_item_key = string.Format("0x{1:x8}!0x{2:x16}.0x{0:x8}", keyref.Key.Type, keyref.Key.Group, keyref.Key.Instance);
                // For group 0, the same key with the group's high bit set ("0x80000000!…") is also
                // accepted, so an item stored under either form is found.
                if (keyref.Key.Group == 0)
                    store_item_key2 = string.Format("0x{1:x8}!0x{2:x16}.0x{0:x8}", keyref.Key.Type, (keyref.Key.Group | 0x80000000), keyref.Key.Instance);
                else
                    store_item_key2 = null;

                // The package reported back is the file name of the reference's own location, not
                // the package attribute stored with the item.
                store_item_location = Path.GetFileName(keyref.Location);

                // The comparison ignores case, so keys stored in upper-case hex still match the
                // lower-case keys built above.
                item = store_category.Elements(store_item_name).FirstOrDefault(k =>
                        k.HasAttributes && k.Attribute("key") != null &&
                        (store_item_key.Equals(k.Attribute("key").Value, StringComparison.InvariantCultureIgnoreCase) ||
                        (store_item_key2 != null && store_item_key2.Equals(k.Attribute("key").Value, StringComparison.InvariantCultureIgnoreCase))));

                if (item != null)
                {
                    string store_item_objectname, store_item_display, store_item_category, store_item_type, store_item_collection, store_item_creator, store_item_homepage, store_item_thumbs;
                    List<Uri> store_item_homepages = new List<Uri>();

                    store_item_key = GetAttributeValue(item, "key");
                    store_item_display = GetAttributeValue(item, "name");

                    store_item_objectname = GetAttributeValue(item, "object_name");
                    store_item_category = GetAttributeValue(item, "category");
                    store_item_type = GetAttributeValue(item, "type");
                    store_item_collection = GetAttributeValue(item, "collection");
                    store_item_creator = GetAttributeValue(item, "creator");
                    store_item_homepage = GetAttributeValue(item, "homepage");
                    store_item_thumbs = GetAttributeValue(item, "thumbs");

                    // With no category of its own, the item reports its container's category, e.g.
                    // "cas". This mirrors UpdateStore, which omits the attribute when it equals
                    // the container category.
                    if (string.IsNullOrEmpty(store_item_category))
                        store_item_category = GetAttributeValue(item.Parent, "category");

                    // Links come first from nested homepages/homepage elements, then from the
                    // single homepage attribute, giving the same list whichever of UpdateStore's
                    // two layouts was written.
                    var homepages_items = item.Elements("homepages");
                    if (homepages_items != null)
                    {
                        foreach (var homepages_item in homepages_items)
                        {
                            foreach (var homepage_item in homepages_item.Elements("homepage"))
                            {
                                string link;
                                if (homepage_item.Attributes("url") != null)
                                    link = GetAttributeValue(homepage_item, "url");
                                else
                                    link = GetAttributeValue(homepage_item, "link");
                                if (!string.IsNullOrWhiteSpace(link))
                                    store_item_homepages.Add(new Uri(link));
                            }
                        }
                    }
                    try
                    {
                        // The homepage attribute is appended only when it is not already in the
                        // list, and a value that Uri cannot parse is ignored.
                        if (!string.IsNullOrWhiteSpace(store_item_homepage) && store_item_homepages.IndexOf(new Uri(store_item_homepage)) == -1)
                            store_item_homepages.Add(new Uri(store_item_homepage));
                    }
                    catch { }

                    if (!string.IsNullOrWhiteSpace(store_item_thumbs))
                    {
                        int citeminfomthumbs;
                        if (int.TryParse(store_item_thumbs, out citeminfomthumbs))
                        {
                        }
                    }

                    // The creator name is resolved through GetCreator, which reads the store
                    // again.
                    store_info[keyref] = new CCItemInfo
                    {
                        Key = keyref,
                        Package = store_item_location,
                        ObjectName = store_item_objectname,
                        Name = store_item_display,
                        ObjectCategory = store_item_category,
                        ObjectType = store_item_type,
                        CollectionName = store_item_collection,
                        Creator = GetCreator(store_item_creator),
                        Homepages = store_item_homepages
                    };
                }


                keyRefIndex += 1;
            }

            return store_info;
        }

        /// <summary>
        /// Matches a creator element under creators by exact, case-sensitive name. Each of url and
        /// alt-url becomes a CCUrl when it parses, and Urls stays unset when neither does. An
        /// unmatched name still gets an info holding just the name; a blank name gives null.
        /// </summary>
        public CCCreatorInfo GetCreator(string name)
        {
            if (!string.IsNullOrWhiteSpace(name))
            {
                var creators = OpenStore()?.Element("creators");
                if (creators != null)
                {
                    var creator = creators.Elements("creator")?.FirstOrDefault(k => k.GetAttributeValue("name") == name);
                    if (creator != null)
                    {
                        CCUrl url = CCUrl.ParseUrl(creator.GetAttributeValue("url"), CCUrlRoles.Home, defaultState: CCUrlState.Valid);
                        CCUrl altUrl = CCUrl.ParseUrl(creator.GetAttributeValue("alt-url"), defaultroles: CCUrlRoles.Home | CCUrlRoles.Alt, defaultState: CCUrlState.Valid);
                        CCCreatorInfo info = new CCCreatorInfo(name);
                        if (url != null || altUrl != null)
                        {
                            info.Urls = new System.Collections.Generic.List<CCUrl>();
                            if (url != null)
                                info.Urls.Add(url);
                            if (altUrl != null)
                                info.Urls.Add(altUrl);
                        }
                        return info;
                    }
                }
                return new CCCreatorInfo(name);
            }
            return null;

        }
        private string GetAttributeValue(XElement node, string attribute, string @default = null)
        {
            XAttribute attr = node.Attribute(attribute);
            if (attr != null) return attr.Value;
            return @default;
        }

        /// <summary>
        /// XElement.SetAttributeValue with null removes the attribute, so blank or whitespace
        /// values delete it instead of writing an empty attribute.
        /// </summary>
        private void SetAttributeOrRemove(XElement element, XName name, string value)
        {
            element.SetAttributeValue(name, (string.IsNullOrWhiteSpace(value) ? null : value));
        }
        /// <summary>
        /// Non-string values such as a Uri are stored through ToString.
        /// </summary>
        private void SetAttributeOrRemove(XElement element, XName name, object value)
        {
            SetAttributeOrRemove(element, name, value?.ToString());
        }
        /// <summary>
        /// Creates the category container and item element when they are missing, rewrites the
        /// item's attributes and links from itemInfo, and saves file-backed stores right away.
        /// </summary>
        public void UpdateStore(CCItemInfo itemInfo)
        {
            string store_filename = SourceFile ?? GetStorePath();
            var store = OpenStore();
            string itemCategory;
            XElement itemsCategory;
            XElement itemElement;
            string itemElementName;

            uint type = itemInfo.Instance.Type;
            string factoryProduct = null;

            // Same rule as GetItemCatagory: 0, anything below 0x2000000 and 0xFFFFFFFF are
            // unknown, CASPART is cas and every other type is build/buy. For example, 0x01000000
            // is unknown.
            if (type == 0 || type < 0x2000000 || type == 0xFFFFFFFF) // unknown type
                itemCategory = "unknown";
            else if (type == (uint)Sims4.GameData.PackageHelper.CommonFileTypes.CASPART)
                itemCategory = "cas";
            else
                itemCategory = "build/buy";

            // item category
            itemsCategory = store.Elements("items").FirstOrDefault(k => k.GetAttributeValue("category") == itemCategory);
            if (itemsCategory == null)
            {
                itemsCategory = new XElement("items", new XAttribute("category", itemCategory));
                store.Add(itemsCategory);
            }

            // check store item exists
            itemElementName = "item";
            string instancekey = string.Format("0x{1:x8}!0x{2:x16}.0x{0:x8}", itemInfo.Instance.Type, itemInfo.Instance.Group, itemInfo.Instance.Instance);

            // Uses only the exact key, not the 0x80000000 group form that ReadStoreItems also
            // accepts.
            itemElement = itemsCategory.Elements(itemElementName).FirstOrDefault(k => instancekey.Equals(k.GetAttributeValue("key") ?? "", StringComparison.OrdinalIgnoreCase));

            if (itemElement == null)
            {
                itemElement = new XElement(itemElementName);
                itemsCategory.Add(itemElement);
            }

            SetAttributeOrRemove(itemElement, "package", Path.GetFileName(itemInfo.Package));
            SetAttributeOrRemove(itemElement, "object_name", itemInfo.ObjectName);
            // The key is rewritten even on an existing element, so a key that matched ignoring
            // case is stored in this lower-case format afterwards.
            SetAttributeOrRemove(itemElement, "key", instancekey);

            SetAttributeOrRemove(itemElement, "name", itemInfo.Name);
            // The category is stored only when it differs from the container's, so ReadStoreItems
            // can fall back to the container.
            SetAttributeOrRemove(itemElement, "category", string.Equals(itemInfo.ObjectCategory, itemCategory, StringComparison.InvariantCultureIgnoreCase) ? null : itemInfo.ObjectCategory);
            SetAttributeOrRemove(itemElement, "type", itemInfo.ObjectType);
            // factoryProduct is null here, so this only matches a null collection, and any
            // non-blank collection name is written.
            SetAttributeOrRemove(itemElement, "collection", string.Equals(itemInfo.CollectionName, factoryProduct, StringComparison.InvariantCultureIgnoreCase) ? null : itemInfo.CollectionName);
            SetAttributeOrRemove(itemElement, "creator", itemInfo.Creator?.Name);

            // Old link elements are dropped so that the links below replace the stored ones
            // instead of adding to them.
            var homepagesItems = itemElement.Elements("homepages");
            if (homepagesItems != null) foreach (var homepagesItem in homepagesItems) { homepagesItem.Remove(); }

            var homepageItems = itemElement.Elements("homepage");
            if (homepageItems!= null) foreach (var homepageItem in homepageItems) { homepageItem.Remove(); }


            // One link goes into the homepage attribute. Several go into a homepages element with
            // one url entry each, and the attribute is removed. No links removes the attribute.
            if (itemInfo.Homepages != null && itemInfo.Homepages.Count > 0)
            {
                if (itemInfo.Homepages.Count > 1)
                {
                    var homepagesItem = new XElement("homepages");
                    itemElement.Add(homepagesItem);
                    foreach (var homepage in itemInfo.Homepages)
                    {
                        homepagesItem.Add(new XElement("homepage", new XAttribute("url", homepage.ToString())));
                    }
                    itemElement.SetAttributeValue("homepage", null);
                }
                else
                { 
                    SetAttributeOrRemove(itemElement, "homepage", itemInfo.Homepages[0]);
                }
            }
            else
            {
                itemElement.SetAttributeValue("homepage", null);
            }

            // Saving changes the file's write time, so the next OpenStore reparses it.
            // Stream-backed changes stay in memory only.
            if (!IsStream) store.Save(store_filename);
        }


        /// <summary>
        /// Rebuilds an older store into the current layout. Only item elements inside items
        /// containers are carried over, images starts empty, and any other content of the old root
        /// is not copied. Each item goes to the container picked from the type in its key.
        /// </summary>
        public XElement MigrateStore(XElement store)
        {
            var description = new XElement("description",
                new XElement("version", store_version));

            // <images>
            var image_store = new XElement("images");

            // <items>. Unknown
            var product_store = new XElement("items",
                new XAttribute("category", "unknown"));

            // <items>. Build/Buy
            var statue_store = new XElement("items",
                new XAttribute("category", "build/buy"));

            // <items>. CAS
            var recoloring_store = new XElement("items",
                new XAttribute("category", "cas"));

            var new_store = new XElement(store.Name, description, image_store, product_store, statue_store, recoloring_store);

            foreach (XElement items in store.Elements("items"))
            {
                foreach (XElement product in items.Elements("item"))
                {
                    uint type;
                    // The type is the hex after the last ".0x":
                    // "0x00000000!0x0000000000001234.0x12345678" gives "12345678", which is
                    // 0x12345678. A missing or unparsable key gives 0, so the item lands in
                    // unknown.
                    if (!uint.TryParse((product.GetAttributeValue("key") ?? "").Trim().Split(new string[] { ".0x" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault(), NumberStyles.AllowHexSpecifier, null, out type))
                        type = 0;

                    if (type == 0 || type < 0x2000000 || type == 0xFFFFFFFF)
                        product_store.Add(product);
                    else if (type == (uint)Sims4.GameData.PackageHelper.CommonFileTypes.CASPART)
                        recoloring_store.Add(product);
                    else
                        statue_store.Add(product);
                }
            }

            // Flags the migrated document as changed; loading does not write it back.
            if (!IsDirty) IsDirty = true;

            return new_store;
        }

        /// <summary>
        /// Copies in the items this store lacks. Existing items are never overwritten, and incoming
        /// items without a key are skipped. The other store's Store must have been loaded.
        /// </summary>
        public void MergeStore(CCXmlStore store)
        {
            var store_cached = this.OpenStore();

            var items_cached = store_cached.Elements("items");

            // Only items containers are read; the other store's description, images and other
            // elements are ignored.
            foreach (XElement items in store.Store.Elements("items"))   // Only items
            {
                XElement items_cached_category = items_cached.FirstOrDefault(k => (k.GetAttributeValue("category") ?? "").Equals(items.GetAttributeValue("category") ?? "", StringComparison.InvariantCultureIgnoreCase));
                if (items_cached_category == null)
                {
                    // A container whose category matches none here, ignoring case, is added whole.
                    // Since it belongs to the other store, LINQ to XML adds a copy.
                    store_cached.Add(items);
                    if (!IsDirty) IsDirty = true;
                }
                else
                {
                    // The lookup holds only the keys present before this container is merged, and
                    // the search on it below ignores case.
                    var items_cached_category_map = items_cached_category.Elements("item").ToLookup(k => (k.GetAttributeValue("key") ?? ""));

                    foreach (var item in items.Elements("item"))
                    {
                        var item_key = item.GetAttributeValue("key");
                        if (string.IsNullOrWhiteSpace(item_key)) continue;
                        var group_key = items_cached_category_map.FirstOrDefault(k => k.Key.Equals(item_key, StringComparison.InvariantCultureIgnoreCase));

                        if (group_key == null)
                        {
                            items_cached_category.Add(item);
                            if (!IsDirty) IsDirty = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Maps a resource type to its container name, e.g. 0 or 0x01000000 gives unknown.
        /// </summary>
        private string GetItemCatagory(uint type)
        {
            if (type == 0 || type < 0x2000000 || type == 0xFFFFFFFF) // unknown type
                return "unknown";
            if (type == (uint)Sims4.GameData.PackageHelper.CommonFileTypes.CASPART)
                return "cas";
            return "build/buy";
        }

        /// <summary>
        /// Builds a new standalone document for the given items, without touching the cached store
        /// or any file. Returns null when there are no items.
        /// </summary>
        public XElement CreateStore(TrayItem trayItem, string storeName, params CCItemInfo[] itemInfos)
        {
            if (itemInfos == null || itemInfos.Length == 0) return null;
            var categories = itemInfos.GroupBy(k => GetItemCatagory(k.Instance.Type));
            XElement storeItemsCas = new XElement("items", new XAttribute("category", "cas"));
            XElement storeItemsBuildBuy = new XElement("items", new XAttribute("category", "build/buy"));
            XElement storeItemsUnknown = new XElement("items", new XAttribute("category", "unknown"));
            XElement store;

            foreach (var category in categories)
            {
                XElement storeItems = null;
                switch (category.Key)
                {
                    case "cas":
                        storeItems = storeItemsCas;
                        break;
                    case "build/buy":
                        storeItems = storeItemsBuildBuy;
                        break;
                    default:
                        storeItems = storeItemsUnknown;
                        break;
                }

                foreach (CCItemInfo info in category)
                {
                    try
                    {
                        // Attributes are created first to fix their order. Values set to null
                        // below remove them, but homepage stays empty when there are no links, and
                        // category stays empty when it matches the container.
                        XElement storeItem = new XElement("item",
                            new XAttribute("homepage", ""),
                            new XAttribute("package", ""),
                            new XAttribute("object_name", ""),
                            new XAttribute("key", ""),
                            new XAttribute("name", ""),
                            new XAttribute("category", ""),
                            new XAttribute("type", ""),
                            new XAttribute("creator", ""));

                        storeItem.SetAttributeValue("package", Path.GetFileName(info.Package));
                        storeItem.SetAttributeValue("object_name", info.ObjectName);
                        storeItem.SetAttributeValue("key", string.Format("0x{1:x8}!0x{2:x16}.0x{0:x8}", info.Instance.Type, info.Instance.Group, info.Instance.Instance));
                        storeItem.SetAttributeValue("name", info.Name);
                        if (!string.Equals(info.ObjectCategory, category.Key, StringComparison.InvariantCultureIgnoreCase))
                            storeItem.SetAttributeValue("category", info.ObjectCategory);

                        storeItem.SetAttributeValue("type", info.ObjectType);
                        storeItem.SetAttributeValue("creator", info.Creator?.Name);

                        if (info.Homepages != null && info.Homepages.Count > 0)
                        {
                            if (info.Homepages.Count > 1)
                            {
                                var homepagesItem = new XElement("homepages");
                                foreach (var homepage in info.Homepages)
                                {
                                    homepagesItem.Add(new XElement("homepage", new XAttribute("url", homepage.ToString())));
                                }
                                storeItem.SetAttributeValue("homepage", null);
                                storeItem.Add(homepagesItem);
                            }
                            else
                            {
                                // SetAttributeValue stores the single Uri through its string form.
                                storeItem.SetAttributeValue("homepage", info.Homepages[0]);
                            }
                        }
                        storeItems.Add(storeItem);
                    }
                    catch (Exception)
                    {
                        // continue
                    }
                }
            }

            if (string.IsNullOrWhiteSpace(storeName)) storeName = "store";
            store = new XElement(storeName);
            if (trayItem != null)
            {
                // item_id uses upper-case hex, e.g. Type 2 and Id 0x1234 give
                // "0x00000002!0x0000000000001234".
                store.Add(new XElement("description",
                    new XElement("version", store_version),
                    new XElement("item_id", string.Format("0x{0:X8}!0x{1:X16}", (int)trayItem.Metadata.Type, trayItem.Metadata.Id)),
                    new XElement("item_name", trayItem.Metadata.Name)));
            }
            else
            {
                store.Add(new XElement("description",
                    new XElement("version", store_version)));
            }
            
            // Empty containers are left out, and those present appear in the order cas, build/buy,
            // unknown.
            if (storeItemsCas.Element("item") != null) store.Add(storeItemsCas);
            if (storeItemsBuildBuy.Element("item") != null) store.Add(storeItemsBuildBuy);
            if (storeItemsUnknown.Element("item") != null) store.Add(storeItemsUnknown);
            return store;
        }
    }
}
