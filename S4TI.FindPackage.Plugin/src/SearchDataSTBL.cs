/*
 * Searches string table resources across the folders picked by the global flags and returns, per
 * package, the strings that match. Search gathers the roots and hands them to SearchInStrings.
 * That method opens each package, reads every resource of the string-table type with
 * StringTable.Open, and keeps entries by one of three tests: an exact key lookup, a masked key
 * comparison or a case-insensitive text match. Which test runs depends on the stbl.AllowInstance
 * and global.UseMask flags and on whether Instance and InstanceMask parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Sims4.GameData;
using Sims4.GameData.Resources;
using Sims4.GameInfo;

namespace FindPackage
{
    internal class SearchDataSTBL : ISearchData
    {
        public SearchDataSTBL()
        {
            this.Flags = new SearchFlags();
        }

        #region ISearchData

        public String Instance { get; set; }

        public String InstanceMask { get; set; }

        public String Text { get; set; }

        public SearchFlags Flags { get; }

        public ISearchResult Search()
        {
            // The global.GameFolders and global.ModsFolders flags are passed along to choose which
            // roots are listed.
            PathReference[] paths = Utility.GetAllDirectories(AppMain.Flags.HasFlag("global.GameFolders"), false, AppMain.Flags.HasFlag("global.ModsFolders"));
            SearchResultSTBL result = new SearchResultSTBL() { _items = new List<SearchResultSTBLEntry>() };

            this.SearchInStrings(result, paths);

            return result;
        }

        #endregion

        /// <summary>
        /// Returns the number of matching strings. Entries go into result as a side effect, one for
        /// each package processed without an escaping exception, even when it has no match.
        /// </summary>
        private Int32 SearchInStrings(SearchResultSTBL result, IEnumerable<PathReference> paths)
        {
            Boolean useMask = AppMain.Flags.HasFlag("global.UseMask");
            UInt32 instance = 0, instanceMask = 0;
            String text = this.Text;
            Boolean allowInstance = this.Flags.HasFlag("stbl.AllowInstance"), hasMask = useMask;

            // Key search runs only when the flag is set and Instance parses. Otherwise
            // allowInstance ends false and the text search is used instead.
            if (allowInstance)
            {
                allowInstance = Utility.ToUInt32(this.Instance, out instance);

                // If UseMask is off or InstanceMask fails to parse, the search falls back to an
                // exact key match.
                if ((hasMask == true) && Utility.ToUInt32(this.InstanceMask, out instanceMask))
                {
                    // A mask of all ones compares every bit, which is the same as an exact match,
                    // so the direct dictionary lookup is used instead of a scan over every entry.
                    if (instanceMask == UInt32.MaxValue) hasMask = false;
                }
                else
                {
                    hasMask = false;
                }
            }

            Int32 count = 0;

            _ = GameInstallation.InstallDir;

            foreach (PathReference origin in paths)
            {
                Int32 inside = 0;

                try
                {
                    IEnumerable<String> files;
                    
                    // Game roots are searched recursively, but only for files matching the Strings
                    // pattern. Other roots are searched only at their top level, for any package.
                    if (origin.Origin == PathOrigin.Game)
                    {
                        files = Directory.EnumerateFiles(origin.FullPath, "Strings_???_??.package", SearchOption.AllDirectories);
                    }
                    else
                    {
                        files = Directory.EnumerateFiles(origin.FullPath, "*.package", SearchOption.TopDirectoryOnly);
                    }

                    foreach (String path in files)
                    {
                        SearchResultSTBLEntry entry = new SearchResultSTBLEntry() { PathReference = new PathReference(path, origin), Entries = new List<STBLEntry>() };

                        try
                        {
                            using (Package pp = Package.Open(path))
                            {
                                // Every index entry of this type is read as a string table, and
                                // empty entries are skipped before opening.
                                foreach (Package.IndexEntry yy in pp.FindAll(0x220557DA))
                                {
                                    if (yy.IsEmpty) continue;

                                    try
                                    {
                                        using (Stream ss = pp.OpenResource(yy))
                                        {
                                            StringTable st = StringTable.Open(ss);
                                
                                            if (allowInstance)
                                            {    
                                                if (hasMask == false)
                                                {
                                                    if (st.Entries.TryGetValue(instance, out String str))
                                                    {
                                                        // TableId keeps the low 56 bits of the full
                                                        // instance, and Locale takes bits 24 to 31 of
                                                        // mInstanceEx; for example, an mInstanceEx of
                                                        // 0x12000000 gives a Locale of 0x12.
                                                        entry.Entries.Add(new STBLEntry() { Key = instance, Value = str, TableId = yy.FullInstance & 0xFFFFFFFFFFFFFF, Locale = (Byte)(yy.mInstanceEx >> 24) });
                                                        inside++;
                                                    }
                                                }
                                                else
                                                {
                                                    // Keeps keys that agree with instance on every bit
                                                    // set in the mask. For example, instance 0x12345678
                                                    // with mask 0xFFFF0000 keeps every key from
                                                    // 0x12340000 to 0x1234FFFF.
                                                    foreach (KeyValuePair<UInt32, String> kvp in st.Entries.Where((k) =>
                                                    {
                                                        return (k.Key & instanceMask) == (instance & instanceMask);
                                                    }))
                                                    {
                                                        entry.Entries.Add(new STBLEntry() { Key = kvp.Key, Value = kvp.Value, TableId = yy.FullInstance & 0xFFFFFFFFFFFFFF, Locale = (Byte)(yy.mInstanceEx >> 24) });
                                                        inside++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                foreach (KeyValuePair<UInt32, String> kvp in st.Entries)
                                                {
                                                    // Case-insensitive substring match in the invariant
                                                    // culture. An empty text matches every string
                                                    // because IndexOf finds an empty string at 0, and a
                                                    // null text makes IndexOf throw, which the catch
                                                    // below turns into no results for that resource.
                                                    if (kvp.Value.IndexOf(text, 0, kvp.Value.Length, StringComparison.InvariantCultureIgnoreCase) != -1)
                                                    {
                                                        entry.Entries.Add(new STBLEntry() { Key = kvp.Key, Value = kvp.Value, TableId = yy.FullInstance & 0xFFFFFFFFFFFFFF, Locale = (Byte)(yy.mInstanceEx >> 24) });
                                                        inside++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }

                            result._items.Add(entry);
                        }
                        catch { }
                    }

                    count += inside;
                }
                catch (Exception k) when (k is DriveNotFoundException || k is DirectoryNotFoundException || k is FileNotFoundException)
                {
                    // A missing drive, folder or file skips that root, and any other exception
                    // escapes to the caller.
                    continue;
                }
            }

            return count;
        }
    }
}
