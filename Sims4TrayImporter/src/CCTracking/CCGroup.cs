/*
 * Describes one category of tracked content for the list view. The constructor derives a fixed
 * Name and a localized DisplayName from the CCGroupCategory. The group holds its top-level CCItem
 * entries in a CCList.CCItemCollection, along with a total size and the ListViewGroup that shows
 * it. GetHashCode follows Name, which is how CCGroupCollection files and finds groups.
 * EnumerateAllItems flattens the items and their children for callers that need every entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using SeldaZa.IO;

namespace Sims4TrayImporter.CCTracking
{
    [DebuggerDisplay("Name = {Name}, Items.Count = {Items?.Count ?? 0}")]
    internal class CCGroup
    {
        public CCGroup(CCGroupCategory category)
        {
            // GetName throws NotSupportedException for any category outside its seven cases, so
            // constructing a group with such a value fails here.
            this.Name = GetName(category, category.ToString());
            // DisplayName comes from the localized strings and falls back to Name only for a
            // category without a case.
            this.DisplayName = GetDisplayName(category, this.Name);
            this.Category = category;
            this.Items = new CCList.CCItemCollection();
        }

        public CCList OwnerList { get; }

        public CCGroupCategory Category { get; }

        public string Name { get; set; }
        public string DisplayName { get; set; }

        public long TotalSize { get; set; }

        public CCList.CCItemCollection Items { get; set; }

        public ListViewGroup View { get; set; }

        /// <summary>
        /// Appends two spaces, then the count and the size in parentheses, separated by " / "; the
        /// size is formatted by FileSizeConverter with an automatically chosen unit.
        /// </summary>
        public string GetDisplayName(int count, long size) => DisplayName + $"  ({count} / {FileSizeConverter.ToString(size, FileSizeConverter.ByteUnit.Auto)})";

        static string GetName(CCGroupCategory category, string defaultName)
        {
            switch (category)
            {
                case CCGroupCategory.Internals: return "Internals";
                case CCGroupCategory.ModsMatched: return "Mods - Matched";
                case CCGroupCategory.ModsOverrides: return "Mods - Overrides";
                case CCGroupCategory.ModsNotFound: return "Mods - Missing";
                case CCGroupCategory.Externals: return "Custom Paths";
                case CCGroupCategory.DLCsNotFound: return "Packs - Missing";
                case CCGroupCategory.Originals: return "Originals";
                default: throw new NotSupportedException();
            }
        }

        static string GetDisplayName(CCGroupCategory category, string defaultName)
        {
            switch (category)
            {
                case CCGroupCategory.ModsMatched: return StringsLocale.CC_Matched;
                case CCGroupCategory.ModsOverrides: return StringsLocale.CC_Overrides;
                case CCGroupCategory.ModsNotFound: return StringsLocale.CC_Missing;
                case CCGroupCategory.Externals: return StringsLocale.CC_Customs;
                case CCGroupCategory.DLCsNotFound: return StringsLocale.CC_Packs;
                case CCGroupCategory.Originals: return StringsLocale.CC_Originals;
                case CCGroupCategory.Internals: return StringsLocale.CC_Internals;
                default: return defaultName;
            }
        }

        /// <summary>
        /// Hashes Name only. Renaming a group that already sits in a CCGroupCollection leaves it
        /// indexed under the old hash.
        /// </summary>
        public override int GetHashCode() => (this.Name ?? "").GetHashCode();

        /// <summary>
        /// Walks depth-first to three levels and yields each parent before its children. Child
        /// lists that are null or empty are skipped below the top, but Items itself must not be
        /// null.
        /// </summary>
        public IEnumerable<CCItem> EnumerateAllItems()
        {
            foreach (var item in this.Items)
            {
                yield return item;

                if (item.Items?.Count > 0)
                {
                    foreach (var subitem in item.Items)
                    {
                        yield return subitem;

                        if (subitem.Items?.Count > 0)
                        {
                            foreach (var grandchild in subitem.Items)
                            {
                                yield return grandchild;
                            }
                        }
                    }
                }
            }
        }
    }
}
