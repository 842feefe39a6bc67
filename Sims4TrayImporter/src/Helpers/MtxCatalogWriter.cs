/*
 * Serializes catalogs of MtxItem entries into a compact binary layout, an INI-like text layout, a
 * full JSON-like layout or a per-pack minimal JSON-like layout. The catalogs are the CAS, BUY and
 * BUILD lists plus any extra named lists. The public Save overloads flatten an MtxCatalog into
 * three lists plus a name-to-list dictionary built by ConvertItemsToDictionary, then dispatch on
 * the requested format. Filename variants open the file, delegate to the matching stream variant
 * and then cut the file at the written position. Each stream writer shown here first reads the
 * creating application's version and the game's version for its header, and the binary and text
 * writers also add pack entries from PackInfo.GetPackInfos. Text-style output is built in a
 * StringBuilder and written as ASCII in one call, while binary output is built in a MemoryStream
 * and copied to the target at the end.
 */
using Sims4.Common.Enums;
using Sims4.GameData.Component.Keys;
using Sims4.GameInfo;
using Sims4TrayImporter.PackData;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Sims4TrayImporter.Helpers
{
    public sealed partial class MtxCatalogWriter
    {
        #region Constructors

        /// <summary>
        /// Leaves Options at the enum's zero value; AddItemsReadable treats an options value of 0
        /// as a request for single-letter key names.
        /// </summary>
        public MtxCatalogWriter()
        {
        }

        /// <summary>
        /// The options given here are read only by the filename overload of Save when writing Text
        /// output.
        /// </summary>
        public MtxCatalogWriter(
            MtxCatalogWriterOptions options)
        {
            Options = options;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Settable between calls; each filename Save in Text format reads its current value at
        /// that moment.
        /// </summary>
        public MtxCatalogWriterOptions Options { get; set; }


        #endregion

        #region Methods

        #region Original methods (obsolete)

        /// <summary>
        /// Legacy entry point: readable selects text output with default options, otherwise binary,
        /// and neither branch writes catalog.Others. A missing section reaches the writer as null,
        /// and the text writer reads Count on all three lists, so readable output needs all three
        /// sections present.
        /// </summary>
        [Obsolete()]
        public void Save(
            string filename,
            MtxCatalog catalog,
            bool readable)
        {
            if (readable)
            {
                SaveReadable(filename, catalog.CreateASim?.Items, catalog.BuyMode?.Items,
                             catalog.BuildMode?.Items, null, MtxCatalogWriterOptions.Default);
            }
            else
            {
                SaveBinary(filename, catalog.CreateASim?.Items, catalog.BuyMode?.Items,
                           catalog.BuildMode?.Items);
            }
        }

        /// <summary>
        /// Stream counterpart of the legacy overload with the same mapping; neither branch closes
        /// the caller's stream.
        /// </summary>
        [Obsolete()]
        public void Save(
            Stream stream,
            MtxCatalog catalog,
            bool readable)
        {
            if (readable)
            {
                SaveReadable(stream, catalog.CreateASim?.Items, catalog.BuyMode?.Items,
                             catalog.BuildMode?.Items, null, MtxCatalogWriterOptions.Default);
            }
            else
            {
                SaveBinary(stream, catalog.CreateASim?.Items, catalog.BuyMode?.Items,
                           catalog.BuildMode?.Items);
            }
        }


        #endregion

        #region New methods

        /// <summary>
        /// Unknown enum values fall through to Text. Extra collections in catalog.Others become a
        /// name-keyed dictionary (or null when there are none), and the Text branch is the only one
        /// that passes the Options property.
        /// </summary>
        public void Save(
            string filename,
            MtxCatalog catalog,
            MtxCatalogFormat format = MtxCatalogFormat.Text)
        {
            switch (format)
            {
            case MtxCatalogFormat.Binary:
                SaveBinary(
                    filename,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others));
                break;

            case MtxCatalogFormat.BinaryProto:
                SaveProto(
                    filename,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others));
                break;

            case MtxCatalogFormat.Json:
                SaveJSON(
                    filename,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others));
                break;

            case MtxCatalogFormat.JsonMinimal:
                SaveJSONMini(
                    filename,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others));
                break;

            case MtxCatalogFormat.Text:
            default:
                SaveReadable(
                    filename,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others),
                    Options);
                break;
            }
        }

        /// <summary>
        /// Same dispatch as the filename overload, but Text output here uses
        /// MtxCatalogWriterOptions.Default rather than the Options property; the binary, text and
        /// JSON writers write at the stream's current position and leave it open.
        /// </summary>
        public void Save(
            Stream stream,
            MtxCatalog catalog,
            MtxCatalogFormat format = MtxCatalogFormat.Text)
        {
            switch (format)
            {
            case MtxCatalogFormat.Binary:
                SaveBinary(
                    stream,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others));
                break;

            case MtxCatalogFormat.BinaryProto:
                SaveProto(
                    stream,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others));
                break;

            case MtxCatalogFormat.Json:
                SaveJSON(
                    stream,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others));
                break;

            case MtxCatalogFormat.JsonMinimal:
                SaveJSONMini(
                    stream,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others));
                break;

            case MtxCatalogFormat.Text:
            default:
                SaveReadable(
                    stream,
                    catalog.CreateASim?.Items,
                    catalog.BuyMode?.Items,
                    catalog.BuildMode?.Items,
                    ConvertItemsToDictionary(catalog.Others),
                    MtxCatalogWriterOptions.Default);
                break;
            }
        }
        #endregion
        #region Support stuff

        /// <summary>
        /// Returns null for a null or empty list, so the writers skip the extra-catalog step
        /// entirely. Each collection's Name becomes the key, and duplicate names overwrite, so the
        /// last collection with a given name wins.
        /// </summary>
        private Dictionary<string, List<MtxItem>> ConvertItemsToDictionary(
            List<MtxItemCollection> items)
        {
            if (items != null && items.Count > 0)
            {
                var results = new Dictionary<string, List<MtxItem>>(items.Count);
                var index   = 1;

                foreach (var cata in items)
                {
                    // The counter advances only for unnamed collections, so if the first and third
                    // of three collections have no Name they become "UNNAMED1 Catalog" and
                    // "UNNAMED2 Catalog".
                    results[cata.Name ?? string.Format("UNNAMED{0} Catalog", index++)] = cata.Items;
                }

                return results;
            }

            return null;
        }

        /// <summary>
        /// Filename wrapper for the binary writer; File.OpenWrite opens an existing file at offset
        /// 0 or creates a new one.
        /// </summary>
        private void SaveBinary(
            string filename,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null)
        {
            using (var stream = File.OpenWrite(filename))
            {
                SaveBinary(stream, casParts, buyParts, buildParts, otherParts);

                // File.OpenWrite does not truncate, so SetLength(Position) drops leftover bytes
                // from a longer previous file; if trimming throws, the exception is swallowed and
                // the old tail stays.
                try { stream.SetLength(stream.Position); } catch { }
            }
        }

        private void SaveReadable(
            string filename,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null,
            MtxCatalogWriterOptions options = MtxCatalogWriterOptions.Default)
        {
            using (var stream = File.OpenWrite(filename))
            {
                SaveReadable(stream, casParts, buyParts, buildParts, otherParts, options);

                // Same truncation after the text is written, so a shorter catalog does not leave
                // trailing text from an older file.
                try { stream.SetLength(stream.Position); } catch { }
            }
        }

        private void SaveProto(
            string filename,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null)
        {
            using (var stream = File.OpenWrite(filename))
            {
                SaveProto(stream, casParts, buyParts, buildParts, otherParts);

                // Trims the file to the bytes just written, as the other filename wrappers do.
                try { stream.SetLength(stream.Position); } catch { }
            }
        }

        private void SaveJSON(
            string filename,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null)
        {
            using (var stream = File.OpenWrite(filename))
            {
                SaveJSON(stream, casParts, buyParts, buildParts, otherParts);

                // Trims stale bytes beyond the new JSON content; a failure here is ignored.
                try { stream.SetLength(stream.Position); } catch { }
            }
        }

        /// <summary>
        /// Layout: format byte 7, four app version bytes, four game version bytes, the pack block,
        /// one reserved zero byte, then for each catalog a length-prefixed name, six header bytes
        /// and an optimized item block. Null lists are written as empty catalogs rather than
        /// skipped.
        /// </summary>
        private void SaveBinary(
            Stream stream,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null)
        {
            var appVersion  = ReadAppVersion();
            var gameVersion = ReadGameVersion();

            // The whole file is assembled in memory first, so the target stream receives nothing
            // if an exception is thrown while encoding; 128 is only the starting capacity.
            using (var memory = new MemoryStream(128))
            using (var writer = new BinaryWriter(memory))
            {
                writer.Write((byte) 7);     // 0:uint8        - File format version (Always 7)
                // Each Version component is narrowed to one byte, keeping its low 8 bits under the
                // default unchecked context; an undefined component such as Build in Version 1.2
                // is -1 and becomes 255.
                writer.Write((byte)appVersion.Major); // 1:uint8  - Creator app version (Major version number)
                writer.Write((byte)appVersion.Minor); // 2:uint8  - Creator app version (Minor version number)
                writer.Write((byte)appVersion.Build); // 3:uint8  - Creator app version (Build/minor version number)
                writer.Write((byte)appVersion.Revision); // 4:uint8  - Creator app version (Revision number)
                writer.Write((byte)gameVersion.Major); // 5:uint8   - Game version (Major version number)
                writer.Write((byte)gameVersion.Minor); // 6:uint8 - Game version (Minor version number)
                writer.Write((byte)gameVersion.Build); // 7:uint8  - Game version (Build version number)
                writer.Write((byte)gameVersion.Revision); // 8:uint8           - Game version (Revision number)

                // The pack block sits between the version bytes and the reserved byte, so a reader
                // has to parse it before it can reach the catalogs.
                AppendPacksBinary(writer);

                writer.Write((byte)0);      // Reserved

                // Without extras the three fixed catalogs are used as they are. With extras the
                // array is sized 3 + count and filled below, keeping CAS, BUY and BUILD at indexes
                // 0 to 2 and placing the extras after them in dictionary enumeration order.
                var catalogs = otherParts == null ? new[] {
                                               new KeyValuePair<string, List<MtxItem>>("CAS Catalog", casParts),
                                               new KeyValuePair<string, List<MtxItem>>("BUY Catalog", buyParts),
                                               new KeyValuePair<string, List<MtxItem>>("BUILD Catalog", buildParts)
                                           } : new KeyValuePair<string, List<MtxItem>>[3 + otherParts.Count];

                if (otherParts != null)
                {
                    catalogs[0] = new KeyValuePair<string, List<MtxItem>>("CAS Catalog",   casParts);
                    catalogs[1] = new KeyValuePair<string, List<MtxItem>>("BUY Catalog",   buyParts);
                    catalogs[2] = new KeyValuePair<string, List<MtxItem>>("BUILD Catalog", buildParts);

                    int otherIndex = 0;
                    foreach (var cata in otherParts)
                    {
                        catalogs[3 + otherIndex++] = new KeyValuePair<string, List<MtxItem>>(cata.Key, cata.Value);
                    }
                }

                for (int index = 0; index < catalogs.Length; index++)
                {
                    // BinaryWriter.Write(string) emits a 7-bit-encoded length and then the UTF-8
                    // bytes, so each catalog name is self-delimiting.
                    writer.Write(catalogs[index].Key);  // CAS/BUY/BUILD Catalog
                    writer.Write((byte) 7);             // 0:UInt8   - Catalog version (Always 7)
                    writer.Write((byte)gameVersion.Major); // 1:UInt8 - Game version number (Major version number)
                    writer.Write((byte)gameVersion.Minor); // 2:UInt8 - Game version number (Minor version number)
                    writer.Write((byte)gameVersion.Build); // 3:UInt8 - Game version number (Build version number)
                    writer.Write((byte)gameVersion.Revision); // 4:UInt8 - Game version number (Revision number)
                    writer.Write((byte)0);              // 5:UInt8 - (Reserved - Value is 0)

                    // A null list becomes an empty block that still writes zero counts for the
                    // type table, the group table and the items.
                    AddItemsBinaryOptimized(writer, catalogs[index].Value ?? new List<MtxItem>());
                }

                // CopyTo reads from the current position, which is at the end after writing, so
                // the buffer is rewound first.
                memory.Position = 0L;
                memory.CopyTo(stream);
            }
        }

        /// <summary>
        /// casParts, buyParts and buildParts must be non-null because their Count is read directly.
        /// Each section is a bracketed header followed by Version, Count, GameVersion and Reserved
        /// lines. CAS and BUY also get an ObjectType line, and then an Items line is followed by
        /// one line per item or per pack group.
        /// </summary>
        private void SaveReadable(
            Stream stream,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null,
            MtxCatalogWriterOptions options = MtxCatalogWriterOptions.Default)
        {
            var appVersion  = ReadAppVersion();
            var gameVersion = ReadGameVersion();

            var sb = new StringBuilder();
            // The index header carries the format version, then the app and game versions as
            // dotted strings, then the Packs line.
            sb.AppendLine("[CatalogIndex]");
            // [CatalogIndex]
            // Version     :  -uint8:7-
            sb.AppendLine("Version     :  " + 7);

            // AppVersion  :  -string-
            sb.AppendLine("AppVersion  :  " + appVersion);

            // GameVersion :  -string-
            sb.AppendLine("GameVersion :  " + gameVersion);

            // Adds no Packs line if PackInfo.GetPackInfos throws.
            AppendPacksReadable(sb);
            sb.AppendLine();

            sb.AppendLine("[CAS Catalog]");
            // Version     :  -uint8:7-
            sb.AppendLine("Version     :  " + 7);

            // Count       :  -uint32-
            sb.AppendLine("Count       :  " + casParts.Count);

            // GameVersion :  -string-
            sb.AppendLine("GameVersion :  " + gameVersion);

            // Reserved    :  -uint8-
            sb.AppendLine("Reserved    :  " + "0");

            // ObjectType  :  -uint32-
            sb.AppendLine("ObjectType  :  0x" + Sims4.GameData.PackageHelper.FileTypes.CASPART.ToString("X8"));

            // Items
            sb.AppendLine("Items");
            // Without LightWeight every CAS item goes through the full per-item writer; with it,
            // simple items collapse into one line per pack. CASPART is passed as the implied type,
            // so keys of that type drop their type suffix.
            if ((options & MtxCatalogWriterOptions.LightWeight) == 0)
                AddItemsReadable(sb, casParts, Sims4.GameData.PackageHelper.FileTypes.CASPART, options);
            else
                AddItemsReadableCompressGroups(sb, casParts, Sims4.GameData.PackageHelper.FileTypes.CASPART, options);

            sb.AppendLine();
            sb.AppendLine("[BUY Catalog]");
            // Version     :  -uint8:7-
            sb.AppendLine("Version     :  " + 7);

            // Count       :  -uint32-
            sb.AppendLine("Count       :  " + buyParts.Count);

            // GameVersion :  -string-
            sb.AppendLine("GameVersion :  " + gameVersion);

            // Reserved    :  -uint16-
            sb.AppendLine("Reserved    :  " + "0");

            // ObjectType  :  -uint32-
            sb.AppendLine("ObjectType  :  0x" + Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG.ToString("X8"));

            // Items
            sb.AppendLine("Items");
            // BUY keys use OBJCATALOG as the implied type in KeysToString, so keys of exactly that
            // type are written without a .type suffix.
            if ((options & MtxCatalogWriterOptions.LightWeight) == 0)
                AddItemsReadable(sb, buyParts, Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG, options);
            else
                AddItemsReadableCompressGroups(sb, buyParts, Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG, options);

            sb.AppendLine();
            sb.AppendLine("[BUILD Catalog]");
            // Version     :  -uint8:7-
            sb.AppendLine("Version     :  " + 7);

            // Count       :  -uint32-
            sb.AppendLine("Count       :  " + buildParts.Count);

            // GameVersion :  -string-
            sb.AppendLine("GameVersion :  " + gameVersion);

            // Reserved    :  -uint8-
            sb.AppendLine("Reserved    :  " + "0");

            // Items
            sb.AppendLine("Items");
            // BUILD has no implied type (0), so every object key written here carries its type
            // suffix.
            if ((options & MtxCatalogWriterOptions.LightWeight) == 0)
                AddItemsReadable(sb, buildParts, 0U, options);
            else
                AddItemsReadableCompressGroups(sb, buildParts, 0U, options);

            sb.AppendLine();

            // Extra custom stuff for catalogs
            if (otherParts != null)
            {
                // Extra catalogs with a null list are skipped. Those present always go through the
                // grouping writer, whatever the options, with no implied object type.
                foreach (var cata in otherParts)
                {
                    if (cata.Value != null)
                    {
                        sb.AppendLine("[" + cata.Key + "]");
                        // Version     :  -uint8:7-
                        sb.AppendLine("Version     :  " + 7);

                        // Count       :  -uint32-
                        sb.AppendLine("Count       :  " + cata.Value.Count);

                        // GameVersion :  -string-
                        sb.AppendLine("GameVersion :  " + gameVersion);

                        // Reserved    :  -uint16-
                        sb.AppendLine("Reserved    :  " + "0");

                        // Items
                        sb.AppendLine("Items");
                        AddItemsReadableCompressGroups(sb, cata.Value, 0U, options);
                        sb.AppendLine();
                    }
                }
            }

            // Encoding.ASCII replaces any character outside 7-bit ASCII, for example in a catalog
            // name, with '?'. leaveOpen true keeps the caller's stream open after the writer is
            // disposed and flushed.
            using (var writer = new StreamWriter(stream, Encoding.ASCII, 4096, true))
                writer.Write(sb.ToString());
        }

        /// <summary>
        /// The three fixed catalogs and any extras are nested inside the CatalogIndex object. Every
        /// property, including the last one in each object, is followed by a comma, and catalog
        /// versions here are 2 rather than the index's 7. The three fixed lists must be non-null
        /// because Count is read.
        /// </summary>
        private void SaveJSON(
            Stream stream,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null)
        {
            var appVersion  = ReadAppVersion();
            var gameVersion = ReadGameVersion();

            var sb = new StringBuilder();
            sb.AppendLine("{");
            sb.AppendLine("\t\"CatalogIndex\": {");
            AppendJSONNode(sb, 2, "Version", 7);
            // A Version is not a string, so AppendJSONNode appends it unquoted through ToString,
            // producing text such as 1.2.3.4.
            AppendJSONNode(sb, 2, "AppVersion", appVersion);
            AppendJSONNode(sb, 2, "GameVersion", gameVersion);
            sb.AppendLine();
            sb.AppendLine("\t\t\"CAS Catalog\": {");
            AppendJSONNode(sb, 3, "Version", 0x2);
            AppendJSONNode(sb, 3, "Count", casParts.Count);
            AppendJSONNode(sb, 3, "GameVersion", gameVersion);
            AppendJSONNode(sb, 3, "Reserved", 0);
            sb.AppendLine("\t\t\t\"Items\": [");
            AddJSONItems(sb, 4, casParts);
            sb.AppendLine("\t\t\t],");
            sb.AppendLine("\t\t},");
            sb.AppendLine();
            sb.AppendLine("\t\t\"BUY Catalog\": {");
            AppendJSONNode(sb, 3, "Version", 0x2);
            AppendJSONNode(sb, 3, "Count", buyParts.Count);
            AppendJSONNode(sb, 3, "GameVersion", gameVersion);
            AppendJSONNode(sb, 3, "Reserved", 0);
            sb.AppendLine("\t\t\t\"Items\": [");
            AddJSONItems(sb, 4, buyParts);
            sb.AppendLine("\t\t\t],");
            sb.AppendLine("\t\t},");
            sb.AppendLine();
            sb.AppendLine("\t\t\"BUILD Catalog\": {");
            AppendJSONNode(sb, 3, "Version", 0x2);
            AppendJSONNode(sb, 3, "Count", buildParts.Count);
            AppendJSONNode(sb, 3, "GameVersion", gameVersion);
            AppendJSONNode(sb, 3, "Reserved", 0);
            sb.AppendLine("\t\t\t\"Items\": [");
            AddJSONItems(sb, 4, buildParts);
            sb.AppendLine("\t\t\t],");
            sb.AppendLine("\t\t},");
            if (otherParts != null)
            {
                // Extra custom stuff for catalogs
                foreach (var cata in otherParts)
                {
                    // Null extra lists are skipped here, while SaveJSONMini writes them as empty
                    // arrays.
                    if (cata.Value == null)
                        continue;
                    sb.AppendLine();
                    sb.AppendLine("\t\t\"" + cata.Key + "\": {");
                    AppendJSONNode(sb, 3, "Version", 0x2);
                    AppendJSONNode(sb, 3, "Count", cata.Value.Count);
                    AppendJSONNode(sb, 3, "GameVersion", gameVersion);
                    AppendJSONNode(sb, 3, "Reserved", 0);
                    sb.AppendLine("\t\t\t\"Items\": [");
                    AddJSONItems(sb, 4, cata.Value);
                    sb.AppendLine("\t\t\t],");
                    sb.AppendLine("\t\t},");
                }
            }
            sb.AppendLine("\t}");
            sb.AppendLine("}");

            using (var writer = new StreamWriter(stream, Encoding.ASCII, 4096, true))
                writer.Write(sb.ToString());
        }

        #endregion
        #region Support methods

        /// <summary>
        /// Each pack with a four-character name and an id other than -1 becomes
        /// name:id:releaseOrder, sorted by name and comma-joined inside braces, for example {
        /// ABCD:5:2,WXYZ:7:3 }.
        /// </summary>
        private StringBuilder AppendPacksReadable(StringBuilder sb)
        {
            try
            {
                var packs = PackInfo.GetPackInfos()
                    .Where(k => k.packName != null && k.packName.Length == 4 && (int)k.PackId != -1)
                    .OrderBy(k => k.packName)
                    .Select(k => string.Concat(k.packName, ":", (int)k.PackId, ":", k.ReleaseOrder));
                sb.Append("Packs       :  ").Append("{ ").AppendLine(string.Join(",", packs) + " }");
            }
            catch {}

            return sb;
        }

        /// <summary>
        /// Writes a one-byte count, then for each pack its length-prefixed name and its id and
        /// release order as signed bytes, using the same filter and order as AppendPacksReadable.
        /// ToArray runs the whole query before anything is written, so a failure there leaves no
        /// bytes at all, not even the count.
        /// </summary>
        private BinaryWriter AppendPacksBinary(BinaryWriter w)
        {
            try
            {
                var packs = PackInfo.GetPackInfos()
                    .Where(k => k.packName != null && k.packName.Length == 4 && (int)k.PackId != -1)
                    .OrderBy(k => k.packName)
                    .ToArray();

                w.Write((byte) packs.Length);
                foreach (var pack in packs)
                {
                    w.Write(pack.packName ?? "");
                    w.Write((sbyte)(int) pack.PackId);
                    w.Write((sbyte) pack.ReleaseOrder);
                }
            }
            catch {}
            
            return w;
        }

        /// <summary>
        /// Writes one indented line of the form "name": value, followed by a comma and a line
        /// break. Strings are quoted unless raw is set, floats and doubles use en-US formatting
        /// with one decimal (2 becomes 2.0, 2.36 becomes 2.4), and anything else is appended
        /// through ToString.
        /// </summary>
        private StringBuilder AppendJSONNode(
            StringBuilder sb,
            int indent,
            string name,
            object value,
            bool raw = false)
        {
            sb.Append('\t', indent).Append('"').Append(name).Append("\": ");
            if (value is string)
            {
                if (raw)
                    sb.Append(value);
                else
                    sb.Append('"').Append(value).Append('"');
            }
            else if (value is float || value is double)
            {
                sb.AppendFormat(CultureInfo.GetCultureInfo("en-US"), "{0:0.0}", value);
            }
            else
            {
                sb.Append(value);
            }
            sb.Append(',').AppendLine();

            return sb;
        }

        /// <summary>
        /// Writes each item on one line inside braces, using AddJSONItem so uint and ulong fields
        /// appear as lowercase hex with at least 8 digits. PackName is the enum text of PackId.
        /// RemapId, Name and Desc appear only when set, Objects only when the list has entries, and
        /// empty keys inside Objects are skipped.
        /// </summary>
        private void AddJSONItems(StringBuilder sb, int indent, IEnumerable<MtxItem> items)
        {
            foreach (var item in items)
            {
                sb.Append('\t', indent).Append("{ ");
                AddJSONItem(sb, 0, "PackId", (int)item.PackId);
                AddJSONItem(sb, 0, "PackName", item.PackId.ToString());
                AddJSONItem(sb, 0, "Reserved", item.Reserved);
                if (item.RemapId != 0U)
                    AddJSONItem(sb, 0, "RemapId", item.RemapId);

                AddJSONItem(sb, 0, "GroupId", item.CatalogGroupId);
                if (!item.NameKey.IsEmpty)
                    AddJSONItem(sb, 0, "Name", item.NameKey.Key);
                if (!item.DescriptionKey.IsEmpty)
                    AddJSONItem(sb, 0, "Desc", item.DescriptionKey.Key);

                if (item.ObjectKeys != null && item.ObjectKeys.Count > 0)
                {
                    sb.Append("\"Objects\": [ ");
                    foreach (var resKey in item.ObjectKeys)
                    {
                        if (!resKey.IsEmpty)
                        {
                            sb.Append("{ ");
                            AddJSONItem(sb, 0, "T", resKey.Type);
                            AddJSONItem(sb, 0, "G", resKey.Group);
                            AddJSONItem(sb, 0, "I", resKey.Instance);
                            sb.Append("}, ");
                        }
                    }
                    sb.Append("],");
                }
                sb.Append(" },").AppendLine();
            }
        }
        /// <summary>
        /// Produces one line per pack listing the distinct catalog group ids and nonzero remap ids
        /// of its items in ascending order; all other item data is left out.
        /// </summary>
        private void AddJSONItemsMini(StringBuilder sb, int indent, IEnumerable<MtxItem> items)
        {
            // SortedDictionary makes the output order follow the pack id.
            var groupedDict = new SortedDictionary<GamePackID, ulong[]>();
            // Group items by PackId
            foreach (var group in items.GroupBy(k => k.PackId))
            {
                var ids = new List<ulong>();
                foreach (var item in group)
                {
                    // CatalogGroupId is added even when it is 0, while RemapId is added only when
                    // nonzero.
                    if (!ids.Contains(item.CatalogGroupId))
                        ids.Add(item.CatalogGroupId);
                    if (item.RemapId != 0 && !ids.Contains(item.RemapId))
                        ids.Add(item.RemapId);
                }

                // Sort all ids
                ids.Sort();
                // The key is converted to GamePackID; two source keys that convert to the same
                // GamePackID would replace each other's entry.
                groupedDict[(GamePackID) group.Key] = ids.Distinct().ToArray();
            }

            foreach (var group in groupedDict)
            {
                // Only ids that fit in 32 bits are written, and a pack with none of them gets no
                // line. Ids above int.MaxValue are written as quoted strings, so 0x1234 appears as
                // 0x00001234 but 0x80000000 as "0x80000000".
                var shortids = group.Value.Where(k => k <= uint.MaxValue);
                if (shortids.Any())
                {
                    sb.Append('\t', indent).Append("{ ");
                    AddJSONItem(sb, 0, "PackId", (int)group.Key);
                    AddJSONItem(sb, 0, "Pack", group.Key.ToString());
                    AddJSONItem(sb, 0, "Items", string.Format("[ {0} ]", string.Join(", ", shortids.Select(k => k > int.MaxValue ? string.Format("\"0x{0:x8}\"", k) : string.Format("0x{0:x8}", k))).TrimEnd(',', ' ')), raw: true);
                    // AddJSONItem leaves a trailing ", " after Items; this loop strips trailing
                    // spaces and commas before the object is closed with " },".
                    while (sb[sb.Length - 1] == ' ' || sb[sb.Length - 1] == ',')
                        sb.Remove(sb.Length - 1, 1);
                    sb.Append(" },").AppendLine();
                }
            }
        }

        /// <summary>
        /// Appends "name": value followed by ", " with no line break. uint and ulong values become
        /// 0x plus hex in the given format, x8 by default (lowercase, at least 8 digits), so 26
        /// becomes 0x0000001a and a value wider than 32 bits keeps all its digits.
        /// </summary>
        private StringBuilder AddJSONItem(
            StringBuilder sb,
            int indent,
            string name,
            object value,
            string format = null,
            bool raw = false)
        {
            sb.Append("\"").Append(name).Append("\": ");
            if (value is string)
            {
                if (raw)
                    sb.Append(value);
                else
                    sb.Append('"').Append(value).Append('"');
            }
            else if (value is ulong)
            {
                sb.AppendFormat("0x{0:" + (format ?? "x8") + "}", (ulong) value);
            }
            else if (value is uint)
            {
                sb.AppendFormat("0x{0:" + (format ?? "x8") + "}", (uint) value);
            }
            else
            {
                sb.Append(value);
            }
            sb.Append(", ");

            return sb;
        }

        /// <summary>
        /// Filename wrapper for the minimal JSON writer, opened at offset 0 like the others.
        /// </summary>
        private void SaveJSONMini(
            string filename,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null)
        {
            using (var stream = File.OpenWrite(filename))
            {
                SaveJSONMini(stream, casParts, buyParts, buildParts, otherParts);

                // Cuts off any bytes a previous, longer file left beyond the new content.
                try { stream.SetLength(stream.Position); } catch { }
            }
        }

        /// <summary>
        /// Writes a Catalog object with version data, then top-level CAS, BUY and BUILD arrays and
        /// one array per extra catalog, each built by AddJSONItemsMini. The fixed lists must be
        /// non-null since GroupBy enumerates them, and a null extra list becomes an empty array.
        /// </summary>
        private void SaveJSONMini(
            Stream stream,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null)
        {
            var appVersion  = ReadAppVersion();
            var gameVersion = ReadGameVersion();

            var sb = new StringBuilder();
            sb.AppendLine("{");
            sb.AppendLine("\t\"Catalog\":{");
            AppendJSONNode(sb, 2, "Version", 7);
            AppendJSONNode(sb, 2, "AppVersion", appVersion);
            AppendJSONNode(sb, 2, "GameVersion", gameVersion);
            sb.AppendLine("\t},");
            sb.AppendLine("\t\"CAS\":[");
            AddJSONItemsMini(sb, 2, casParts);
            sb.AppendLine("\t],");
            sb.AppendLine("\t\"BUY\":[");
            AddJSONItemsMini(sb, 2, buyParts);
            sb.AppendLine("\t],");
            sb.AppendLine("\t\"BUILD\":[");
            AddJSONItemsMini(sb, 2, buildParts);
            sb.AppendLine("\t],");
            if (otherParts != null)
            {
                // Extra custom stuff for catalogs
                foreach (var cata in otherParts)
                {
                    sb.AppendLine("\t\"" + cata.Key + "\":[");
                    AddJSONItemsMini(sb, 2, cata.Value ?? new List<MtxItem>());
                    sb.AppendLine("\t],");
                }
            }
            sb.AppendLine("}");

            using (var writer = new StreamWriter(stream, Encoding.ASCII, 4096, true))
                writer.Write(sb.ToString());
        }

        /// <summary>
        /// The int and long overloads reinterpret the bits as unsigned, so negative values encode
        /// at full length: -1 as a uint takes five bytes, FF FF FF FF 0F.
        /// </summary>
        private byte[] VarIntToBytes(byte[] buffer, int value)    => VarIntToBytes(buffer, (uint) value);
        private byte[] VarIntToBytes(byte[] buffer, int value, out int length) => VarIntToBytes(buffer, (uint) value, out length);
        /// <summary>
        /// Encodes into buffer and returns a new array trimmed to the encoded length; only a
        /// 10-byte encoding returns buffer itself, and a uint never needs more than five bytes.
        /// </summary>
        private byte[] VarIntToBytes(byte[] buffer, uint value)
        {
            VarIntToBytes(buffer, value, out var length);

            if (length < 10)
            {
                var result = new byte[length];
                System.Buffer.BlockCopy(buffer, 0, result, 0, length);
                return result;
            }
            return buffer;
        }

        /// <summary>
        /// Unsigned LEB128-style varint with 7 bits per byte, least significant group first, and
        /// the high bit set on every byte except the last. 300 (0x12C) becomes 0xAC 0x02. buffer
        /// needs at least 5 bytes, and length reports how many were written.
        /// </summary>
        private byte[] VarIntToBytes(byte[] buffer, uint value, out int length)
        {
            length = 0;

            var val = (ulong) value;
            for (; val >= 0x80UL; val >>= 7)
                buffer[length++] = (byte) (val | 0x80UL);

            buffer[length++] = (byte) val;
            return buffer;
        }


        private byte[] VarIntToBytes(byte[] buffer, long value)    => VarIntToBytes(buffer, (ulong) value);
        private byte[] VarIntToBytes(byte[] buffer, long value, out int length) => VarIntToBytes(buffer, (ulong) value, out length);
        /// <summary>
        /// Trims as the uint form does; ulong.MaxValue needs all 10 bytes, in which case buffer
        /// itself is returned.
        /// </summary>
        private byte[] VarIntToBytes(byte[] buffer, ulong value)
        {
            VarIntToBytes(buffer, value, out var length);

            if (length < 10)
            {
                var result = new byte[length];
                System.Buffer.BlockCopy(buffer, 0, result, 0, length);
                return result;
            }
            return buffer;
        }

        /// <summary>
        /// Same encoding for 64-bit values, which can take up to 10 bytes, so buffer must be at
        /// least that long.
        /// </summary>
        private byte[] VarIntToBytes(byte[] buffer, ulong value, out int length)
        {
            length = 0;

            var val = value;
            for (; val >= 0x80UL; val >>= 7)
                buffer[length++] = (byte) (val | 0x80UL);

            buffer[length++] = (byte) val;
            return buffer;
        }

        /// <summary>
        /// These write the varint bytes straight from the shared buffer using the reported length,
        /// without the trimmed copy; the long and ulong forms need a 10-byte buffer.
        /// </summary>
        private void Write(BinaryWriter w, byte[] buffer, int value)    => w.Write(VarIntToBytes(buffer, (uint) value, out var length), 0, length);
        private void Write(BinaryWriter w, byte[] buffer, uint value)   => w.Write(VarIntToBytes(buffer, value, out var length), 0, length);
        private void Write(BinaryWriter w, byte[] buffer, long value)   => w.Write(VarIntToBytes(buffer, (ulong) value, out var length), 0, length);
        private void Write(BinaryWriter w, byte[] buffer, ulong value)  => w.Write(VarIntToBytes(buffer, value, out var length), 0, length);

        /// <summary>
        /// Writes one line per item in the form - [] { key:value, ... }. CompactValues or
        /// LightWeight drop the hex zero padding, and names are single letters unless
        /// NoCompactNames is set. With compact names and values, an item whose only set field is
        /// group 0x1234 prints - [] { P:&lt;pack&gt;, G:0x1234 }, where &lt;pack&gt; is the pack's
        /// text.
        /// </summary>
        private void AddItemsReadable(
            StringBuilder sb,
            IEnumerable<MtxItem> items,
            uint objectType = 0U,
            MtxCatalogWriterOptions options = MtxCatalogWriterOptions.Default)
        {
            var compactvalues = (options & (MtxCatalogWriterOptions.CompactValues | MtxCatalogWriterOptions.LightWeight)) != 0;
            var compactnames  = options == 0 || (options & MtxCatalogWriterOptions.NoCompactNames) == 0;
            // The long and short arrays share index positions, which the lines below use directly:
            // 0 pack, 1 reserved, 2 remap, 3 group, 4 group list, 7 name, 8 desc, 9 objects.
            var keynames      = !compactnames
                ? new[] { "PackId", "Reserved", "RemapId", "GroupId", "GroupIds", "Id", "Type", "Name", "Desc", "Objects" }
                : new[] { "P", "R", "M", "G", "G", "I", "T", "N", "D", "O" };
            var valueseparator = !compactnames ? ": " : ":";

            foreach (var item in items)
            {
                sb.Append("- [] { ");
                sb.Append(keynames[0]).Append(valueseparator)
                  .Append(ValueFullOrCompact(item.PackId, compactvalues));
                // EmptyValues forces Reserved (and GroupId below) out even when zero, while a zero
                // RemapId is always omitted.
                if (item.Reserved != 0 || (options & MtxCatalogWriterOptions.EmptyValues) != 0)
                    sb.Append(", ").Append(keynames[1]).Append(valueseparator).Append(item.Reserved);

                if (item.RemapId != 0U)
                    sb.Append(", ").Append(keynames[2]).Append(valueseparator)
                      .Append(ValueFullOrCompact(item.RemapId, compactvalues));

                if (item.CatalogGroupId != 0UL || (options & MtxCatalogWriterOptions.EmptyValues) != 0)
                    sb.Append(", ").Append(keynames[3]).Append(valueseparator)
                      .Append(ValueFullOrCompact(item.CatalogGroupId, compactvalues));

                // LightWeight leaves out names, descriptions and object keys; NoDescription leaves
                // out only names and descriptions.
                if ((options & MtxCatalogWriterOptions.LightWeight) == 0)
                {
                    if ((options & MtxCatalogWriterOptions.NoDescription) == 0)
                    {
                        if (!item.NameKey.IsEmpty)
                        {
                            sb.Append(", ").Append(keynames[7]).Append(valueseparator)
                              .Append(ValueFullOrCompact(item.NameKey.Key, compactvalues));
                        }

                        if (!item.DescriptionKey.IsEmpty)
                        {
                            sb.Append(", ").Append(keynames[8]).Append(valueseparator)
                              .Append(ValueFullOrCompact(item.DescriptionKey.Key, compactvalues));
                        }
                    }

                    if (item.ObjectKeys != null && item.ObjectKeys.Count > 0)
                    {
                        sb.Append(", ").Append(keynames[9]).Append(valueseparator);
                        sb.Append("{ ");
                        // The objects value is wrapped in braces here, and KeysToString adds its
                        // own inner braces when it merges keys into a single group.
                        sb.Append(KeysToString(item.ObjectKeys, objectType));
                        sb.Append(" }");
                    }
                }
                sb.Append(" }").AppendLine();
            }
        }

        /// <summary>
        /// Items are folded into one line per pack when they have no remap id (or a group id wider
        /// than 32 bits) and, unless LightWeight is set, no object keys, name or description. All
        /// other items are written first through AddItemsReadable. Except also drops duplicate
        /// items, and both queries are lazy, so items is enumerated several times and must yield
        /// the same sequence each time.
        /// </summary>
        private void AddItemsReadableCompressGroups(
            StringBuilder sb,
            IEnumerable<MtxItem> items,
            uint objectType = 0U,
            MtxCatalogWriterOptions options = MtxCatalogWriterOptions.Default)
        {
            var compressedItems = items.Where(
                k => (k.RemapId == 0U || k.CatalogGroupId > uint.MaxValue) &&
                     ((options & MtxCatalogWriterOptions.LightWeight) != 0 || (k.ObjectKeys == null && k.NameKey == 0 && k.DescriptionKey == 0))
                    );
            var itemsToProcess = items.Except(compressedItems);

            if (itemsToProcess.Any())
                AddItemsReadable(sb, itemsToProcess.ToArray(), objectType, options);

            if (compressedItems.Any())
            {
                var compactvalues = (options & (MtxCatalogWriterOptions.CompactValues | MtxCatalogWriterOptions.LightWeight)) != 0;
                var compactnames  = options == 0 || (options & MtxCatalogWriterOptions.NoCompactNames) == 0;
                var keynames      = !compactnames
                    ? new[] { "PackId", "Reserved", "RemapId", "GroupId", "GroupIds", "Id", "Type", "Name", "Desc", "Objects" }
                    : new[] { "P", "R", "M", "G", "G", "I", "T", "N", "D", "O" };
                var valueseparator = !compactnames ? ": " : ":";

                // Each pack gives one line such as - [] { P:<pack>, G:{ 0x1 0x2 } }, using an
                // item's RemapId when set and its CatalogGroupId otherwise. Items where both are
                // zero add nothing to the list.
                foreach (IGrouping<GamePackIDEx, MtxItem> group in compressedItems.GroupBy(k => k.PackId))
                {
                    sb.Append("- [] { ");
                    sb.Append(keynames[0]).Append(valueseparator)
                        .Append(ValueFullOrCompact(group.Key, compactvalues));

                    if (group.Any())
                    {
                        sb.Append(", ").Append(keynames[4]).Append(valueseparator);
                        sb.Append("{ ");
                        var separatorCount = 0;
                        foreach (var item in group)
                        {
                            if (item.CatalogGroupId != 0UL || item.RemapId != 0U)
                            {
                                if (separatorCount > 0)
                                    sb.Append(" ");

                                if (item.RemapId == 0U)
                                    sb.Append(ValueFullOrCompact(item.CatalogGroupId, compactvalues));
                                else
                                    sb.Append(ValueFullOrCompact(item.RemapId, compactvalues));
                                separatorCount++;
                            }
                        }
                        sb.Append(" }");
                    }
                    sb.Append(" }").AppendLine();
                }
            }
        }
        /// <summary>
        /// Plain layout: an int32 count, then per item a pack byte, Reserved, a bool flag, RemapId
        /// only when that flag is true, then group id, name key, description key and the object
        /// keys.
        /// </summary>
        private void AddItemsBinary(BinaryWriter w, IEnumerable<MtxItem> items)
        {
            w.Write(items.Count());
            foreach (var item in items)
            {
                w.Write((byte)(int) item.PackId);
                w.Write(item.Reserved);
                w.Write(item.RemapId != 0U);
                if (item.RemapId != 0U)
                    w.Write(item.RemapId);

                w.Write(item.CatalogGroupId);
                w.Write(item.NameKey.Key);
                w.Write(item.DescriptionKey.Key);

                AddItemKeys(w, item.ObjectKeys);
            }
        }

        /// <summary>
        /// Writes an int32 count and then each key as instance, type and group. OrderBy is stable
        /// and the last call is the primary sort, so keys come out ordered by Group, then Type,
        /// then Instance.
        /// </summary>
        private void AddItemKeys(BinaryWriter w, List<ResourceKeyInstanceFirst> keys)
        {
            var count = keys == null ? 0 : (int)keys.Count;

            w.Write(count);
            if (count > 0)
            {
                if (count > 1)
                {
                    // Keys are always sorted
                    foreach (var key in keys.OrderBy(k => k.Instance)
                                            .OrderBy(k => k.Type)
                                            .OrderBy(k => k.Group)
                                            .ToArray())
                    {
                        w.Write(key.Instance);
                        w.Write(key.Type);
                        w.Write(key.Group);
                    }
                }
                else
                {
                    w.Write(keys[0].Instance);
                    w.Write(keys[0].Type);
                    w.Write(keys[0].Group);
                }
            }
        }

        /// <summary>
        /// Like AddItemsBinary, but the types and groups used by all keys in the catalog are stored
        /// once, in two tables of int32 count plus uint values, and each key refers to them by a
        /// one-byte index. The tables are enumerated again with ToArray for every item, so the
        /// positions found there depend on the unchanged HashSets enumerating in the same order as
        /// when they were written.
        /// </summary>
        private void AddItemsBinaryOptimized(BinaryWriter w, IEnumerable<MtxItem> items)
        {
            // Optimized structure

            var types  = new HashSet<uint>();
            var groups = new HashSet<uint>();
            var ids    = new HashSet<ulong>();

            // Keys are fed to the sets in Group, Type, Instance order, which fixes the order in
            // which table entries are first inserted.
            foreach (var item in items.SelectMany(k => k.ObjectKeys ?? new List<ResourceKeyInstanceFirst>()).OrderBy(k => k.Instance).OrderBy(k => k.Type).OrderBy(k => k.Group))
            {
                types.Add(item.Type);
                groups.Add(item.Group);
            }

            w.Write(types.Count);
            foreach (var type in types)
                w.Write(type);

            w.Write((int)groups.Count);
            foreach (var group in groups)
                w.Write(group);

            w.Write((int)items.Count());
            foreach (var item in items)
            {
                w.Write((byte)(int) item.PackId);
                w.Write(item.Reserved);
                w.Write(item.RemapId != 0U);
                if (item.RemapId != 0U)
                    w.Write(item.RemapId);

                w.Write(item.CatalogGroupId);
                w.Write(item.NameKey.Key);
                w.Write(item.DescriptionKey.Key);

                AddItemKeysOptimized(w, item.ObjectKeys, types.ToArray(), groups.ToArray(), ids.ToArray());
            }
        }

        /// <summary>
        /// Each key is written as its instance followed by one-byte indexes into the type and group
        /// tables, so an index has to lie within 0 to 255 to be stored as it is.
        /// </summary>
        private void AddItemKeysOptimized(BinaryWriter w, List<ResourceKeyInstanceFirst> keys, uint[] types, uint[] groups, ulong[] ids)
        {
            var count = keys == null ? 0 : (int)keys.Count;

            w.Write(count);
            if (count > 0)
            {
                if (count > 1)
                {
                    // Keys are always sorted
                    foreach (var key in keys.OrderBy(k => k.Instance)
                                            .OrderBy(k => k.Type)
                                            .OrderBy(k => k.Group)
                                            .ToArray())
                    {
                        w.Write(key.Instance);
                        w.Write((byte)Array.IndexOf(types, key.Type));
                        w.Write((byte)Array.IndexOf(groups, key.Group));
                    }
                }
                else
                {
                    w.Write(keys[0].Instance);
                    w.Write((byte)Array.IndexOf(types, keys[0].Type));
                    w.Write((byte)Array.IndexOf(groups, keys[0].Group));
                }
            }
        }

        /// <summary>
        /// Same structure as AddItemsBinaryOptimized, but counts, table entries, Reserved, RemapId,
        /// group, name and description are varints, and object keys are grouped by type.
        /// </summary>
        private void AddItemsBinaryOptimizedCompact(BinaryWriter w, IEnumerable<MtxItem> items)
        {
            // Optimized structure
            var buffer = new byte[10];

            var types  = new HashSet<uint>();
            var groups = new HashSet<uint>();
            var ids    = new HashSet<ulong>();

            foreach (var item in items.SelectMany(k => k.ObjectKeys ?? new List<ResourceKeyInstanceFirst>()).OrderBy(k => k.Instance).OrderBy(k => k.Type).OrderBy(k => k.Group))
            {
                types.Add(item.Type);
                groups.Add(item.Group);
            }

            Write(w, buffer, types.Count);
            foreach (var type in types)
                Write(w, buffer, type);

            Write(w, buffer, groups.Count);
            foreach (var group in groups)
                Write(w, buffer, group);

            Write(w, buffer, items.Count());
            foreach (var item in items)
            {
                // The pack id and the remap flag stay single bytes; only the numeric fields after
                // them are varints.
                w.Write((byte)(int)item.PackId);
                Write(w, buffer, (int)item.Reserved);
                w.Write(item.RemapId != 0U);
                if (item.RemapId != 0U)
                    Write(w, buffer, item.RemapId);

                Write(w, buffer, item.CatalogGroupId);
                Write(w, buffer, item.NameKey.Key);
                Write(w, buffer, item.DescriptionKey.Key);

                AddItemKeysOptimizedCompact(w, item.ObjectKeys, types.ToArray(), groups.ToArray(), ids.ToArray());
            }
        }

        /// <summary>
        /// Keys are grouped by type: for each type, a one-byte table index, a varint count and the
        /// varint instances follow, and groups are not written. Two keys of type A and one of type
        /// B give A's index, 2 and two instances, then B's index, 1 and one instance. GroupBy keeps
        /// first-seen order, so the type runs follow the Group, Type, Instance sort.
        /// </summary>
        private void AddItemKeysOptimizedCompact(BinaryWriter w, List<ResourceKeyInstanceFirst> keys, uint[] types, uint[] groups, ulong[] ids)
        {
            var count = keys == null ? 0 : (int)keys.Count;
            var buffer = new byte[10];

            Write(w, buffer, count);
            if (count > 0)
            {
                if (count > 1)
                {
                    // Keys are always sorted
                    foreach (var groupKeys in keys.OrderBy(k => k.Instance)
                                                  .OrderBy(k => k.Type)
                                                  .OrderBy(k => k.Group)
                                                  .GroupBy(k => k.Type))
                    {
                        w.Write((byte)Array.IndexOf(types, groupKeys.Key));
                        Write(w, buffer, (int)groupKeys.Count());
                        foreach (var key in groupKeys)
                        {
                            Write(w, buffer, key.Instance);
                        }
                    }
                }
                else
                {
                    w.Write((byte)Array.IndexOf(types, keys[0].Type));
                    Write(w, buffer, 1);
                    Write(w, buffer, keys[0].Instance);
                }
            }
        }

        /// <summary>
        /// In compact mode a zero pack value prints as 0 instead of the value's normal text.
        /// </summary>
        private string ValueFullOrCompact(GamePackIDEx value, bool compact = false)
        {
            if (compact && value.Value == 0)
                return "0";

            return value.ToString();
        }

        /// <summary>
        /// Compact mode drops zero padding: 31 becomes 0x1F instead of 0x0000001F.
        /// </summary>
        private string ValueFullOrCompact(uint value, bool compact = false)
        {
            if (compact)
                return "0x" + value.ToString("X");

            return "0x" + value.ToString("X8");
        }

        /// <summary>
        /// Outside compact mode, values that fit in 32 bits keep 8 digits and wider values get 16,
        /// so 0x100000000 becomes 0x0000000100000000.
        /// </summary>
        private string ValueFullOrCompact(ulong value, bool compact = false)
        {
            if (compact)
                return "0x" + value.ToString("X");

            if (value > 0xFFFFFFFFL)
                return "0x" + value.ToString("X16");
            return "0x" + value.ToString("X8");
        }

        /// <summary>
        /// Formats object keys as text, sizing the instance hex width to the widest instance and
        /// adding group and type suffixes only when needed. An empty list gives an empty string,
        /// and keys must be non-null since Count is read first.
        /// </summary>
        private static string KeysToString(List<ResourceKeyInstanceFirst> keys, uint objectType)
        {
            var count = keys.Count;
            if (count > 0)
            {
                var allTypesAreEqual = true;
                var allGroupsAreEqual = true;
                var groupId = keys[0].Group;
                var typeId = keys[0].Type;
                var countInstance64bit = 0;
                var countInstance24bit = 0;
                var countInstance16bit = 0;
                var groupCount = 0;

                for (int index = 0; index < count; index++)
                {
                    // countInstance64bit counts instances that fit in 32 bits, and the other two
                    // count those that fit in 24 and 16 bits; a width is used only when every key
                    // fits it.
                    if (keys[index].Instance <= 0xFFFFFFFFUL) countInstance64bit++;
                    if (keys[index].Instance <=   0xFFFFFFUL) countInstance24bit++;
                    if (keys[index].Instance <=     0xFFFF  ) countInstance16bit++;

                    // To save space, also look for equal group- and type ids!
                    if (groupCount == 0 && keys[index].Group > 0) groupCount++;

                    // From the second key on, allTypesAreEqual is cleared when a key's Group
                    // differs from the first key's Group, and allGroupsAreEqual is cleared when
                    // its Type differs from the first key's Type.
                    if (index > 0)
                    {
                        if (allTypesAreEqual && groupId != keys[index].Group) allTypesAreEqual = false;
                        if (allGroupsAreEqual && typeId != keys[index].Type ) allGroupsAreEqual = false;
                    }

                    // Scanning stops once both flags are false, a nonzero group has been seen and
                    // some instance fits in 32 bits. The width counters then cover only the
                    // scanned keys, so a width below 16 digits is chosen only if that stop
                    // happened at the last key.
                    if (!allTypesAreEqual && !allGroupsAreEqual && countInstance64bit > 0 && groupCount > 0)
                        break;
                }

                // The sort order is Group, then Type, then Instance, because the last OrderBy is
                // the primary key.
                var sorted   = keys
                    .OrderBy(k => k.Instance)
                    .OrderBy(k => k.Type)
                    .OrderBy(k => k.Group)
                    .ToArray();
                // The texts are built from sorted while groupId and typeId come from the unsorted
                // first key; the merged form below is used only when all keys share both values.
                var keyTexts = new string[count];

                // Remove group delimiter & group id and remove type delimiter & vice versa
                var reduceToSingleGroup = count > 1 && allTypesAreEqual && allGroupsAreEqual;

                // Width example: instances 0x12 and 0x3456 both fit in 16 bits and print as 0x0012
                // and 0x3456; adding 0x123456 switches all of them to six digits. A zero instance
                // always prints as 0.
                for (int index = 0; index < count; index++)
                {
                    // 0-delimited keys
                    if (sorted[index].Instance == 0)
                        keyTexts[index] = "0";
                    else if (count == countInstance16bit)
                        keyTexts[index] += "0x" + sorted[index].Instance.ToString("X4");
                    else if (count == countInstance24bit)
                        keyTexts[index] += "0x" + sorted[index].Instance.ToString("X6");
                    else if (count == countInstance64bit)
                        keyTexts[index] += "0x" + sorted[index].Instance.ToString("X8");
                    else
                        keyTexts[index] += "0x" + sorted[index].Instance.ToString("X16");

                    // Per-key suffixes: !group whenever any key has a nonzero group, and .type
                    // when groups are present, when there is no implied type, or when the key's
                    // type differs from it.
                    if (!reduceToSingleGroup)
                    {
                        if (groupCount > 0)
                            keyTexts[index] += PreprendZeroOrHex(sorted[index].Group, "!");
                        if ((groupCount > 0 || objectType == 0U || objectType != sorted[index].Type))
                            keyTexts[index] += PreprendZeroOrHex(sorted[index].Type, ".");
                    }
                }

                // When at least two keys share one group and one type, the instances are bracketed
                // together and the suffixes are written once. For example, keys 0x1234 and 0x5678
                // of the implied type with group 0 give { [0x1234 0x5678] }.
                if (reduceToSingleGroup)
                {
                    // Singe group sets only need a single delimiter and two ids at the end!
                    var buffer = new StringBuilder();
                    buffer.Append("{ ");
                    if (count > 1)
                        buffer.Append("[").Append(string.Join(" ", keyTexts)).Append("]");
                    else
                        buffer.Append(keyTexts[0]);
                    if (groupCount > 0)
                        buffer.Append(PreprendZeroOrHex(groupId, "!"));
                    if (groupCount > 0 || objectType == 0U || objectType != typeId)
                        buffer.Append(PreprendZeroOrHex(typeId, "."));
                    buffer.Append(" }");

                    return buffer.ToString();
                }

                // Multiple entries can be simply concatenated
                return string.Join("; ", keyTexts);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns "0-" or eight-digit hex, then delimiter.
        /// </summary>
        private static string AppendZeroOrHex(uint value, string delimiter = "-")
        {
            return (value == 0U ? "0-" : "0x" + value.ToString("X8")) + delimiter;
        }

        /// <summary>
        /// Puts delimiter before the value: (0x1F, "!") gives !0x0000001F, and a zero value gives
        /// !0.
        /// </summary>
        private static string PreprendZeroOrHex(uint value, string delimiter = "-")
        {
            return delimiter + (value == 0U ? "0" : "0x" + value.ToString("X8"));
        }

        private static string ToZeroOrHex(uint value)
        {
            return value == 0U ? "0" : "0x" + value.ToString("X8");
        }

        private static string GetInstallDir()
        {
            return GameInstallation.InstallDir;
        }

        private static Version ReadGameVersion()
        {
            try
            {
                var content       = File.ReadAllText(Path.Combine(GetInstallDir(), "Game", "Bin", "Default.ini"));
                var versionSubstr = content.IndexOf("[Version]", StringComparison.InvariantCultureIgnoreCase);
                var gameVersion   = "gameversion";
                // If the [Version] header is absent, versionSubstr is -1, which makes this IndexOf
                // throw and sends control to the fallback.
                var gameVerSubstr = content.IndexOf(gameVersion, versionSubstr, StringComparison.InvariantCultureIgnoreCase);
                if (gameVerSubstr != -1)
                {
                    // Step forward to the line end char
                    var start = gameVerSubstr + gameVersion.Length;
                    while (content[start] != '\r' && content[start] != '\n')
                        start++;

                    // Split('=')[1] keeps only the text between the first and second '=' on the
                    // key's line, then trims it before parsing.
                    return new Version(content.Substring(gameVerSubstr, start - gameVerSubstr).Split('=')[1].Trim());
                }
            }
            catch {}

            return new Version(1, 0, 0, 0);
        }

        /// <summary>
        /// Uses the file version of the entry assembly; a null entry assembly or a missing or
        /// unparsable FileVersion falls back to 0.0.0.0.
        /// </summary>
        private static Version ReadAppVersion()
        {
            try
            {
                var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
                if (versionInfo != null)
                    return new Version(versionInfo.FileVersion);
            }
            catch {}
            return new Version(0, 0, 0, 0);
        }

        #endregion
        #endregion
    }
}
