/*
 * Holds the metadata of each game pack and serves it from a process-wide list that PackReader
 * builds on the first request. GetPackInfo and GetPackInfos both load that list lazily. Before
 * returning, they re-localize the titles, descriptions and region texts for the requested locale.
 * PackInfoComparer orders packs by a remapped ReleaseOrder and is what CompareTo and List.Sort
 * use, while SortPacks offers a separate ordering by release order and type group. PackInfoIcon
 * and RegionInfo carry the per-pack icons and regions whose keys PackReader parses.
 */
using Sims4.Common;
using Sims4.Common.Enums;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.PackageHelper;
using Sims4.GameInfo;
using Sims4.Localization;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using ResourceKey = Sims4.GameData.Component.Keys.ResourceKey;

#pragma warning disable CA1036 // Override methods on comparable types

namespace Sims4TrayImporter.PackData
{
    [DebuggerDisplay($"PackId = {{{nameof(PackId)}}} ({{{nameof(PackName)}}}), PackType = {{{nameof(PackType)}}}, WebStoreId = {{{nameof(WebStoreId)}}}")]
    public class PackInfo : IComparable<PackInfo>
    {
        /// <summary>
        /// Shared cache of all packs. It is null until the first lookup, and once
        /// GetPackInfosInternal has run it is never null again, even after a failed load, so
        /// loading is attempted only once.
        /// </summary>
        private static List<PackInfo> _packInfos;

        private GamePackID packId;
        internal string packName;
        /// <summary>
        /// (LocaleCode)(-1) marks that no locale has been applied. UpdateLocale re-localizes any
        /// pack whose stored value differs from the target locale.
        /// </summary>
        private LocaleCode _locale = (LocaleCode)(-1);

        private LocaleCode Locale
        {
            get => _locale;
            set => _locale = value;
        }

        public bool IsExtra { get; set; }

        public GamePackID PackId
        {
            get => packId;
            set
            {
                // Zero is let through even when it equals the current value, because zero is the
                // field's default; otherwise a fresh instance given id zero would never get a
                // name. packName is filled from the id's enum name only while it is still null, so
                // a name set earlier survives.
                if (value != packId || value == (GamePackID)0)
                {
                    packId = value;
                    packName ??= value.ToString();
                }
            }
        }

        public string PackName
        {
            get => packName;
            set
            {
                if (value != packName)
                {
                    // A null or empty name falls back to the id's enum name, so PackName stays
                    // non-null once either property has been set.
                    if (value == null || value == string.Empty)
                    {
                        packName = packId.ToString();
                    }
                    else
                    {
                        packName = value;
                    }
                }
            }
        }

        public uint FilterNameLocKey { get; set; }

        public string FilterName { get; set; }

        public uint CreditTitleLocKey { get; set; }

        public string CreditTitle { get; set; }

        public uint ShortDescriptionLocKey { get; set; }

        public string ShortDescription { get; set; }

        public GamePackType PackType { get; set; }

        public string WebStoreId { get; set; }

        /// <summary>
        /// Null for a missing or blank store id; otherwise the store page address built from it.
        /// </summary>
        public string FullWebStoreId => string.IsNullOrWhiteSpace(WebStoreId) ? null : "https://thesims.com/store/" + WebStoreId;

        public PackInfoIcon[] Icons { get; set; }

        public int ReleaseOrder { get; set; }

        public List<RegionInfo> RegionList { get; set; }

        /// <summary>
        /// Prefers CreditTitle after the id and falls back to FilterName when the title is null,
        /// empty or whitespace.
        /// </summary>
        public override string ToString() 
            => string.IsNullOrWhiteSpace(CreditTitle)
                ? $"{packId} {FilterName}"
                : $"{packId} {CreditTitle ?? FilterName ?? ""}";

        /// <summary>
        /// Compares identity fields only. Localized strings, icons, regions and ReleaseOrder are
        /// ignored, so the same pack localized in two locales still counts as equal.
        /// </summary>
        public override bool Equals(object obj) 
            => obj is PackInfo other
                && packId == other.packId
                && PackType == other.PackType
                && PackName == other.PackName
                && CreditTitleLocKey == other.CreditTitleLocKey
                && FilterNameLocKey == other.FilterNameLocKey
                && WebStoreId == other.WebStoreId;

        /// <summary>
        /// Mixes only fields that Equals also compares, so equal packs always hash alike.
        /// </summary>
        public override int GetHashCode() 
            => (int)(CreditTitleLocKey ^ FilterNameLocKey ^ (uint)(int)packId ^ (uint)(int)PackType) ^ (PackName ?? "").GetHashCode();

        /// <summary>
        /// Delegates to PackInfoComparer, so List.Sort on packs orders them by remapped
        /// ReleaseOrder, not by id.
        /// </summary>
        public int CompareTo(PackInfo other) 
            => PackInfoComparer.Default.Compare(this, other);

