/*
 * Loads a custom-content catalogue either from an XML "essentials" document or from a protobuf
 * CCModsStore, and always holds it in memory as a CCModsStore. Open picks the reader from the
 * requested format, Save writes the store back out in either form, and the two private converters
 * translate between the XML item elements and CCModsItem records. Merge appends items from another
 * store, given either as XML or as a CCModsStore, into the in-memory item list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ProtoBuffer;
using SeldaZa.IO;
using Sims4.GameData.IO;

namespace Sims4TrayImporter
{
    internal class CCStore
    {
        /// <summary>
        /// Instances come only from Open, so Store and Format are always set by the time a caller
        /// sees the object.
        /// </summary>
        private CCStore() { }

        public CCModsStore Store { get; private set; }
        /// <summary>
        /// Records which reader was used, so that Save with Default writes the same format back.
        /// </summary>
        public CCStoreFormat Format { get; private set; }
        public bool IsMainStore { get; private set; }
        public bool IsUserStore { get; private set; }
        public bool IsEssentials { get; private set; }
        public bool IsFullDataBase { get; private set; }

        public static CCStore Open(string filename, CCStoreFormat format= CCStoreFormat.Default,bool isMainStore=false)
        {
            // The whole store is parsed inside the using block, so the file is closed before the
            // returned object is used.
            using (FileStream fs = SafeFileAccess.OpenRead(filename))
            {
                return Open(fs, format,isMainStore);
            }
        }

        public static CCStore Open(Stream stream, CCStoreFormat format = CCStoreFormat.Default, bool isMainStore = false)
        {
            CCStore store=new CCStore();
            // The XML path is taken only when format is Essentials and Essentials ranks above
            // FullDatabase in the enum; every other value, Default included, is read as protobuf.
            if (format > CCStoreFormat.FullDatabase && format == CCStoreFormat.Essentials)
            {
                store.IsFullDataBase = false;
                store.IsUserStore = true;
                store.IsMainStore = isMainStore;
                store.IsUserStore = !isMainStore;
                store.Format = CCStoreFormat.Essentials;
                store.Store = ConvertToFullDB(XElement.Load(stream));
            }
            else
            {
                store.IsFullDataBase = true;
                store.IsUserStore = false;
                store.IsMainStore = isMainStore;
                store.IsUserStore = !isMainStore;
                store.Format = CCStoreFormat.FullDatabase;
                store.Store = ProtoFactory.CreateMessage<CCModsStore>(stream, 0);
            }
            return store;
        }

        public void Save(string filename, CCStoreFormat format = CCStoreFormat.Default)
        {
            using (FileStream fs = File.Create(filename))
            {
                this.Save(fs, format);
            }
        }

        public void Save(Stream stream, CCStoreFormat format = CCStoreFormat.Default)
        {
            // Default falls back to the format the store was opened with; any value other than
            // FullDatabase or Essentials writes nothing to the stream.
            if (format == CCStoreFormat.Default)
                format = this.Format;
            if (format == CCStoreFormat.FullDatabase)
            {
                this.Store.Serialize(stream);
                return;
            }
            if (format == CCStoreFormat.Essentials)
            {
                ConvertToEssentials(this.Store).Save(stream);
                return; 
            }
        }

        private static CCModsStore ConvertToFullDB(XElement essentials)
        {
            CCModsStore fullDB = new CCModsStore
            {
                Version = 0
            };
            fullDB.Items = new CCModsItemList();
            List<CCModsItem> resourceList = new List<CCModsItem>();
            fullDB.Items.Items = resourceList;
            // Only item children of a top-level items element are read; if items is missing,
            // Element returns null and the call to Elements throws.
            foreach (XElement item in essentials.Element("items").Elements("item"))
            {
                // A key has the form group!instance.type; the default "0!0.0" also yields three
                // parts, so an item with no key still gets a record with Id and Type parsed as
                // zero.
                string[] keyParts = item.GetAttributeValue("key", "0!0.0").Split('!', '.');
                if (keyParts.Length == 3)
                {
                    CCModsItem resource = new CCModsItem();

                    try
                    {
                        // The "0x" prefix is removed because HexNumber parsing does not accept it.
                        // For example, "0x00000000!0x00000000000000AB.0x00000010" gives Id 171 and
                        // Type 16, and the group part is dropped.
                        resource.Id = ulong.Parse(keyParts[1].Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
                        resource.Type = uint.Parse(keyParts[2].Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
                    }
                    catch { }


                    resource.FileName = item.GetAttributeValue("package");
                    resource.Name = item.GetAttributeValue("name");
                    resource.Author = item.GetAttributeValue("creator");
                    resource.ObjectCategory = item.GetAttributeValue("category");
                    resource.ObjectType = item.GetAttributeValue("type");

                    // A single homepage attribute and any number of nested homepage links are
                    // gathered into one list, and blank entries are skipped.
                    resource.HomePages = new List<string>();
                    string homepage = item.GetAttributeValue("homepage");
                    if (!string.IsNullOrWhiteSpace(homepage))
                    {
                        resource.HomePages.Add(homepage);
                    }
                    XElement homepages = item.Element("homepages");
                    if (homepages != null)
                    {
                        foreach (XElement page in homepages.Elements("homepage"))
                        {
                            string link = page.GetAttributeValue("link");
                            if (!string.IsNullOrWhiteSpace(link))
                            {
                                resource.HomePages.Add(link);
                            }
                        }
                    }
                    resourceList.Add(resource);
                }
                // Count is refreshed after each item element, so once the loop ends it matches the
                // number of records added.
                fullDB.Items.Count = resourceList.Count;
            }
            return fullDB;
        }

        private static XElement ConvertToEssentials(CCModsStore fullDB)
        {
            XElement store, itemList;
                store = new XElement("store", itemList = new XElement("items"));

            var _resources = fullDB.Items?.Items;
            if (_resources?.Count > 0)
            {
                foreach (CCModsItem resource in _resources)
                {
                    string[] urls;
                    if (resource.HomePages?.Count > 0)
                    {
                        urls = resource.HomePages.ToArray();
                    }
                    else
                    {
                        urls = new string[0];
                    }
                    
                    // Null arguments are ignored by the XElement constructor, so absent fields
                    // produce no attribute at all.
                    itemList.Add(new XElement("item",
                        new XAttribute("key", string.Format("0x{1:X8}!0x{2:X16}.0x{0:X8}", resource.Type, 0, resource.Id)),
                        (resource.FileName != null) ? new XAttribute("package", resource.FileName) : null,
                        (resource.Name != null) ? new XAttribute("name", resource.Name) : null,
                        (resource.ObjectCategory != null) ? new XAttribute("category", resource.ObjectCategory) : null,
                        (resource.ObjectType != null) ? new XAttribute("type", resource.ObjectType) : null,
                        (resource.Author != null) ? new XAttribute("creator", resource.Author) : null,
                        (urls.Length == 1) ? new XAttribute("homepage", urls[0]) : null,
                        (urls.Length > 1) ? new XElement("homepages", from url in urls select (new XElement("homepage", new XAttribute("link", url)))) : null
                        ));
                    
                }
            }
            return store;
        }

        public void Merge(XElement essentialStore)
        {
            this.Merge(ConvertToFullDB(essentialStore));
        }

        public void Merge(CCModsStore fullStore)
        {
            var _resources = fullStore?.Items?.Items;
            if (_resources != null && _resources.Count > 0)
            {
                // This assumes the current store already has a non-null item list.
                List<CCModsItem> _curResource = this.Store.Items.Items;

                // Except yields distinct incoming items that are not equal to any existing item
                // under the items' default equality, so duplicates in the incoming list are added
                // only once.
                var _cmp = _resources.Except(_curResource);
                _curResource.AddRange(_cmp);
            }
        }
    }
}
