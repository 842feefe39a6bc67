/*
 * Looks up resources by type, group and 64-bit instance in the packages of the game, save and mods
 * folders that the global flags select, comparing each part exactly or under a mask. Search
 * gathers those folders and hands them to SearchTGI. SearchTGI parses the text properties once,
 * then opens every top-level package file in each folder. It tests index entries by hand when any
 * mask applies and uses the package's FindAll lookup otherwise. Each package that opens yields one
 * result entry, and entries of one resource type also get a text dump through ReadTrayItem, kept
 * index-aligned in RawData.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Sims4.GameData;
using Sims4.UserData;

namespace FindPackage
{
    /// <summary>
    /// Searches game, save and mod packages for resources by type, group and 64-bit instance, each
    /// optionally masked.
    /// </summary>
    internal class SearchDataTGI : ISearchData
    {
        public SearchDataTGI()
        {
            // Flags has no setter, so this is the only place the set is created; callers turn
            // search flags on in this instance rather than replacing it.
            this.Flags = new SearchFlags();
        }

        #region ISearchData

        /// <summary>
        /// Type, Group and Instance are held as text and parsed only when SearchTGI runs. A value
        /// that fails to parse turns its part off instead of failing the search.
        /// </summary>
        public String Type { get; set; }

        public String Group { get; set; }

        public String Instance { get; set; }

        /// <summary>
        /// The three masks are read only when the global UseMask flag is set.
        /// </summary>
        public String TypeMask { get; set; }

        public String GroupMask { get; set; }

        public String InstanceMask { get; set; }

        public String Text { get; set; }

        public SearchFlags Flags { get; }

        public ISearchResult Search()
        {
            // The folder kinds come from the application-wide flags, not from this object's Flags,
            // which only decide which of type, group and instance take part.
            PathReference[] paths = Utility.GetAllDirectories(AppMain.Flags.HasFlag("global.GameFolders"), AppMain.Flags.HasFlag("global.SaveFolders"), AppMain.Flags.HasFlag("global.ModsFolders"));
            // The list is created up front so the result is never null, even when no folder exists
            // or no part is active.
            SearchResultTGI result = new SearchResultTGI() { _items = new List<SearchResultTGIEntry>() };

            this.SearchTGI(result, paths);

            return result;
        }

        #endregion

        /// <summary>
        /// Fills the given result in place and returns how many index entries matched across all
        /// folders. Because the paths are passed in, callers can search any folder set, not just
        /// the one Search builds.
        /// </summary>
        public Int32 SearchTGI(SearchResultTGI result, IEnumerable<PathReference> paths)
        {
            Int32 count = 0;
            Boolean useMask = AppMain.Flags.HasFlag("global.UseMask");
            // These stay zero unless parsed, and each is read only while its allow or mask flag is
            // still true.
            UInt32 type = 0, group = 0, typeMask = 0, groupMask = 0;
            UInt64 instance = 0, instanceMask = 0;
            // Each part is matched only if its flag is set and its text parses. A part whose mask
            // is missing, fails to parse or is all ones is matched exactly.
            Boolean allowType = this.Flags.HasFlag("tgi.AllowType"), allowGroup = this.Flags.HasFlag("tgi.AllowGroup"), allowInstance = this.Flags.HasFlag("tgi.AllowInstance"), hasMaskType = useMask, hasMaskGroup = useMask, hasMaskInstance = useMask;

            if (allowType)
            {
                // The allow flag is overwritten with the parse result, so an unparsable type drops
                // out of the query rather than matching zero.
                allowType = Utility.ToUInt32(this.Type, out type);

                if ((hasMaskType == true) && Utility.ToUInt32(this.TypeMask, out typeMask))
                {
                    // An all-ones mask compares every bit, so it is treated as no mask. If every
                    // part ends up unmasked, the faster FindAll path is used.
                    if (typeMask == UInt32.MaxValue) hasMaskType = false;
                }
                else
                {
                    hasMaskType = false;
                }
            }

            if (allowGroup)
            {
                allowGroup = Utility.ToUInt32(this.Group, out group);

                if ((hasMaskGroup == true) && Utility.ToUInt32(this.GroupMask, out groupMask))
                {
                    if (groupMask == UInt32.MaxValue) hasMaskGroup = false;
                }
                else
                {
                    hasMaskGroup = false;
                }
            }

            if (allowInstance)
            {
                allowInstance = Utility.ToUInt64(this.Instance, out instance);

                if ((hasMaskInstance == true) && Utility.ToUInt64(this.InstanceMask, out instanceMask))
                {
                    if (instanceMask == UInt64.MaxValue) hasMaskInstance = false;
                }
                else
                {
                    hasMaskInstance = false;
                }
            }

            foreach (PathReference origin in paths)
            {
                // Counts matches within this one folder and is added to the total after the folder
                // is done.
                Int32 inside = 0;

                // When no part is active, nothing is scanned, because an empty query would match
                // every resource. A missing folder is skipped.
                if ((allowType || allowGroup || allowInstance) && Directory.Exists(origin.FullPath))
                {
                    // Only the top level of each folder is read, and the file pattern is fixed
                    // here instead of coming from a property.
                    foreach (String path in Directory.EnumerateFiles(origin.FullPath, "*.package", SearchOption.TopDirectoryOnly))
                    {
                        // The path reference is built from the origin folder, so the stored path
                        // keeps the folder's kind and base.
                        SearchResultTGIEntry entry = new SearchResultTGIEntry() { PathReference = new PathReference(path, origin), Entries = new List<Package.IndexEntry>(), RawData = new List<String>() };

                        try
                        {
                            // Any exception while opening or scanning a package drops that
                            // package's whole entry, including matches already collected for it,
                            // and the search moves on to the next file.
                            using (Package pp = Package.Open(path))
                            {
                                // If any part is masked, every index entry is tested by hand.
                                // Otherwise the exact lookup is left to FindAll.
                                if (hasMaskType || hasMaskGroup || hasMaskInstance)
                                {
                                    foreach (Package.IndexEntry entryTGI in pp.Entries)
                                    {
                                        // Deleted records are skipped. Unlike the binary search,
                                        // zero-size entries are still tested and can be reported.
                                        if (entryTGI.mnCompressionType != Package.CompressionType.DeletedRecord)
                                        {
                                            // Stays false only when no part is active, which the
                                            // check above rules out. In practice every entry that
                                            // survives the tests is recorded.
                                            Boolean hasFlag = false;

                                            if (allowType)
                                            {
                                                // Only the bits set in the mask must agree. For
                                                // example, type 0x12345678 with mask 0xFFFF0000
                                                // matches any type whose high half is 0x1234,
                                                // whatever its low half is.
                                                if (!(hasMaskType ? (entryTGI.mType & typeMask) == (type & typeMask) : entryTGI.mType == type)) continue;

                                                hasFlag = true;
                                            }

                                            if (allowGroup)
                                            {
                                                if (!(hasMaskGroup ? (entryTGI.mGroup & groupMask) == (group & groupMask) : entryTGI.mGroup == group)) continue;

                                                hasFlag = true;
                                            }

                                            if (allowInstance)
                                            {
                                                // The instance is built from the low 32 bits of the
                                                // instance and the extended instance shifted into
                                                // the high 32 bits.
                                                if (!(hasMaskInstance ? ((entryTGI.mInstance | ((UInt64)(entryTGI.mInstanceEx) << 32)) & instanceMask) == (instance & instanceMask) : (entryTGI.mInstance | ((UInt64)(entryTGI.mInstanceEx) << 32)) == instance)) continue;

                                                hasFlag = true;
                                            }

                                            if (hasFlag)
                                            {
                                                inside++;
                                                entry.Entries.Add(entryTGI);

                                                // Entries of this type get a text dump. RawData
                                                // stays index-aligned with Entries by adding null
                                                // for all other types.
                                                if (entryTGI.mType == 0x2A8A5E22)
                                                {
                                                    entry.RawData.Add(this.ReadTrayItem(pp, entryTGI));
                                                }
                                                else
                                                {
                                                    entry.RawData.Add(null);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A part that is turned off is passed as null, so only the
                                    // active parts are handed to the lookup.
                                    foreach (Package.IndexEntry entryTGI in pp.FindAll(allowType ? type : default(UInt32?), allowGroup ? group : default(UInt32?), allowInstance ? instance : default(UInt64?)))
                                    {
                                        inside++;
                                        entry.Entries.Add(entryTGI);

                                        // This is the same tray-item handling as in the masked
                                        // loop, so both paths fill RawData alike.
                                        if (entryTGI.mType == 0x2A8A5E22)
                                        {
                                            entry.RawData.Add(this.ReadTrayItem(pp, entryTGI));
                                        }
                                        else
                                        {
                                            entry.RawData.Add(null);
                                        }
                                    }
                                }
                            }

                            // The entry is added even with no matches, so every package that
                            // opened shows up in the result.
                            result._items.Add(entry);
                        }
                        catch { }
                    }
                }

                // The total only grows for folders that exist and have at least one active part.
                // Other folders add zero.
                count += inside;
            }

            return count;
        }

        /// <summary>
        /// Returns the tray item's text form, or null when it cannot be opened or parsed.
        /// </summary>
        private String ReadTrayItem(Package pp, Package.IndexEntry entry)
        {
            try
            {
                // The second argument to TrayItem.Open is null. Any failure while opening or
                // parsing falls through to the null return below.
                using (Stream sr = pp.OpenResource(entry))
                {
                    TrayItem ti = TrayItem.Open(sr, null);

                    return ti.ToString();
                }
            }
            catch { }

            // A null here keeps RawData aligned with Entries, and it looks the same as the null
            // stored for entries of other types.
            return null;
        }
    }
}