        /// <summary>
        /// (LocaleCode)(-1) asks UpdateLocale to pick the locale from the current UI culture.
        /// </summary>
        public static PackInfo GetPackInfo(GamePackID packId) 
            => GetPackInfo((LocaleCode)(-1), packId);
        public static PackInfo[] GetPackInfos() 
                => GetPackInfos((LocaleCode)(-1));
        /// <summary>
        /// Loads the cache on first use and re-localizes every pack, even for a single lookup. It
        /// then returns the first entry with a matching id, or null. The synthetic entries that
        /// PackReader adds with id -1 share that id, so a lookup of -1 returns the first of them in
        /// list order.
        /// </summary>
        public static PackInfo GetPackInfo(LocaleCode locale, GamePackID packId)
        {
            if (_packInfos is null)
            {
                GetPackInfosInternal();
            }
            if (_packInfos != null)
            {
                UpdateLocale(locale, _packInfos);
                for (int i = 0, s = _packInfos.Count; i < s; i++)
                {
                    if (_packInfos[i].packId == packId)
                    {
                        return _packInfos[i];
                    }
                }
            }

            return null;
        }

        public static PackInfo[] GetPackInfos(LocaleCode locale)
        {
            if (_packInfos == null)
            {
                GetPackInfosInternal();
            }
            if (_packInfos != null)
            {
                UpdateLocale(locale, _packInfos);
                // Returns a new array, so callers can reorder or drop entries without touching the
                // cache; the PackInfo objects themselves are shared.
                return [.. _packInfos];
            }
            return [];
        }

