/*
 * Reads the pack definitions from one tuned data resource in ClientDeltaBuild0.package and turns
 * them into PackInfo objects, all within the constructor. Load locates the resource and converts
 * it to XML through DataParserXMLConverter. It builds one PackInfo per PackSpecificDataTuple, with
 * icons, loc keys, store id, type and regions, then sets each ReleaseOrder from the
 * PACK_RELEASE_ORDER list. The list is then sorted with PackInfoComparer, padded with synthetic
 * entries, and given short names made of a prefix and a two-digit number. Any failure leaves
 * PackInfos null, which PackInfo treats as an empty list.
 */
using Sims4.Common.Enums;
using Sims4.GameData;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.Resources;
using Sims4.GameInfo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq; 
using SIO = System.IO;
// ReSharper disable PossibleNullReferenceException

#pragma warning disable CA1031 // Do not catch general exception types
#pragma warning disable CA1510 // Use 'ArgumentNullException.ThrowIfNull' instead of explicitly throwing a new exception instance
#pragma warning disable IDE0059 // Unnecessary assignment of a value
#pragma warning disable IDE0060 // Remove unused parameter
namespace Sims4TrayImporter.PackData
{
    internal sealed class PackReader
    {
        /// <summary>
        /// Instance id of the data resource that Load reads.
        /// </summary>
        private const ulong resource_id = 0x78E209CFD4410E5E;

        /// <summary>
        /// Rows are indexed by (int)PackType, like pack_prefixes. SetPackIdNames uses the position
        /// of a pack id's low byte in its row, plus one, as the number in the short name.
        /// </summary>
        private static readonly byte[][] pack_tables =
        [
	        [ 0 ],
	        [ 3, 9, 24, 25, 26, 27, 28, 29, 30, 31, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61 ],
	        [ 2, 6, 10, 17, 18, 19, 20, 21, 22, 23, 62, 63, 64, 65, 66, 67, 68, 69, 70, 71 ],
	        [ 1, 4, 7, 8, 11, 12, 13, 14, 15, 16, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 90, 91 ],
	        [ 5 ]
        ];

        /// <summary>
        /// Indexed the same way as the rows of pack_tables.
        /// </summary>
        private static readonly string[] pack_prefixes = [ "Base", "EP", "GP", "SP", "FP" ];

        /// <summary>
        /// All loading happens here, so PackInfos is set, or left null after a failure, as soon as
        /// the constructor returns.
        /// </summary>
        public PackReader()
        {
            Load();
        }

        /// <summary>
        /// Null when loading failed or the resource produced no XML.
        /// </summary>
        public List<PackInfo> PackInfos { get; set; }

