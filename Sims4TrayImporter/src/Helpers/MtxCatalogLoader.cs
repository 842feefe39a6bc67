/*
 * Loads an MtxCatalog from a file. Files ending in .txt or .mtxCatalog go to a line-based text
 * parser, and any other file goes to the Load(Stream) overload. The text parser first reads a
 * [CatalogIndex] block of key:value lines, including a PACKS list. It then walks the sections
 * whose names end in " Catalog" and hands each one to ReadSection. ReadSection reads that
 * section's header and then one comma-separated item per line, using ParseKeys, or for versions
 * below 5 one of three older formats picked by ParseKeysOld, to decode object key lists. The PACKS
 * dictionary is passed down so that an item's pack field can give either a pack name or an id.
 * RemoveDuplicates can then merge items that overlap inside each collection of a loaded catalog.
 */
using Sims4.Common;
using Sims4.Common.Enums;
using Sims4.GameData.Component.Keys;
using Sims4TrayImporter;
using Sims4TrayImporter.PackData;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Sims4TrayImporter.Helpers
{
    public sealed partial class MtxCatalogLoader
    {
        private const string readableExtension = ".mtxCatalog";
        private const string binaryExtension = ".mtxBinCatalog";

        /// <summary>
        /// One entry of the index's PACKS list. id and order stay -1 when the entry leaves them
        /// out.
        /// </summary>
        [DebuggerDisplay("{name}:{id}:{order}")]
        private struct PackData
        {
            public string name;
            public int id;
            public int order;
            public override string ToString() => name + ":" + id + ":" + order;
        }

        /// <summary>
        /// Static, so a single catalog is shared by every loader instance. Load returns its result
        /// without storing it here, so a caller has to assign it.
        /// </summary>
        private static MtxCatalog _catalog;
        public static MtxCatalog Catalog
        {
            get => _catalog;
            set
            {
                if (_catalog != value)
                {
                    _catalog = value;
                }
            }
        }

        /// <summary>
        /// A second shared slot with the same rules as Catalog. Nothing in this class fills it.
        /// </summary>
        private static MtxCatalog _catalogLite;
        public static MtxCatalog CatalogLite
        {
            get => _catalogLite;
            set
            {
                if (_catalogLite != value)
                {
                    _catalogLite = value;
                }
            }
        }

        /// <summary>
        /// The file is opened before its extension is checked, so a missing or locked file throws
        /// from File.OpenRead whatever its extension.
        /// </summary>
        public MtxCatalog Load(string filename)
        {
            // A ".txt" or ".mtxCatalog" extension (any case) selects the text parser; everything
            // else goes to the stream loader.
            using (FileStream stream = File.OpenRead(filename))
            {
                var extension = Path.GetExtension(filename);
                if (extension.Equals(".txt", StringComparison.InvariantCultureIgnoreCase) ||
                    extension.Equals(readableExtension, StringComparison.InvariantCultureIgnoreCase))
                {
                    return LoadFromText(stream);
                }
                else
                {
                    return Load(stream);
                }
            }
        }

        /// <summary>
        /// Any exception thrown while parsing is swallowed by the outer catch. A failure before the
        /// catalog object exists returns null, and a failure after that returns the catalog as far
        /// as it was filled.
        /// </summary>
        private MtxCatalog LoadFromText(Stream stream)
        {
            MtxCatalog result = null;
            try
            {
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    string line = reader.ReadLine();
                    if (line != null)
                    {
                        line = line.Trim();
                        int objectVersion = 0;
                        Dictionary<string, PackData> packs = null;

                        // Skips any preamble lines until the first bracketed header. That header
                        // must be the catalog index.
                        while (!line.StartsWith("["))
                        {
                            line = reader.ReadLine();
                        }
                        // Only the brackets are trimmed, not spaces. The name is upper-cased, so
                        // "[catalogindex]" is accepted too.
                        string sectionName = line.Trim(new char[] { '[', ']' }).ToUpperInvariant();
                        if (sectionName != "CATALOGINDEX")
                        {
                            throw new InvalidDataException("Invalid file format!");
                        }

                        string[] values;
                        // Reads key:value lines until ReadNextValue meets a line with no colon,
                        // such as a blank line. Keys come back upper-cased, and unknown keys are
                        // ignored.
                        while ((values = ReadNextValue(reader, out line)) != null)
                        {
                            if (values[0] == "VERSION")
                            {
                                // This becomes the catalog's object version, which is passed to
                                // the MtxCatalog constructor once the first section is found.
                                objectVersion = int.Parse(values[1]);
                            }
                            else if (values[0] == "PACKS")
                            {
                                try
                                {
                                    // The value keeps every colon after the first one, because
                                    // ReadNextValue splits only once. For example, "{EP01:1:5,
                                    // GP02:2}" gives the entries "EP01:1:5" and "GP02:2".
                                    string[] packEntries = values[1].Trim(new char[] { '{', '}', ' ' }).Split(new char[] { ',' });
                                    if (packEntries.Length != 0)
                                    {
                                        // The dictionary is created before any entry is parsed. If
                                        // a bad number throws partway through, the entries read so
                                        // far are kept and later item lookups still use them.
                                        packs = new Dictionary<string, PackData>(packEntries.Length * 2);
                                        foreach (string[] kv in packEntries.Select(k => k.Trim().Split(new char[] { ':' })))
                                        {
                                            // For "EP01:1:5" this gives name EP01, id 1 and order
                                            // 5. For "GP02:2" it gives name GP02, id 2 and order
                                            // -1.
                                            PackData pd = new PackData()
                                            {
                                                name = kv[0],
                                                id = -1,
                                                order = -1
                                            };
                                            if (kv.Length > 1)
                                            {
                                                pd.id = int.Parse(kv[1]);
                                            }
                                            if (kv.Length > 2)
                                            {
                                                pd.order = int.Parse(kv[2]);
                                            }
                                            // Each pack is stored under both its name and its id
                                            // text, so an item's "P:EP01" and "P:1" both resolve
                                            // in ParsePackId to the same PackData.
                                            packs[kv[0]] = pd;
                                            if (kv.Length > 1)
                                            {
                                                packs[kv[1]] = pd;
                                            }
                                        }
                                        // update pack infos
                                        try
                                        {
                                            // Only entries with a positive id are passed to
                                            // Pack.Update. Any failure there is ignored, so the
                                            // local packs dictionary is still used.
                                            if (packs != null && packs.Count > 0)
                                            {
                                                Pack.Update(
                                                    packs.Values
                                                        .Where(k => k.id > 0)
                                                        .Select(k => new GamePackIDEx(k.id, k.name, k.order)));
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                catch { }
                            }
                        }
                        // If the header loop stopped on a non-blank line that has no colon, the
                        // lines up to the next blank line are skipped. Then the lines up to the
                        // next bracketed header are skipped.
                        while (!string.IsNullOrWhiteSpace(line))
                        {
                            line = reader.ReadLine();
                        }

                        while (line != null && !line.StartsWith("["))
                        {
                            line = reader.ReadLine();
                        }
                        if (line != null)
                        {
                            // The catalog is created only once a section header exists. The two
                            // trailing zero arguments come from this parser, not from the file.
                            result = new MtxCatalog(objectVersion, 0, 0);
                            // current holds the name of the section being read. A header that
                            // repeats it is skipped instead of being read again.
                            string current = null;

                            while (line != null)
                            {
                                // ReadSection hands back, through line, the header that ended it.
                                // So the next pass of this loop dispatches that header without
                                // reading a new line.
                                if (line.StartsWith("["))
                                {
                                    // Brackets and spaces are trimmed here but case is kept. The
                                    // original name goes to ReadSection and the MtxItemCollection,
                                    // while the switch compares in upper case.
                                    sectionName = line.Trim(new char[] { '[', ']', ' ' }).Trim();
                                    // After ReadSection throws, line still holds this same header,
                                    // because the out argument is assigned only when ReadSection
                                    // returns. current already matches it, so this branch moves
                                    // past it and the else branch at 218 skips the failed
                                    // section's lines up to the next header.
                                    if (current == sectionName)
                                    {
                                        line = reader.ReadLine();
                                    }
                                    else
                                    {
                                        current = sectionName;

                                        // read item index and content
                                        try
                                        {
                                            switch (sectionName.ToUpperInvariant())
                                            {
                                                case "CAS CATALOG":
                                                    result.CreateASim = ReadSection(reader, sectionName, packs, out line);
                                                    break;
                                                case "BUY CATALOG":
                                                    result.BuyMode = ReadSection(reader, sectionName, packs, out line);
                                                    break;
                                                case "BUILD CATALOG":
                                                    result.BuildMode = ReadSection(reader, sectionName, packs, out line);
                                                    break;
                                                // Any other name ending in " CATALOG", such as
                                                // "[Live Catalog]", is appended to Others. A header
                                                // without that suffix throws and is skipped as a
                                                // failed section.
                                                default:
                                                    if (sectionName.ToUpperInvariant().EndsWith(" CATALOG"))
                                                    {
                                                        if (result.Others == null)
                                                        {
                                                            result.Others = new List<MtxItemCollection>();
                                                        }
                                                        result.Others.Add(ReadSection(reader, sectionName, packs, out line));
                                                    }
                                                    else
                                                    {
                                                        throw new InvalidDataException();
                                                    }
                                                    break;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                else
                                {
                                    line = reader.ReadLine();
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            if (result != null && result.CatalogGroups == null)
            {
                // If the catalog index doesn't define any groups, then we'll create our own
                result.CatalogGroups = new MtxGroupCollection();
            }

            return result;
        }

        /// <summary>
        /// Buckets the items by CatalogGroupId and attaches each bucket to its group. The group is
        /// created if the indexer returns null for that id. Each item gets a back-reference to its
        /// group.
        /// </summary>
        private MtxGroupCollection RecreateGroups(MtxItemCollection itemCollection, MtxGroupCollection groupCollection)
        {
            var subSets = new Dictionary<ulong, HashSet<MtxItem>>();

            for (int i = 0; i < itemCollection.Count; i++)
            {
                if (!subSets.TryGetValue(itemCollection.Items[i].CatalogGroupId, out HashSet<MtxItem> subSet))
                {
                    // A HashSet is used, so the same item reference listed twice in the collection
                    // lands in its bucket once.
                    subSets[itemCollection.Items[i].CatalogGroupId] = subSet = new HashSet<MtxItem>();
                }
                subSet.Add(itemCollection.Items[i]);
            }
            foreach (var set in subSets)
            {
                var group = groupCollection[set.Key];
                if (group == null)
                {
                    groupCollection.Groups.Add(group = new MtxGroup(set.Key));
                }

                if (group.Items == null)
                {
                    // A new item list is sized to the bucket and takes its version and game
                    // version from the source collection. An existing list is appended to instead.
                    group.Items = new MtxItemCollection(
                        (short)itemCollection.Version, set.Value.Count(), itemCollection.GameVersion);
                }
                group.Items.Items.AddRange(set.Value);
                foreach (var item in set.Value)
                {
                    item.Group = group;
                }
            }
            return groupCollection;
        }

        /// <summary>
        /// Reads one section. First come key:value header lines, then an optional
        /// Indices/Items/dash marker, then one item per line until the next bracketed header or the
        /// end of the file. The line that ended the section is returned through lastLine.
        /// </summary>
        private MtxItemCollection ReadSection(
            StreamReader t,
            string sectionName,
            Dictionary<string, PackData> packs,
            out string lastLine)
        {
            short version = 0;
            int count = 0;
            string gameVersion = "0.0.0.0";
            uint objectType = 0;
            string line = null;
            // This is a do-while loop, so the continue below jumps to the exit test. A blank line
            // therefore ends the header, while a line without a colon that is not a marker is
            // ignored.
            do
            {
                line = t.ReadLine();
                if (line == null)
                {
                    break;
                }

                string[] values = ReadValue(line.Trim());
                if (values.Length == 0)
                {
                    continue;
                }
                switch (values[0])
                {
                    case "VERSION":
                        version = short.Parse(values[1]);
                        break;
                    case "COUNT": // items count
                        count = int.Parse(values[1]);
                        break;
                    case "GAMEVERSION":
                        gameVersion = values[1];
                        break;
                    // The value is parsed but not stored. A non-numeric value throws out of
                    // ReadSection.
                    case "INDEXOPTIONS":
                        int.Parse(values[1]);
                        break;
                    case "OBJECTTYPE":
                        objectType = ParseUInt32(values[1]);
                        break;
                }
            }
            // The header ends at a blank line, at an Indices or Items marker, at a dash line, at
            // the next section header, or at the end of the file.
            while (
                !string.IsNullOrWhiteSpace(line) &&
                !line.StartsWith("Indices", StringComparison.InvariantCultureIgnoreCase) &&
                !line.StartsWith("Items", StringComparison.InvariantCultureIgnoreCase) &&
                !line.StartsWith("[") && // new section starting, so we should step out
                !line.StartsWith("-"));

            MtxItemCollection result =
                new MtxItemCollection(
                    sectionName,
                    version,
                    count,
                    gameVersion);

            // A section with only a header yields an empty collection. Its header line or null is
            // passed back so the caller can dispatch the next section.
            if (line == null || line.StartsWith("["))
            {
                lastLine = line;
                return result; // no item data, so return
            }

            // When the header ended on a blank line, this scans forward to the items marker. The
            // marker line itself is consumed by the first ReadLine of the item loop.
            while (
            line != null &&
            !line.StartsWith("Indices", StringComparison.InvariantCultureIgnoreCase) &&
            !line.StartsWith("Items", StringComparison.InvariantCultureIgnoreCase) &&
            !line.StartsWith("-")) // reach items section start
            {
                line = t.ReadLine();
            }

            // Installed packs keyed by name. ParsePackId falls back to these when the index's
            // PACKS list does not name a pack.
            var packIds = PackInfo.GetPackInfos().ToDictionary(k => k.PackName, v => new GamePackIDEx(v.PackId, v.PackName, v.ReleaseOrder));
            // From version 5 on, a section without OBJECTTYPE gets a default resource type from
            // its name: CASPART for CAS sections and OBJCATALOG for Buy sections. This type is
            // passed to ParseKeys for keys that omit their type.
            if (version > 4 && objectType == 0)
            {
                if (sectionName.StartsWith("CAS", StringComparison.InvariantCultureIgnoreCase))
                {
                    objectType = Sims4.GameData.PackageHelper.FileTypes.CASPART;
                }
                else if (sectionName.StartsWith("BUY", StringComparison.InvariantCultureIgnoreCase))
                {
                    objectType = Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG;
                }
            }
            while ((line = t.ReadLine()) != null)
            {
                if (line.Length == 0) continue;
                if (line[0] == '[') break;

                // remove extra bracket
                int start = 0;
                int end = line.Length;
                bool hasBracket = false; // only remove brackets if found
                // Finds the first '{' and then the last '}' in the line. The substring keeps both
                // braces and drops any text outside them. For example, "  {P:0, I:0x10} x" becomes
                // "{P:0, I:0x10}", and TrimSide removes the braces below.
                for (; start < line.Length; start++)
                {
                    if (line[start] == '{')
                    {
                        hasBracket = true;
                        break;
                    }
                }
                if (hasBracket)
                {
                    for (; end > 0; end--)
                    {
                        if (line[end - 1] == '}')
                        {
                            break;
                        }
                    }
                    line = line.Substring(start, end - start);
                }

                // start processing a new item

                GamePackIDEx packId = GamePackIDEx.NOTDEFINED;
                // Every field defaults to zero or empty, so an item line may leave out any key.
                short reservedValue = 0;
                ulong catalogGroupId = 0;
                ulong[] catalogGroupIds = null;
                uint remapId = 0;
                ulong instance = 0;
                uint type = 0;
                uint name = 0;
                uint desc = 0;
                List<ResourceKeyInstanceFirst> objectKeys = null;

                // Fields are split on commas and each one on its first colon. Keys are upper-cased
                // by ReadValue, so "p:" and "P:" both match, and a piece without a colon is
                // skipped.
                string[] values = TrimSide(line).Split(new char[] { ',' });
                for (int i = 0; i < values.Length; i++)
                {
                    string[] kv = ReadValue(values[i]);
                    if (kv.Length == 0) continue;
                    switch (kv[0])
                    {
                        case "P":
                        case "PACKID":
                            ParsePackId(kv[1], packs, packIds, ref packId);
                            break;
                        case "R":
                        case "RESERVED":
                            reservedValue = short.Parse(kv[1]);
                            break;
                        case "M":
                        case "REMAPID":
                            remapId = ParseUInt32(kv[1]);
                            break;
                        case "GROUPID":
                            catalogGroupId = ParseUInt64(kv[1]);
                            break;
                        case "G":
                        case "GROUPIDS":
                            // A G/GROUPIDS value in braces fills catalogGroupIds and turns this
                            // line into one item per group id. A plain number fills catalogGroupId
                            // instead.
                            ParseUInt64ValueOrArray(kv[1], ref catalogGroupId, ref catalogGroupIds);
                            break;
                        case "I":
                        case "ID":
                            instance = ParseUInt64(kv[1]);
                            break;
                        case "T":
                        case "TYPE":
                            type = ParseUInt32(kv[1]);
                            break;
                        case "N":
                        case "NAME":
                            name = ParseUInt32(kv[1]);
                            break;
                        case "D":
                        case "DESC":
                            desc = ParseUInt32(kv[1]);
                            break;
                        case "O":
                        case "OBJECTS":
                            // objectType is the section's OBJECTTYPE, or the default chosen at
                            // 343. Together with version it selects the key format.
                            objectKeys = ParseKeys(kv[1], objectType, version);
                            break;
                    }
                }
                // An item's own id is always included among its object keys. If no type was given,
                // the type comes from the section name. For example, "I:0x10" in a CAS section
                // with no O field gives a single key (0x10, CASPART, group 0).
                if (instance != 0)
                {
                    if (type == 0)
                    {
                        if (sectionName.StartsWith("CAS", StringComparison.InvariantCultureIgnoreCase))
                        {
                            type = Sims4.GameData.PackageHelper.FileTypes.CASPART;
                        }
                        else if (sectionName.StartsWith("BUY", StringComparison.InvariantCultureIgnoreCase))
                        {
                            type = Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG;
                        }
                    }
                    if (objectKeys == null)
                    {
                        objectKeys = new List<ResourceKeyInstanceFirst>(1) { new ResourceKeyInstanceFirst(instance, type, 0) };
                    }
                    else
                    {
                        // When explicit object keys exist, the id key is appended only if no
                        // listed key already has that instance.
                        bool found = false;
                        for (int i = 0; i < objectKeys.Count; i++)
                        {
                            if (objectKeys[i].Instance == instance)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            objectKeys.Add(new ResourceKeyInstanceFirst(instance, type, 0));
                        }
                    }
                }

                if (catalogGroupIds == null)
                {
                    result.Items.Add(new MtxItem(packId, reservedValue, catalogGroupId)
                    {
                        RemapId = remapId,
                        NameKey = new LocalizationKey(name),
                        DescriptionKey = new LocalizationKey(desc),
                        ObjectKeys = objectKeys
                    });
                }
                else
                {
                    // Each copy gets its own group id but takes the same objectKeys list object,
                    // so a later change to one copy's ObjectKeys is seen by all of them.
                    for (int i = 0; i < catalogGroupIds.Length; i++)
                    {
                        result.Items.Add(new MtxItem(packId, reservedValue, catalogGroupIds[i])
                        {
                            RemapId = remapId,
                            NameKey = new LocalizationKey(name),
                            DescriptionKey = new LocalizationKey(desc),
                            ObjectKeys = objectKeys
                        });
                    }
                }
            }

            // This is null at the end of the file, or the header that ended the section, so the
            // caller can dispatch it.
            lastLine = line;
            return result;
        }

        /// <summary>
        /// Removes one leading '{' and one trailing '}' independently and trims around them. "{1
        /// 2}" gives "1 2", "{1 2" gives "1 2", and "1 2}" gives "1 2". Null or empty input is
        /// returned as is.
        /// </summary>
        private static string TrimSide(string s)
        {
            if (s == null || s.Length == 0) return s;
            s = s.Trim();
            if ('{' == s[0])
            {
                if ('}' != s[s.Length - 1])
                {
                    return s.Substring(1).TrimStart();
                }
                return s.Substring(1, s.Length - 2).Trim();
            }
            else if ('}' == s[s.Length - 1])
            {
                return s.Substring(0, s.Length - 1).TrimEnd();
            }
            return s;
        }

        /// <summary>
        /// Splits only at the first colon and upper-cases the key. A line with no colon returns
        /// null, which ends the index loop in LoadFromText.
        /// </summary>
        private string[] ReadNextValue(StreamReader t, out string line)
        {
            line = t.ReadLine();
            string[] parts = line.Split(new char[] { ':' }, 2);
            if (parts.Length > 1)
            {
                parts[0] = parts[0].Trim().ToUpperInvariant();
                parts[1] = parts[1].Trim();
                return parts;
            }
            return null;
        }

        /// <summary>
        /// A colon at index 0, or no colon at all, yields an empty array, which callers treat as
        /// "no field". Otherwise the key is upper-cased and both parts are trimmed.
        /// </summary>
        private string[] ReadValue(string line)
        {
            if (line.IndexOf(':') > 0)
            {
                string[] parts = line.Split(new char[] { ':' }, 2);
                if (parts.Length != 0)
                {
                    parts[0] = parts[0].Trim().ToUpperInvariant();
                }
                if (parts.Length > 1)
                {
                    parts[1] = parts[1].Trim();
                }
                return parts;
            }
            return new string[0];
        }

        /// <summary>
        /// Resolution order: "0" is the default pack, then the index's PACKS (by name or id text),
        /// then installed packs by name, and finally GamePackIDEx.FromName.
        /// </summary>
        private static void ParsePackId(string s, Dictionary<string, PackData> packs, Dictionary<string, GamePackIDEx> allPacks, ref GamePackIDEx result)
        {
            if (s == "0")
            {
                result = new GamePackIDEx(default(GamePackID));
                return;
            }
            if (packs != null && packs.TryGetValue(s, out PackData pd))
            {
                result = new GamePackIDEx(pd.id, pd.name, pd.order);
                return;
            }
            if (!allPacks.TryGetValue(s, out result))
            {
                result = GamePackIDEx.FromName(s);
            }
        }

        /// <summary>
        /// Scans the characters until the first '0' character or the end. A '{' found before that
        /// marks an array. So "{0x1 0x2}" is an array, while "0x1F" stops at once on its leading
        /// '0' and is parsed as one number.
        /// </summary>
        private static void ParseUInt64ValueOrArray(string s, ref ulong result, ref ulong[] array)
        {
            int i = 0;
            if (s != null && s.Length > 0)
            {
                for (; i < s.Length && s[i] != '0'; i++)
                {
                    if (s[i] == '{')
                    {
                        array = ParseUInt64Array(s);
                        return;
                    }
                }
            }
            result = ParseUInt64(s);
        }

        /// <summary>
        /// Only a lowercase "0x" prefix selects hex, so "0x1A" gives 26. Any other text, "0X1A"
        /// included, goes to decimal parsing.
        /// </summary>
        private static ulong ParseUInt64(string s)
        {
            if (s.Length > 1 && s[0] == '0' && s[1] == 'x')
            {
                return ulong.Parse(s.Substring(2), NumberStyles.HexNumber);
            }
            return ulong.Parse(s);
        }

        private static uint ParseUInt32(string s)
        {
            if (s.Length > 1 && s[0] == '0' && s[1] == 'x')
            {
                return uint.Parse(s.Substring(2), NumberStyles.HexNumber);
            }
            return uint.Parse(s);
        }

        /// <summary>
        /// Strips the outer braces and splits on spaces. For example, "{0x1 22}" gives [1, 22].
        /// </summary>
        private static ulong[] ParseUInt64Array(string s)
        {
            string[] parts = TrimSide(s).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var list = new List<ulong>(parts.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                list.Add(ParseUInt64(parts[i]));
            }
            return list.ToArray();
        }

        /// <summary>
        /// From version 5, keys are separated by ';'. Each key is either a brace-wrapped compact
        /// group or "instance!group.type" with the group and type optional. For example,
        /// "0xA!0x5.0x3" gives instance 10, group 5 and type 3.
        /// </summary>
        private static List<ResourceKeyInstanceFirst> ParseKeys(string keys, uint defaultType, int version = 5)
        {
            if (version < 5)
            {
                return ParseKeysOld(keys, defaultType, version);
            }

            var keyset = TrimSide(keys).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // type is declared outside the loop, so a type given by one key carries over to later
            // keys that leave out ".type". Group resets to 0 for each key.
            uint type = defaultType;
            ulong instance;
            uint group;
            var result = new List<ResourceKeyInstanceFirst>(keyset.Length);
            for (int i = 0; i < keyset.Length; i++)
            {
                string key = keyset[i].Trim();
                if (key[0] == '{')
                {
                    ParseKeysCompact(result, TrimSide(key), defaultType, version);
                    continue;
                }
                int p = key.IndexOf('!');
                // The '.' is searched for only after the '!' when there is one. The instance then
                // ends at '!', or at '.', or at the end of the key.
                int q = key.IndexOf('.', p == -1 ? 0 : p + 1);
                instance = ParseUInt64(key.Substring(0, p == -1 ? (q == -1 ? key.Length : q) : p));
                if (p != -1)
                {
                    group = ParseUInt32(key.Substring(p + 1, (q == -1 ? key.Length : q) - (p + 1)));
                }
                else
                {
                    group = 0;
                }
                if (q != -1)
                {
                    type = ParseUInt32(key.Substring(q + 1));
                }
                result.Add(new ResourceKeyInstanceFirst(instance, type, group));
            }
            return result;
        }

        /// <summary>
        /// Handles "[inst inst ...]!group.type". Every listed instance gets the same group and
        /// type. For example, "[0x1 0x2]!0x5.0x3" adds (1,3,5) and (2,3,5). Input that does not
        /// start with '[', or has no ']', adds nothing.
        /// </summary>
        private static void ParseKeysCompact(List<ResourceKeyInstanceFirst> collection, string keys, uint defaultType, int version = 5)
        {
            if (keys[0] == '[')
            {
                int p = keys.IndexOf(']', 1);
                if (p == -1)
                {
                    return;
                }

                var instances = keys.Substring(1, p - 1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                ulong instance;
                // Unlike ParseKeys, a missing type here always means defaultType and never a type
                // taken from an earlier key.
                uint type = defaultType;
                uint group;
                string rest = keys.Substring(p + 1).Trim();
                int q = rest.IndexOf('!');
                int r = rest.IndexOf('.', q == -1 ? 0 : q + 1);
                if (q != -1)
                {
                    group = ParseUInt32(rest.Substring(q + 1, (r == -1 ? rest.Length : r) - (q + 1)));
                }
                else
                {
                    group = 0;
                }
                if (r != -1)
                {
                    type = ParseUInt32(rest.Substring(r + 1));
                }
                for (int i = 0; i < instances.Length; i++)
                {
                    instance = ParseUInt64(instances[i]);
                    collection.Add(new ResourceKeyInstanceFirst(instance, type, group));
                }
            }
        }

        private static List<ResourceKeyInstanceFirst> ParseKeysOld(
            string keys,
            uint defaultType,
            int version = 3)
        {
            // The compact-array form wins whenever it is detected. Otherwise version 4 uses
            // ParseKeysV3 and lower versions use ParseKeysV2.
            bool v4 = DetectCompactArray(keys, version);
            string[] entries = TrimSide(keys).Split(new char[] { ';' });
            if (v4)
            {
                return ParseKeysV4(entries, defaultType);
            }
            else if (version > 3)
            {
                return ParseKeysV3(entries, defaultType);
            }
            else
            {
                return ParseKeysV2(entries);
            }
        }

        /// <summary>
        /// Returns true only for version 3 or higher when the first two non-whitespace characters
        /// are both '{'. So " { {0x1-[2]}" is detected, while "{0x1-0x2}" is not, because its
        /// second non-whitespace character is '0'.
        /// </summary>
        private static bool DetectCompactArray(string keys, int version)
        {
            int start = -1;
            int end = -1;
            if (version >= 3)
            {
                for (int length = keys.Length, i = 0; i < length; i++)
                {
                    if (!char.IsWhiteSpace(keys[i]))
                    {
                        if (keys[i] != '{')
                        {
                            break;
                        }
                        if (start == -1)
                        {
                            start = i;
                        }
                        else if (end == -1)
                        {
                            end = i;
                            break;
                        }
                    }
                }
            }
            return end != -1;
        }

        /// <summary>
        /// Version 3 and older
        /// </summary>
        private static List<ResourceKeyInstanceFirst> ParseKeysV2(string[] array)
        {
            // Each entry is "instance-type-group" separated by dashes, with the later parts
            // optional. For example, "0x10-0x3-0x5" gives instance 16, type 3 and group 5, and
            // "0x10" alone gives type 0 and group 0.
            var result = new List<ResourceKeyInstanceFirst>(array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                string[] instanceSpec = array[i].Trim(new char[] { ' ' }).Split(new char[] { '-' });
                if (instanceSpec.Length > 0)
                {
                    ulong instance = ParseUInt64(instanceSpec[0]);
                    uint group;
                    uint type;
                    if (instanceSpec.Length > 1)
                    {
                        type = ParseUInt32(instanceSpec[1]);
                        group = ((instanceSpec.Length > 2) ? ParseUInt32(instanceSpec[2]) : 0);
                    }
                    else
                    {
                        type = 0;
                        group = 0;
                    }
                    result.Add(new ResourceKeyInstanceFirst(instance, type, group));
                }
            }
            return result;
        }

        /// <summary>
        /// Version 4
        /// </summary>
        private static List<ResourceKeyInstanceFirst> ParseKeysV3(string[] array, uint defaultType = 0)
        {
            var result = new List<ResourceKeyInstanceFirst>(array.Length);
            // With no default type, each entry needs a type, either as "type-instance" or as
            // "type-group-instance". Single-part entries are skipped. With a default type D,
            // "0x5-0x10" means group 5 and instance 16 with type D, and "0x10" means instance 16,
            // group 0 and type D.
            int expectedLength = defaultType == 0 ? 2 : 1;
            for (int i = 0; i < array.Length; i++)
            {
                string[] items = array[i].Trim(new char[] { ' ' }).Split(new char[] { '-' });
                if (items.Length < expectedLength)
                {
                    continue;
                }
                ulong instance;
                uint type;
                uint group;
                if (items.Length > 1)
                {
                    int index = 0;
                    type = ((expectedLength == 2 || defaultType == 0) ? ParseUInt32(items[index++]) : defaultType);
                    group = ((items.Length > expectedLength) ? ParseUInt32(items[index++]) : 0u);
                    instance = ParseUInt64(items[index]);
                }
                else
                {
                    type = defaultType;
                    group = 0;
                    instance = ParseUInt64(items[0]);
                }
                result.Add(new ResourceKeyInstanceFirst(instance, type, group));
            }
            return result;
        }

        /// <summary>
        /// Compact array format of versions 3 and 4
        /// </summary>
        private static List<ResourceKeyInstanceFirst> ParseKeysV4(string[] array, uint defaultType = 0)
        {
            int len = array.Length;
            var result = new List<ResourceKeyInstanceFirst>(len);
            // The parts are walked until one starts with '[' or '{', which holds the instance
            // array. With defaultType 0, "0x5-0x3-[0x1 0x2]" gives group 5, type 3 and instances 1
            // and 2. With a default type, the first part of "0x3-[0x1]" is read as the group.
            int expectedLength = defaultType == 0 ? 2 : 1;
            for (int i = 0; i < len; i++)
            {
                string[] items = TrimSide(array[i]).Split(new char[] { '-' });
                if (items.Length < expectedLength)
                {
                    continue;
                }
                uint type = 0;
                uint group = 0;
                int index = 0;
                if (items.Length > 1)
                {
                    for (; index < items.Length; index++)
                    {
                        if (items[index].Length > 0 && (items[index][0] == '[' || items[index][0] == '{'))
                        {
                            // instance array reached
                            break;
                        }
                        else if (index == 0 && items.Length > expectedLength)
                        {
                            // first value is the group
                            group = ParseUInt32(items[index]);
                        }
                        else if (type == 0)
                        {
                            type = ParseUInt32(items[index]);
                        }
                        else
                        {
                            // something wrong
                            index = -1;
                            break;
                        }
                    }
                }
                if (index != -1) // continue
                {
                    if (type == 0 && defaultType != 0)
                    {
                        // no type info, use the default type
                        type = defaultType;
                    }
                    // Brackets, braces, spaces and tabs are stripped from the ends, then the
                    // instances are split on whitespace. Every instance gets this entry's group
                    // and type.
                    var instances = items[index].Trim(new char[] { ' ', '\t', '[', ']', '{', '}' }).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int k = 0; k < instances.Length; k++)
                    {
                        result.Add(new ResourceKeyInstanceFirst(ParseUInt64(instances[k]), type, group));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Within each item collection of the catalog, compares each pair of items that have the
        /// same group id and share at least one object key, as compared by Intersect. Missing name,
        /// description and remap values are filled in from the other item. If the name or
        /// description keys still differ, both items are kept. Otherwise the item with the higher
        /// pack id, by the &gt;= comparison, keeps the other's extra keys and the other item is
        /// removed.
        /// </summary>
        public void RemoveDuplicates(MtxCatalog catalog)
        {
            foreach (var mic in catalog.All)
            {
                for (int i = 0; i < mic.Count; i++)
                {
                    var mi = mic.Items[i];
                    for (int j = i + 1; j < mic.Count; j++)
                    {
                        if (j == i) continue;

                        var ji = mic.Items[j];

                        // compare usable fields
                        if (mi.CatalogGroupId != ji.CatalogGroupId ||
                            !mi.ObjectKeys.Intersect(ji.ObjectKeys).Any())
                        {
                            continue; // not target at same index
                        }

                        // fill up empty localization key
                        if (mi.NameKey.Key != ji.NameKey.Key)
                        {
                            if (mi.NameKey.Key == 0)
                            {
                                mi.NameKey = ji.NameKey;
                            }
                            else if (ji.NameKey.Key == 0)
                            {
                                ji.NameKey = mi.NameKey;
                            }
                        }
                        if (mi.DescriptionKey.Key != ji.DescriptionKey.Key)
                        {
                            if (mi.DescriptionKey.Key == 0)
                            {
                                mi.DescriptionKey = ji.DescriptionKey;
                            }
                            else if (ji.DescriptionKey.Key == 0)
                            {
                                ji.DescriptionKey = mi.DescriptionKey;
                            }
                        }

                        // hard to process if item name key is different
                        // hard to process if item description key is different
                        if (mi.NameKey.Key != ji.NameKey.Key ||
                            mi.DescriptionKey.Key != ji.DescriptionKey.Key)
                        {
                            continue;
                        }

                        // fill empty remap id
                        if (mi.RemapId != ji.RemapId)
                        {
                            if (mi.RemapId == 0)
                            {
                                mi.RemapId = ji.RemapId;
                            }
                            else if (ji.RemapId == 0)
                            {
                                ji.RemapId = mi.RemapId;
                            }
                        }

                        // victim selection, with higher pack id as winner
                        if (mi.PackId >= ji.PackId)
                        {
                            // unique extended objects
                            var exts = ji.ObjectKeys.Except(mi.ObjectKeys);
                            mi.ObjectKeys.AddRange(exts);
                            mic.Items.RemoveAt(j--);
                            // On equal packs, mi may have gained keys that now overlap with items
                            // already passed over. i-- followed by break makes the outer loop
                            // revisit mi and compare it again from i+1.
                            if (mi.PackId == ji.PackId)
                            {
                                // re-check with new item.ObjectKeys, from the start of the inner loop
                                i--;
                                break;
                            }
                        }
                        else
                        {
                            // Here the later entry ji has the higher pack and wins, so mi is
                            // removed. Decrementing i makes the outer loop land on the item that
                            // shifted into slot i. The inner loop then ends, and the outer loop
                            // resumes with the new mi, so the surviving ji is compared again.
                            mic.Items.RemoveAt(i--);
                            break;
                        }
                    }
                }
            }
        }
    }
}