        private static void UpdateLocale(LocaleCode locale, IEnumerable<PackInfo> packInfos)
        {
            if (packInfos is null)
            {
                return;
            }
            // The sentinel resolves to the UI culture's locale code. When the culture has no
            // matching code, it resolves to the game installation's locale instead.
            if (locale == (LocaleCode)(-1))
            {
                if (!LocaleInfo.TryGetCode(CultureInfo.CurrentUICulture.Name, out locale))
                {
                    locale = LocaleInfo.GetCode(GameInstallation.Locale);
                }
            }
            
            foreach (var packInfo in packInfos)
            {
                // Failures are swallowed per pack, so one bad lookup leaves that pack partly
                // localized without stopping the rest.
                try
                {
                    if (locale != packInfo.Locale)
                    {
                        packInfo.CreditTitle = GetLocalizedString(locale, packInfo.CreditTitleLocKey);
                        packInfo.FilterName = GetLocalizedString(locale, packInfo.FilterNameLocKey);
                        packInfo.ShortDescription = GetLocalizedString(locale, packInfo.ShortDescriptionLocKey);

                        // A pack without regions moves on to the next pack after its own three
                        // strings are set.
                        if (packInfo.RegionList == null)
                        {
                            continue;
                        }

                        foreach (RegionInfo ri in packInfo.RegionList)
                        {
                            ri.Name = GetLocalizedString(locale, ri.NameLocKey);
                            ri.Description = GetLocalizedString(locale, ri.DescriptionLocKey);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Key 0 means no string is tuned and returns the default (null unless one is given)
        /// without a lookup. Literal backslash-n sequences in a found string become real line
        /// breaks, and a string that is not found stays null.
        /// </summary>
        private static string GetLocalizedString(LocaleCode locale, uint key, string defaulValue = null)
        {
            if (key == 0)
            {
                return defaulValue;
            }

            string s = LocaleStringFinder3.GetString(locale, key, false);
            s = s?.Replace("\\n", "\n");
            return s;
        }

        private static string[] ppFiles;

        /// <summary>
        /// Builds the list once and caches it in ppFiles. It takes the string packages from
        /// Data/Client, then from Delta, then from every top-level install directory matching the
        /// ?P?? pattern, in that order.
        /// </summary>
        private static string[] GetCommonStringPPFiles()
        {
            if (ppFiles is null)
            {
                string daRoot = GameInstallation.InstallDir;
                var dataPaths = Directory.EnumerateFiles(Path.Combine(daRoot, "Data", "Client"), "Strings_???_??.package");
                var toolPath = Path.Combine(daRoot, "Delta");
                var toolPaths = Directory.EnumerateFiles(Path.Combine(toolPath), "Strings_???_??.package");
                var epPaths = Directory.EnumerateDirectories(daRoot, "?P??").SelectMany(dir => Directory.EnumerateFiles(dir, "Strings_???_??.package"));
                ppFiles = [.. dataPaths.Concat(toolPaths).Concat(epPaths)];
            }
            return ppFiles;
        }

        /// <summary>
        /// Any failure in PackReader or Pack.Update is swallowed. The fallback to an empty list
        /// below then stops later calls from retrying.
        /// </summary>
        private static void GetPackInfosInternal()
        {
            try
            {
                var reader = new PackReader();
                _packInfos = reader.PackInfos;
                // Only packs with a positive id and a four-character short name, as SetPackIdNames
                // assigns them, are registered with Pack. Synthetic entries, with their longer
                // names or id -1, are left out.
                if (_packInfos != null && _packInfos.Count > 0)
                {
                    // ReSharper disable once PossiblyMistakenUseOfParamsMethod
                    Pack.Update(
                        _packInfos.Where(k => (int)k.PackId > 0 && k.packName != null && k.packName.Length == 4)
                            .Select(k => new GamePackIDEx(k.PackId, k.packName, k.ReleaseOrder))
                        );
                }
            }
            catch
            {
            }

            _packInfos ??= new List<PackInfo>();
        }

        /// <summary>
        /// Sorts by ReleaseOrder first and then, when grouping, reorders by a type key. LINQ
        /// OrderBy is stable, so release order still holds inside each type group.
        /// </summary>
        public static IEnumerable<PackInfo> SortPacks(IEnumerable<PackInfo> packList, bool groupByType = true, bool inversePackOrder = false)
        {
            var result = inversePackOrder
                ? packList.OrderByDescending(k => k.ReleaseOrder)
                : packList.OrderBy(k => k.ReleaseOrder);
            if (groupByType)
            {
                result = result.OrderBy(k =>
                {
                    int idx = (int)k.PackType;
                    // Types 1 to 4 map to 11 to 14, while 0 and values from 5 upward keep their
                    // own value, so types 5 to 10 sort ahead of types 1 to 4. A negative type cast
                    // to uint becomes very large and sorts last; for example, -1 becomes
                    // 4294967295.
                    return (idx <= 0 || idx >= 5) ? (uint)idx : (uint)(idx + 10);
                }
                );
            }

            return result;
        }
    }

    /// <summary>
    /// Name and ImageKey are fixed at construction, while Size and Image stay settable so a decoded
    /// picture can be attached after the icon is created.
    /// </summary>
    public sealed class PackInfoIcon
    {
        public PackInfoIcon(string name, ResourceKey imageKey)
        {
            Name = name;
            ImageKey = imageKey;
        }
        public PackInfoIcon(string name, ResourceKey imageKey, Size size)
        {
            Name = name;
            ImageKey = imageKey;
            Size = size;
        }
        public PackInfoIcon(string name, ResourceKey imageKey, Size size, Image image)
        {
            Name = name;
            ImageKey = imageKey;
            Size = size;
            Image = image;
        }

        public string Name { get; }
        public ResourceKey ImageKey { get; }
        public Size Size { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>
    /// The loc keys and resource keys are parsed by PackReader, while Name and Description are
    /// filled by PackInfo.UpdateLocale. ParallaxLayers is sized to match ParallaxLayerKeys.
    /// </summary>
    public sealed class RegionInfo
    {
        public uint NameLocKey { get; set; }

        public string Name { get; set; }

        public ResourceKey OverlayLayerKey { get; set; }

        public Image OverlayLayer { get; set; }

        public uint DescriptionLocKey { get; set; }

        public string Description { get; set; }

        public bool IsDestination { get; set; }

        public ResourceKey[] ParallaxLayerKeys { get; set; }

        public Image[] ParallaxLayers { get; set; }
    }

    public sealed class PackInfoComparer : IComparer<PackInfo>
    {
        static PackInfoComparer()
        {
            Default = new();
        }

        public static PackInfoComparer Default { get; }

        /// <summary>
        /// Maps each ReleaseOrder to a sort key. Null or -1 becomes 0x4000; other negatives are
        /// negated and then, like positives, raised by 0x1000; zero stays 0. For example, 5 becomes
        /// 4101, -100 becomes 4196, 4096 becomes 8192 and -1 becomes 16384. So a zero order sorts
        /// first and unplaced packs sort last.
        /// </summary>
        public int Compare(PackInfo x, PackInfo y)
        {
            int o1 = x == null ? -1 : x.ReleaseOrder;
            int o2 = y == null ? -1 : y.ReleaseOrder;

            // Subtracting twice the value negates it, so -300 becomes 300. -1 is held back as the
            // marker for unplaced packs.
            if (o1 < 0 && o1 != -1)
            {
                o1 -= o1 * 2;
            }

            if (o2 < 0 && o2 != -1)
            {
                o2 -= o2 * 2;
            }

            if (o1 > 0)
            {
                o1 += 0x00001000;
            }
            else if (o1 < 0)
            {
                o1 = 0x00004000;
            }

            if (o2 > 0)
            {
                o2 += 0x00001000;
            }
            else if (o2 < 0)
            {
                o2 = 0x00004000;
            }

            return o1.CompareTo(o2);
        }
    }
}
#pragma warning restore CA1036 // Override methods on comparable types