        private void Load()
        {
            var resId = resource_id;
            try
            {
                var daRoot = GameInstallation.InstallDir;
                DataParser dataParser = null;
                // Both the resource stream and the package are disposed before dataParser is
                // converted to XML below.
                using (Package pack = Package.Open(SIO.Path.Combine(daRoot, "Data", "Client", "ClientDeltaBuild0.package")))
                {
                    // A missing resource leaves dataParser null, which gives an empty XML string
                    // and no packs.
                    Package.IndexEntry? idx = pack.Find(Sims4.GameData.PackageHelper.FileTypes.DATA, 0x006CA304, resId);
                    if (idx != null)
                    {
                        using (var stream = pack.OpenResource(idx.Value.mType, idx.Value.mGroup, idx.Value.FullInstance))
                        {

                            if (stream != null)
                            {
                                dataParser = DataParser.Open(stream);
                            }
                        }
                    }
                }


                // Names the nodes the converter is asked to treat specially; both are read back
                // below from the parsed document.
                string[] specialNodes = resId == resource_id
                   ? [ "PACK_SPECIFIC_DATA", "PACK_RELEASE_ORDER" ]
                   : null;
                string xmlStr = dataParser == null ? "" : new DataParserXMLConverter().ToXml(dataParser, false, specialNodes);
                if (!string.IsNullOrWhiteSpace(xmlStr))
                {
                    var result = new List<PackInfo>(64);
                    var doc = XElement.Parse(xmlStr);
                    var rNode = doc.GetElement("PACK_SPECIFIC_DATA");
                    if (null != rNode)
                    {
                        PreloadStringTables();
            foreach (var xPack in rNode.GetElements("PackSpecificDataTuple"))
                        {
                            var pack = new PackInfo();
                            var e = xPack.GetElement("packId");
                            // The value is cast through short, so ids outside the short range
                            // wrap. A missing or non-numeric packId becomes -1.
                            if (int.TryParse(e?.GetAttributeValue("data_value"), out var npid))
                            {
                                pack.PackId = (GamePackID)(short)npid;
                            }
                            else
                            {
                                pack.PackId = (GamePackID)(-1);
                            }
                            var xPackData = xPack.Element("packData")?.Element("TunablePackDataTuple");
                            if (null != xPackData)
                            {
                                pack.Icons = new PackInfoIcon[4];
                                // Slots follow ICON_ORDER: icon_32 goes to slot 0, icon_64 to slot
                                // 1 and icon_128 to slot 2. A suffix that fails to parse leaves
                                // ductSize at 0 and lands in slot 3 with size 0x0. Any other size
                                // is dropped, and unfilled slots stay null.
                                int[] ICON_ORDER = [ 32, 64, 128, 0 ];
                                foreach (var iconNode in xPackData.Elements())
                                {
                                    var nodeName = iconNode.Name.ToString();
                                    var tagName = nodeName.Split('_');
                                    if (tagName[0] == "icon")
                                    {
                                        int.TryParse(tagName[1], out var ductSize);
                                        int sizeIndex = Array.IndexOf(ICON_ORDER, ductSize);
                                        if (sizeIndex != -1)
                                        {
                                            var icon = new PackInfoIcon(nodeName, ParseResourceKey(iconNode.GetAttributeValue("data_value")), new(ductSize, ductSize));
                                            pack.Icons[sizeIndex] = icon; ;
                                        }
                                    }
                                }
                                // A missing element gives loc key 0, which
                                // PackInfo.GetLocalizedString treats as having no string.
                                pack.FilterNameLocKey = ParseUint(xPackData.Element("filter_name")?.GetAttributeValue("data_value"));
                                pack.CreditTitleLocKey = ParseUint(xPackData.Element("credits_title")?.GetAttributeValue("data_value"));
                                pack.ShortDescriptionLocKey = ParseUint(xPackData.Element("short_description")?.GetAttributeValue("data_value"));
                                pack.WebStoreId = xPackData.Element("webstore_id")?.GetAttributeValue("data_value");
                                // One specific store id is rewritten to another.
                                if (pack.WebStoreId == "the-sims-4")
                                {
                                    pack.WebStoreId = "mac-pc-download-base-game-standard-edition";
                                }
                                // A missing or unreadable pack_type parses as 0.
                                pack.PackType = (GamePackType)(int)ParseUint(xPackData.Element("pack_type")?.GetAttributeValue("data_value"));
                                // Every pack with packData gets a non-null RegionList, even when
                                // no region is tuned.
                                pack.RegionList = [];
                                var regionListNode = xPackData.GetElement("region_list");
                                var regionNodesList = regionListNode?.GetElements("TunablePackRegionTuple");
                                if (regionNodesList != null)
                                {
                                    foreach (var regionNode in regionNodesList)
                                    {
                                        var regInfo = new RegionInfo();
                                        pack.RegionList.Add(regInfo);
                                        regInfo.NameLocKey = ParseUint(regionNode.GetElement("region_name").GetAttributeValue("data_value"));
                                        regInfo.DescriptionLocKey = ParseUint(regionNode.GetElement("region_description").GetAttributeValue("data_value"));
                                        regInfo.OverlayLayerKey = ParseResourceKey(regionNode.GetElement("overlay_layer").GetAttributeValue("data_value"));
                                        // Parallax keys come from the element's CDATA. With no
                                        // CDATA node the text is empty, so ParallaxLayerKeys and
                                        // ParallaxLayers stay null.
                                        var layerStr = (regionNode.GetElement("parallax_layers").FirstNode as XCData)?.Value ?? "";
                                        var layerTokens = ExtractCDATA(layerStr);
                                        if (layerTokens.Length > 0)
                                        {
                                            regInfo.ParallaxLayerKeys = new ResourceKey[layerTokens.Length];
                                            // Sized to match the keys but left with null entries;
                                            // only the keys are parsed here.
                                            regInfo.ParallaxLayers = new Image[layerTokens.Length];
                                            for (int index = 0; index < layerTokens.Length; index++)
                                            {
                                                regInfo.ParallaxLayerKeys[index] = ParseResourceKey(layerTokens[index].Trim());
                                            }
                                        }
                                        regInfo.IsDestination = bool.Parse(regionNode.GetElement("is_destination_region").GetAttributeValue("data_value"));
                                    }
                                }
                            }
                            result.Add(pack);
                        }
                    }
                    rNode = doc.GetElement("PACK_RELEASE_ORDER");
                    if (null != rNode)
                    {
                        var cdata = (rNode.FirstNode as XCData)?.Value ?? "";
                        var tokens = ExtractCDATA(cdata);
                        if (tokens.Length > 0)
                        {
                            // Each pack's ReleaseOrder is its index in this id list, or -1 if the
                            // id is absent. If exactly one pack is absent, it is placed right
                            // after the listed ones; with two or more absent, they all keep -1,
                            // which PackInfoComparer sorts last. Example: with a list of 0, 1, 2
                            // and packs with ids 0, 2 and 5, the orders are 0, 2 and -1, and id 5
                            // is then moved to 3.
                            List<int> orphanos = [];
                            // Tokens pass through short just like packId above, so both sides
                            // compare as the same values.
                            var order_tokens = tokens.Select(k => (GamePackID)(short)ParseInt(k)).ToList();
                            for (int i = 0; i < result.Count; i++)
                            {
                                int releaseOrder = order_tokens.IndexOf(result[i].PackId);
                                if (releaseOrder == -1)
                                {
                                    orphanos.Add(i);
                                }
                                result[i].ReleaseOrder = releaseOrder;
                            }
                            if (orphanos.Count == 1)
                            {
                                result[orphanos[0]].ReleaseOrder = order_tokens.Count;
                            }
                        }
                    }

                    // Uses PackInfo.CompareTo, and so PackInfoComparer, which puts the real packs
                    // in remapped release order before the extras are inserted.
                    result.Sort();
                    // The synthetic entries go in after sorting, so their negative ReleaseOrder
                    // values do not move the real packs. This step needs a non-empty list and a
                    // pack with the base id; otherwise it throws, and the outer catch leaves
                    // PackInfos null.
                    AddExtraPackInfos(result);
                    // Runs after the extras are added. SetPackIdNames renames only packs whose
                    // type is one of the five its switch handles.
                    SetPackIdNames(result);
                    PackInfos = result;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps only the text after the last "---", if there is one, then splits on commas, trims
        /// each item and drops empty ones. Example: "header --- 1, 2,,3 " gives 1, 2 and 3, while
        /// null gives an empty array.
        /// </summary>
        private string[] ExtractCDATA(string value)
        {
            if (value == null)
            {
                return [];
            }

            int index = value.LastIndexOf("---");
            if (index != -1)
            {
                index += 3;
                value = value.Substring(index);
            }

            return (value ?? "")
                .Trim()
                .Split([','], StringSplitOptions.RemoveEmptyEntries)
                .Select(k => k.Trim())
                .ToArray();
        }

        /// <summary>
        /// Walks the packs in ReleaseOrder and writes packName directly, bypassing the PackName
        /// setter. Only the first BaseGame pack in that order gets the first prefix; later BaseGame
        /// packs keep their names.
        /// </summary>
        private void SetPackIdNames(IEnumerable<PackInfo> packs)
        {
            int packNameIndex = 0;
            foreach (var pack in packs.OrderBy(k => k.ReleaseOrder))
            {
                switch (pack.PackType)
                {
                    case GamePackType.BaseGame:
                        if (packNameIndex++ == 0)
                        {
                            if (pack.packName != pack_prefixes[0])
                            {
                                pack.packName = pack_prefixes[0];
                            }
                        }

                        break;

                    case GamePackType.ExpansionPack:
                    case GamePackType.GamePack:
                    case GamePackType.StuffPack:
                    case GamePackType.FreePack:
                        // The id's low byte is looked up in the row for the pack's type. Position
                        // 2 gives 3 and a name of the prefix plus "03", while an id missing from
                        // the row gives 0 and "00".
                        int index = Array.IndexOf(pack_tables[(int)pack.PackType], (byte)pack.PackId) + 1;
                        string s = string.Format("{0}{1:00}", pack_prefixes[(int)pack.PackType], index);
                        if (!char.IsDigit(s[0]) && pack.packName != s)
                        {
                            pack.packName = s;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Text with a "0x" prefix is read as hex, so "0x1A" gives 26; anything else is read as
        /// decimal. Null or unreadable text gives 0, including hex text that fails and then falls
        /// through to the decimal parse.
        /// </summary>
        private uint ParseUint(string value)
        {
            if (value != null && value.StartsWith("0x"))
            {
                if (uint.TryParse(value.Replace("0x", ""), NumberStyles.AllowHexSpecifier, null, out uint i2))
                {
                    return i2;
                }
            }

            if (uint.TryParse(value, out uint i))
            {
                return i;
            }

            return 0;
        }

        /// <summary>
        /// Follows the same rules as ParseUint but for int, and value must not be null. Hex is read
        /// as a two's-complement pattern, so "0xFFFFFFFF" gives -1.
        /// </summary>
        private int ParseInt(string value)
        {
            if (value.StartsWith("0x"))
            {
                if (int.TryParse(value.Replace("0x", ""), NumberStyles.AllowHexSpecifier, null, out int i2))
                {
                    return i2;
                }
            }

            if (int.TryParse(value, out int i))
            {
                return i;
            }

            return 0;
        }

        /// <summary>
        /// Accepts two layouts. If the first part is longer than ten characters, it is read as
        /// instance-type-group. Otherwise it is read as type-group-instance. Bad input returns the
        /// default key.
        /// </summary>
        private ResourceKey ParseResourceKey(string value)
        {
            try
            {
                // Example: "1-2-3" has a short first part and gives type 1, group 2, instance 3. A
                // 16-digit first part is read as the instance, and the next two parts as type and
                // group. Each part is hex with an optional "0x", and fewer than three parts
                // throws.
                var tokens = value.Split('-');
                if (tokens.Length > 0)
                {
                    if (tokens[0].Length > 10)
                    {
                        return new(uint.Parse(tokens[1].Replace("0x", ""), NumberStyles.AllowHexSpecifier),
                            uint.Parse(tokens[2].Replace("0x", ""), NumberStyles.AllowHexSpecifier),
                            ulong.Parse(tokens[0].Replace("0x", ""), NumberStyles.AllowHexSpecifier));
                    }
                    else
                    {
                        return new(uint.Parse(tokens[0].Replace("0x", ""), NumberStyles.AllowHexSpecifier),
                            uint.Parse(tokens[1].Replace("0x", ""), NumberStyles.AllowHexSpecifier),
                            ulong.Parse(tokens[2].Replace("0x", ""), NumberStyles.AllowHexSpecifier));
                    }
                }
            }
            catch (Exception)
            {
            }

            return (ResourceKey)default(ResourceKeyInstanceFirst);
        }

        private void PreloadStringTables()
        {
        }

        /// <summary>
        /// Returns an empty string for every key. PackInfo.UpdateLocale overwrites these titles for
        /// packs whose stored locale differs from the requested one.
        /// </summary>
        private string GetLocalizedString(uint key)
        {
            return string.Empty;
        }

        /// <summary>
        /// Loads icon images by scanning every ClientDeltaBuild?.package in Data/Client.
        /// missingImageCount starts as the total number of icon slots across all packs, falls as
        /// slots are resolved, and ends the scan at zero. packageCache keeps, per pack, the slot
        /// indices already decoded so that later packages skip them. missing counts a pack's
        /// resolved slots, so a fully resolved pack is passed over.
        /// </summary>
        private void ExtractImages(List<PackInfo> packList)
        {
            if (packList == null || packList.Count <= 0) return;
            var daRoot = GameInstallation.InstallDir;
            var dataPackages = SIO.Directory.EnumerateFiles(SIO.Path.Combine(daRoot, "Data", "Client"), "ClientDeltaBuild?.package");
            var packageCache = new Dictionary<PackInfo, List<int>>();
            int missingImageCount = 0;
            foreach (var pack in packList)
            {
                int imageCount = pack.Icons != null ? pack.Icons.Length : 0;
                missingImageCount += imageCount;
            }
            if (missingImageCount > 0)
            {
                foreach (var packPath in dataPackages)
                {
                    // Each package is opened and disposed in its own iteration. A found resource
                    // is decoded as DDS using its decompressed size and attached to the icon slot.
                    using var package = Package.Open(packPath);
                    foreach (var pack in packList)
                    {
                        var iconList = pack.Icons;
                        if (iconList == null || iconList.Length == 0)
                        {
                            continue;
                        }

                        int imageCount = iconList.Length;
                        if (!packageCache.TryGetValue(pack, out var set))
                        {
                            packageCache[pack] = set = [];
                        }
                        int missing = set.Count;
                        if (missing == imageCount)
                        {
                            continue;
                        }
                        for (int i = 0; i < imageCount; ++i)
                        {
                            try
                            {
                                var rk = iconList[i].ImageKey;
                                // An empty key counts as resolved without a lookup, since it names
                                // no resource.
                                if (rk.IsEmpty)
                                {
                                    ++missing;
                                    --missingImageCount;
                                    continue;
                                }
                                if (set.IndexOf(i) == -1)
                                {
                                    var indEntry = package.Find(rk.Type, rk.Group, rk.Instance);
                                    if (null != indEntry)
                                    {
                                        if (!indEntry.Value.IsEmpty)
                                        {
                                            using (var stream = package.OpenResource(indEntry.Value))
                                            {
                                                var res = DDSFile.LoadFrom(stream, false, (int)indEntry.Value.mnSizeDecompressed);
                                                pack.Icons[i].Image = res.GetImage();
                                                set.Add(i);
                                                ++missing;
                                                --missingImageCount;
                                            }
                                        }
                                    }
                                    if (missing >= imageCount)
                                    {
                                        break; //no need to process any more
                                    }
                                }
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        if (missingImageCount <= 0)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts three synthetic entries right after the first list item and appends one
        /// catch-all entry. All four reuse the base pack's icon array and are marked IsExtra. Under
        /// SortPacks' ascending release sort, the values -300, -200 and -100 put the three inserted
        /// entries first, in reverse order of insertion. The catch-all's 4096 puts it after packs
        /// with lower orders.
        /// </summary>
        private void AddExtraPackInfos(List<PackInfo> packList)
        {
            var baseGame = packList.FirstOrDefault(k => (k.PackId == GamePackID.Base));
            // BASE_DELUXE sets no PackId, so it keeps id 0. The other two take -1 first, and their
            // PackName assignment then replaces the enum name that the PackId setter filled in.
            packList.InsertRange(1, [
	            new PackInfo()
	            {
		            PackName = "BASE_DELUXE",
		            CreditTitleLocKey = 0x02E5130A,
		            CreditTitle = GetLocalizedString(0x02E5130A),
		            FilterNameLocKey = 0x02E5130A,
		            FilterName = GetLocalizedString(0x02E5130A),
		            Icons = baseGame.Icons,
		            PackType = GamePackType.DigitalContent,
		            WebStoreId = "mac-pc-download-base-game-digital-deluxe-edition",
		            ReleaseOrder = -100,
		            IsExtra = true
	            },
	            new PackInfo()
	            {
		            PackId = (GamePackID)(-1),
		            PackName = "BASE_REWARDS_TS3",
		            CreditTitleLocKey = 0xE1C1B99A,
		            CreditTitle = GetLocalizedString(0xE1C1B99A),
		            FilterNameLocKey = 0xE1C1B99A,
		            FilterName = GetLocalizedString(0xE1C1B99A),
		            Icons = baseGame.Icons,
		            PackType = GamePackType.Reward,
		            WebStoreId = "rewards",
		            ReleaseOrder = -200,
		            IsExtra = true
	            },
	            new PackInfo()
	            {
		            PackId = (GamePackID)(-1),
		            PackName = "BASE_PRIMA",
		            CreditTitleLocKey = 0x7AC44153,
		            CreditTitle = GetLocalizedString(0x7AC44153),
		            FilterNameLocKey = 0x7AC44153,
		            FilterName = GetLocalizedString(0x7AC44153),
		            ShortDescriptionLocKey = 0x6B4275FC,
		            ShortDescription = GetLocalizedString(0x6B4275FC),
		            Icons = baseGame.Icons,
		            PackType = GamePackType.Reward,
		            WebStoreId = "",
		            ReleaseOrder = -300,
		            IsExtra = true
	            }
            ]);

            //add not defined one
            packList.Add(
	            new PackInfo()
	            {
		            PackId = (GamePackID)(-1),
		            PackName = "NOTDEFINED",
		            Icons = baseGame.Icons,
		            PackType = (GamePackType)(-1),
		            WebStoreId = "",
		            ReleaseOrder = 4096,
		            IsExtra = true
	            });
        }
    }
}
#pragma warning restore IDE0060 // Remove unused parameter
#pragma warning restore IDE0059 // Unnecessary assignment of a value
#pragma warning restore CA1510 // Use 'ArgumentNullException.ThrowIfNull' instead of explicitly throwing a new exception instance
#pragma warning restore CA1031 // Do not catch general exception types
