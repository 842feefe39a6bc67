/*
 * Scans package files on disk for a byte pattern and collects, per package, the resources that
 * contain it. Search starts with an empty result and lets SearchBinary fill it. GetBytes turns
 * Text into bytes, SearchPath and FilePattern decide which files are walked, and each chosen
 * resource of each opened package is streamed through BinarySearch. FilterType and FilterGroup
 * narrow which resources are read, and the binary.EncodeInt flag changes how hex text becomes
 * bytes. Packages and resources that fail to open or read are passed over without notice, so the
 * result lists only what could be read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Sims4.GameData;
using Sims4.UserData;

namespace FindPackage
{
    internal class SearchDataBINARY : ISearchData
    {
        /// <summary>
        /// Flags is get-only, so the instance made here is the one callers add flags to and the
        /// search reads.
        /// </summary>
        public SearchDataBINARY()
        {
            this.Flags = new SearchFlags();
        }

        #region ISearchData

        public string Text { get; set; }

        public string SearchPath { get; set; }

        public string FilePattern { get; set; }

        /// <summary>
        /// Null and 0 both mean no type filter, since SearchBinary folds null to 0.
        /// </summary>
        public uint? FilterType { get; set; }

        /// <summary>
        /// Null and 0 both mean any group; the group is only checked when a type filter is set.
        /// </summary>
        public uint? FilterGroup { get; set; }

        public SearchFlags Flags { get; }

        /// <summary>
        /// Always returns a result, even when nothing was searched: with empty Text or text that
        /// GetBytes cannot parse, the item list stays empty.
        /// </summary>
        public ISearchResult Search()
        {
            Int32 count = 0;
            SearchResultBINARY result = new SearchResultBINARY() { _items = new List<SearchResultBINARYEntry>() };

            this.SearchBinary(result, ref count);

            return result;
        }

        #endregion

        /// <summary>
        /// Fills result in place with one SearchResultBINARYEntry for each package that was
        /// processed without an escaping exception, including packages with no hit, and adds one to
        /// count for each matching resource. SearchPath and FilePattern must be set before the
        /// call.
        /// </summary>
        private void SearchBinary(SearchResultBINARY result, ref Int32 count)
        {
            if (this.Text == null || this.Text.Length == 0) return;

            byte[] pattern = this.GetBytes(this.Text, this.Flags.HasFlag("binary.EncodeInt"));

            // GetBytes returns an empty array for bad input. Stopping here also keeps BinarySearch
            // from reading data[0] of an empty pattern.
            if (pattern.Length == 0) return;

            String[] searchPath;

            // A trailing "*" turns the path into a list of every distinct folder under it that
            // holds a matching file; each folder is then walked on its own level only, so every
            // file is scanned once.
            SearchOption searchOption = SearchOption.AllDirectories;
            if (this.SearchPath.EndsWith("*"))
            {
                searchOption = SearchOption.TopDirectoryOnly;
                String path = this.SearchPath.TrimEnd('*');
                searchPath = Directory.EnumerateFiles(path, this.FilePattern, SearchOption.AllDirectories).Select((k) =>
                {
                    return Path.GetDirectoryName(k);
                }).Distinct().ToArray();
            }
            else
            {
                searchPath = new String[] { this.SearchPath };
            }

            // Folding null to 0 lets a single check choose between the unfiltered and the filtered
            // branch below.
            uint filterType = this.FilterType ?? 0;
            uint filterGroup = this.FilterGroup ?? 0;

            foreach (String rootFolder in searchPath)
            {
                foreach (String path in Directory.EnumerateFiles(rootFolder, this.FilePattern, searchOption))
                {
                    // The entry is built before the package opens and is added to the result only
                    // after the whole package is processed, so a package that fails to open leaves
                    // no trace. rootFolder is SearchPath itself, or in star mode the file's own
                    // folder.
                    SearchResultBINARYEntry entry = new SearchResultBINARYEntry() { PathReference = new PathReference(path, rootFolder, PathOrigin.Unknown), Entries = new List<BINARYEntry>() };

                    try
                    {
                        using (Package pp = Package.Open(path))
                        {
                            // Without a type filter, every live resource is scanned except the
                            // types listed in the switch below, and FilterGroup is not consulted
                            // in this branch.
                            if (filterType == 0)
                            {
                                for (Int32 i = 0; i < pp.Entries.Length; i++)
                                {
                                    // Deleted records and zero-length resources have no data to
                                    // scan.
                                    if (pp.Entries[i].mnCompressionType == Package.CompressionType.DeletedRecord || pp.Entries[i].mnSize == 0) continue;

                                    // Resources whose type is one of these values are skipped
                                    // without being opened; 0x220557DA, which the string table
                                    // search reads with StringTable.Open, is among them.
                                    switch (pp.Entries[i].mType)
                                    {
                                        case 0x00B2D882:
                                        case 0x015A1849:
                                        case 0x01661233:
                                        case 0x01A527DB:
                                        case 0x01D0E75D:
                                        case 0x01D10F34:
                                        case 0x01EEF63A:
                                        case 0x02019972:
                                        case 0x067CAA11:
                                        case 0x0D338A3A:
                                        case 0x220557DA:
                                        case 0x2F7D0004:

                                        case 0x3453CF95:
                                        case 0x376840D7:
                                        case 0x3BD45407:
                                        case 0x3C1AF1F2:
                                        case 0x3C2A8647:
                                        case 0x5B282D45:

                                        case 0x8EAF13DE:
                                        case 0x9C925813:
                                        case 0xA1FF2FC4:
                                        case 0xB6C8B6A0:
                                        case 0xBA856C78:

                                        case 0xBDD82221:
                                        case 0xCD9DE247:
                                            continue;
                                    }

                                    // A resource that fails to open or read is skipped on its own,
                                    // and the rest of the package is still scanned.
                                    try
                                    {
                                        using (Stream ss = pp.OpenResource(i, false))
                                        {
                                            // Only the first occurrence is reported, so a resource
                                            // adds at most one BINARYEntry however often the
                                            // pattern appears in it.
                                            Int64 position = this.BinarySearch(ss, pattern);

                                            if (position != -1)
                                            {
                                                entry.Entries.Add(new BINARYEntry() { IndexEntry = pp.Entries[i], Position = (Int32)position, Length = pattern.Length });
                                                count++;
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }
                            else
                            {
                                // With a type filter, only resources of exactly that type are
                                // read, and the skip list above does not apply, so a listed type
                                // can still be searched by naming it. A group of 0 accepts any
                                // group.
                                for (Int32 i = 0; i < pp.Entries.Length; i++)
                                {
                                    if ((pp.Entries[i].mType == filterType) && (pp.Entries[i].mnCompressionType != Package.CompressionType.DeletedRecord) && (pp.Entries[i].mnSize != 0))
                                    {
                                        if ((filterGroup == 0) || (pp.Entries[i].mGroup == filterGroup))
                                        { 
                                            try
                                            {
                                                using (Stream ss = pp.OpenResource(i, false))
                                                {
                                                    Int64 position = this.BinarySearch(ss, pattern);

                                                    if (position != -1)
                                                    {
                                                        entry.Entries.Add(new BINARYEntry() { IndexEntry = pp.Entries[i], Position = (Int32)position, Length = pattern.Length });
                                                        count++;
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }

                        }

                        result._items.Add(entry);                      
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Turns the search text into bytes by its prefix: 0x for hex, s' for Encoding.Default, w'
        /// for UTF-16 little-endian (Encoding.Unicode) and u' for UTF-8. Any other form, an empty
        /// body or a non-hex digit gives an empty array, which ends the search. The prefixes are
        /// case-sensitive, so 0X is not read as hex.
        /// </summary>
        private Byte[] GetBytes(String s, Boolean encode7bit = false)
        {
            if (s.StartsWith("0x"))
            {
                List<Byte> bayte = new List<Byte>(s.Length - 2);
                // index is the number of digits read so far minus one, so its low bit alternates.
                // Odd (starting from -1) begins a new byte with its low nibble, and even fills the
                // high nibble of the byte added last.
                Int32 index = -1;

                // Digits are read from the right, so bytes come out least significant first.
                // Example: 0x1A2 reads 2 (new byte 0x02), then A (byte 0 becomes 0xA2), then 1
                // (new byte 0x01), giving {0xA2, 0x01}. An odd digit count leaves a last byte
                // holding only its low nibble.
                for (Int32 i = s.Length - 1; i > 1; i--)
                {
                    switch (s[i])
                    {
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':

                            if ((index & 1) == 1) bayte.Add((Byte)(s[i] - '0'));
                            else bayte[index >> 1] |= (Byte)((s[i] - '0') << 4);

                            break;

                        case 'A':
                        case 'B':
                        case 'C':
                        case 'D':
                        case 'E':
                        case 'F':

                            if ((index & 1) == 1) bayte.Add((Byte)(s[i] - 'A' + 10));
                            else bayte[index >> 1] |= (Byte)((s[i] - 'A' + 10) << 4);

                            break;

                        case 'a':
                        case 'b':
                        case 'c':
                        case 'd':
                        case 'e':
                        case 'f':

                            if ((index & 1) == 1) bayte.Add((Byte)(s[i] - 'a' + 10));
                            else bayte[index >> 1] |= (Byte)((s[i] - 'a' + 10) << 4);

                            break;

                        default:
                            return new Byte[0];
                    }

                    index++;
                }

                // With binary.EncodeInt, the parsed bytes are read as an unsigned integer of the
                // narrowest width that holds them, and the pattern becomes whatever
                // Utility.Get7BitEncodingBytes returns for it. BitConverter reads in machine byte
                // order, which matches the least-significant-first list on little-endian machines.
                if (encode7bit)
                {
                    Int32 count = bayte.Count;

                    if (count < 2)
                    {
                        return Sims4.UserData.Utility.Get7BitEncodingBytes((UInt16)bayte[0]);
                    }
                    else if (count < 3)
                    {
                        return Sims4.UserData.Utility.Get7BitEncodingBytes(BitConverter.ToUInt16(bayte.ToArray(), 0));
                    }
                    else if (count < 5)
                    {
                        // Three or four bytes are padded with zeros so ToUInt32 has four to read;
                        // for example, {0x01,0x02,0x03} becomes 0x00030201 on a little-endian
                        // machine.
                        return Sims4.UserData.Utility.Get7BitEncodingBytes(BitConverter.ToUInt32(bayte.Concat(new Byte[4]).ToArray(), 0));
                    }
                    else if (count < 9)
                    {
                        return Sims4.UserData.Utility.Get7BitEncodingBytes(BitConverter.ToUInt64(bayte.Concat(new Byte[8]).ToArray(), 0));
                    }
                }

                // Reached without encoding, or with more than eight bytes, and returns the parsed
                // bytes unchanged.
                return bayte.ToArray();
            }
            else if (s.StartsWith("s'"))
            {
                if (s.Length > 2)
                {
                    Int32 i = 2;
                    // The body runs from after the prefix to the last quote in the string, so
                    // s'abc' gives abc and an inner quote is kept: s'a'b' gives a'b. An empty body
                    // such as s'' gives no bytes.
                    Int32 j = s.LastIndexOf('\'');

                    if (j == -1) j = s.Length;

                    // Encoding.Default depends on the runtime and system, so the same s' text can
                    // give different bytes on different machines.
                    if (j - i > 0) return Encoding.Default.GetBytes(s.Substring(i, j - i));
                }
            }
            else if (s.StartsWith("w'"))
            {
                if (s.Length > 2)
                {
                    Int32 i = 2;
                    Int32 j = s.LastIndexOf('\'');

                    if (j == -1) j = s.Length;

                    if (j - i > 0) return Encoding.Unicode.GetBytes(s.Substring(i, j - i));
                }
            }
            else if (s.StartsWith("u'"))
            {
                if (s.Length > 2)
                {
                    Int32 i = 2;
                    Int32 j = s.LastIndexOf('\'');

                    if (j == -1) j = s.Length;

                    if (j - i > 0) return Encoding.UTF8.GetBytes(s.Substring(i, j - i));
                }
            }

            return new Byte[0];
        }

        /// <summary>
        /// leaveOpen is true, so disposing the reader leaves the stream to the caller's using
        /// block. The encoding does not matter here because only ReadByte is used.
        /// </summary>
        private Int64 BinarySearch(Stream stream, Byte[] data)
        {
            using (BinaryReader br = new BinaryReader(stream, Encoding.UTF8, true))
            {
                return this.BinarySearch(br, data);
            }
        }

        /// <summary>
        /// A plain forward scan from the current position that returns the absolute offset of the
        /// first match, or -1. The pattern must not be empty. When a partial match fails, the
        /// stream is rewound so the scan resumes one byte after where that candidate began, so
        /// overlapping starts are not missed.
        /// </summary>
        private Int64 BinarySearch(BinaryReader br, Byte[] data)
        {
            Int64 length = br.BaseStream.Length;

            for (Int64 i = br.BaseStream.Position; i < length; i++)
            {
                if (br.ReadByte() == data[0])
                {
                    Int64 j = 1;

                    // Stops when the pattern is complete or no byte is left. A pattern cut off by
                    // the end of the stream leaves j short, and the outer loop then ends.
                    for (; i < length - 1 && j < data.Length; i++)
                    {
                        if (br.ReadByte() == data[j])
                        {
                            j++;
                        }
                        else
                        {
                            // After j matched bytes plus the mismatching one, stepping back j puts
                            // the stream one byte past the candidate's start. i is set one lower
                            // because the outer loop adds one. Example: pattern 41 42 in 41 41 42
                            // fails at offset 1, rewinds to offset 1, then matches there and
                            // returns 1.
                            br.BaseStream.Seek(-j, SeekOrigin.Current);
                            i = br.BaseStream.Position - 1;
                            break;
                        }
                    }

                    if (j == data.Length)
                    {
                        // Position is just past the last matched byte, so subtracting j gives the
                        // offset of the first one.
                        return br.BaseStream.Position - j;
                    }
                }
            }

            return -1;
        }
    }
}
