/*
 * Reads tray item files, which hold an eight-byte header of type and data size followed by a
 * TrayMetadata message, and fixes up metadata whose type, Id or sub-record is missing.
 * OpenInternal reads the header, parses the message, records in state flags how the item was
 * opened, and then runs the fixers. The fixer order matters because type inference feeds the
 * metadata rebuild. From the resulting metadata, GetFiles and GetFilesWithoutPath derive the names
 * of the companion files an item owns, and the checking GetFiles overload parses each name back to
 * confirm it belongs to this item and exists on disk. Save writes the same layout back and patches
 * the size field afterwards, while Equals and GetHashCode key on the metadata Id.
 */
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using Sims4.GameData.IO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Text;

namespace Sims4.UserData
{
    /// <summary>
    /// One tray item: the raw header values, the parsed metadata and flags telling where it was
    /// loaded from and whether it was repaired.
    /// </summary>
    public class TrayItem
    {
        private string _filename;
        private string _relativePath;
        /// <summary>
        /// First header word as read from the file; Save writes it back unchanged even if the
        /// fixers changed the metadata type.
        /// </summary>
        private UInt32 _type;
        /// <summary>
        /// Second header word; it is kept only for the DataSize property, and Save recomputes it
        /// rather than reusing it.
        /// </summary>
        private UInt32 _datasize;
        private TrayMetadata _metadata;
        /// <summary>
        /// Combined TrayItemStates bits, only ever added to with bitwise OR during OpenInternal and
        /// the fixers.
        /// </summary>
        private TrayItemStates _stateFlags;

        #region Constants
        /// <summary>
        /// Initial capacity for the file lists; lists grow past it, e.g. a lot with 20 thumbnails.
        /// </summary>
        private const int    FilesPerEntrySizeEstimation        = 5;
        private const string TrayItemFilenameFormatString       = "0x{0:x8}!0x{1:x16}.trayitem";
        private const string HouseholdFilenameFormatString      = "0x00000000!0x{0:x16}.householdbinary";
        /// <summary>
        /// Search pattern for Directory.EnumerateFiles: each '?' stands for one character, so it
        /// matches any six-character middle and any last type digit for this Id.
        /// </summary>
        private const string HhiFilenameFormatString            = "0x??????0?!0x{0:x16}.hhi";
        /// <summary>
        /// Rebuilds an exact .hhi name from the six-character middle found on disk, or from the
        /// literal "??????" when none was found.
        /// </summary>
        private const string HhiFilenameFormatString2           = "0x{0}02!0x{1:x16}.hhi";
        private const string HhiFilenameFormatString3           = "0x{0}03!0x{1:x16}.hhi";
        /// <summary>
        /// Puts the member number in front of a fixed 3, so member number 1 gives the type field
        /// 00000013 and member number 2 gives 00000023.
        /// </summary>
        private const string SimGalleryInfoFilenameFormatString = "0x{0:x7}3!0x{1:x16}.sgi";
        private const string BlueprintFilenameFormatString      = "0x00000000!0x{0:x16}.blueprint";
        /// <summary>
        /// Only the second argument appears in the format, so the value passed first is ignored and
        /// the type field is always 00000002.
        /// </summary>
        private const string BpiFilenameFormatString            = "0x00000002!0x{1:x16}.bpi";
        /// <summary>
        /// The thumbnail index fills the upper six hex digits and the low byte is 03, e.g. index 1
        /// gives 00000103 and index 19 gives 00001303.
        /// </summary>
        private const string BpiFilenameFormatString2           = "0x{0:x6}03!0x{1:x16}.bpi";
        private const string RoomFilenameFormatString           = "0x00000000!0x{0:x16}.room";
        /// <summary>
        /// As with the .bpi formats, only the Id argument is used, so the type fields are the fixed
        /// values 00000002 and 00000003.
        /// </summary>
        private const string RmiFilenameFormatString            = "0x00000002!0x{1:x16}.rmi";
        private const string RmiFilenameFormatString2           = "0x00000003!0x{1:x16}.rmi";
        #endregion

        #region Properties
        public string                      FileName
        {
            get
            {
                return _filename;
            }
        }
        public string                      RelativePath
        {
            get
            {
                return _relativePath;
            }
        }
        public uint                        Type
        {
            get
            {
                return _type;
            }
        }
        public uint                        DataSize
        {
            get
            {
                return _datasize;
            }
        }
        public TrayMetadata                Metadata
        {
            get
            {
                return _metadata;
            }
        }
        /// <summary>
        /// Free slot for callers; nothing in this class reads it.
        /// </summary>
        public object                      Tag
        {
            get; set;
        }
        public TrayItemStates              StateFlags
        {
            get
            {
                return _stateFlags;
            }
        }
        #endregion
        #region Factory Methods
        /// <summary>
        /// The path given here is stored as an absolute file name with the Filename flag; the
        /// stream is closed before the item is returned.
        /// </summary>
        public static TrayItem Open(string                filename)
        {
            using (FileStream stream = SafeFileAccess.OpenRead(filename))
            {
                return OpenInternal(stream, filename, false);
            }
        }
        /// <summary>
        /// The path is recorded as relative; if the stream is a FileStream its full name is stored
        /// as the file name as well. The caller keeps ownership of the stream.
        /// </summary>
        public static TrayItem Open(Stream                stream, string relativePath = null)
        {
            return OpenInternal(stream, relativePath, true);
        }
        /// <summary>
        /// Reads from the stream's current position, so the stream must be at the header. Path
        /// handling runs before the fixers because TryFixItemType and TryFixMetadata fall back on
        /// _filename.
        /// </summary>
        private static TrayItem OpenInternal(Stream       stream,
                                             string       path,
                                             bool         pathIsRelative)
        {
            // Header is two 32-bit words; BitConverter decodes them in the machine's byte order.
            int    size     = 2 * sizeof(uint);
            byte[] bytes    = new byte[size];


            if (stream.Read(bytes, 0, size) != size)
                throw new InvalidDataException("TrayItem header length mismatch");

            // A short read throws above, so a created item always has both header words.
            TrayItem trayItem = new TrayItem
            {
                _type      = BitConverter.ToUInt32(bytes, 0),
                _datasize  = BitConverter.ToUInt32(bytes, sizeof(uint)),
            };

            // LoadSuccess is set right after parsing, so even an item that is later repaired
            // carries it.
            trayItem._metadata   = ProtoFactory.CreateMessage<TrayMetadata>(stream, 0);
            trayItem._stateFlags |= TrayItemStates.LoadSuccess;

            // An explicit path wins; the Stream flag alone marks an item opened from a stream
            // without any path.
            if (path != null)
            {
                if (pathIsRelative)
                {
                    trayItem._relativePath = path;
                    trayItem._stateFlags  |= TrayItemStates.RelativePath;
                }
                else
                {
                    trayItem._filename     = path;
                    trayItem._stateFlags  |= TrayItemStates.Filename;
                }
            }
            else if(stream != null)
            {
                trayItem._stateFlags |= TrayItemStates.Stream;
            }

            // Absolute paths skip this step because _filename is already set. For other opens the
            // FileStream cast supplies a real file name, and any failure reading the name is
            // swallowed so loading still succeeds.
            if (pathIsRelative || path == null)
            {
                try
                {
                    FileStream trystream = stream as FileStream;
                    if (trystream != null)
                    {
                        trayItem._filename  = trystream.Name;
                        trayItem._stateFlags |= TrayItemStates.Filename | TrayItemStates.Stream;
                    }
                }
                catch { }
            }

            // Runs before the broken check so TryFixMetadata, which picks the sub-record from the
            // type, sees the inferred type rather than Unknown.
            if (trayItem._metadata.Type == ExchangeItemTypes.Unknown)
            {
                TryFixItemType(trayItem);
            }

            // A zero Id or a missing sub-record marks the item Broken; after the repair
            // BrokenFixed is added too, so a repaired item carries both bits.
            if (trayItem._metadata.Id == 0UL || trayItem._metadata.Metadata == null)
            {
                trayItem._stateFlags |= TrayItemStates.Broken;
                TryFixMetadata(trayItem);
            }

            return trayItem;
        }
        #endregion
        #region Fixers
        /// <summary>
        /// Infers the type from which sub-records exist, then from the file name, writing it into
        /// the metadata only when something was found; any exception yields false and leaves the
        /// type as it was.
        /// </summary>
        private static bool TryFixItemType(TrayItem trayItem)
        {

            try
            {
                ExchangeItemTypes type = ExchangeItemTypes.Unknown;
                TrayMetadata.SpecificData data = trayItem._metadata?.Metadata;
                if (data != null)
                {
                    // Household data together with blueprint or room data means a sublot;
                    // otherwise the first present of household, blueprint and room decides.
                    if(data.HhMetadata != null && (data.BpMetadata != null || data.RoMetadata != null))
                    {
                        type = ExchangeItemTypes.Sublot;
                    }
                    else
                    {
                        if (data.HhMetadata != null) { type = ExchangeItemTypes.Household; }
                        if (type == ExchangeItemTypes.Unknown && data.BpMetadata != null) { type = ExchangeItemTypes.Lot; }
                        if (type == ExchangeItemTypes.Unknown && data.RoMetadata != null) { type = ExchangeItemTypes.Room; }
                    }
                }
                // Only items with a known file name reach the name fallback.
                if(type == ExchangeItemTypes.Unknown && !String.IsNullOrWhiteSpace(trayItem._filename))
                {
                    string filename = Path.GetFileName(String.IsNullOrWhiteSpace(trayItem._filename) ? trayItem._relativePath : trayItem._filename);
                    // Chars 2 to 9 are the eight hex digits of the type field; only 1 to 4 are
                    // accepted and cast straight to the enum, e.g. 0x00000002!… gives the value 2.
                    int fnType;
                    // 0x[00000001]!0x0000000000000000.trayitem
                    if (Int32.TryParse(filename.Substring(2, 8),
                                       System.Globalization.NumberStyles.AllowHexSpecifier,
                                       null,
                                       out fnType) && fnType > 0 && fnType < 5)
                    {
                        type = (ExchangeItemTypes)fnType;
                    }
                }
                if (type != ExchangeItemTypes.Unknown)
                {
                    trayItem._metadata.Type = type;
                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Fills null texts with placeholders and replaces the metadata's sub-record with a fresh
        /// one chosen by type; the finally block means the replacement and BrokenFixed happen even
        /// if a step throws, so the method returns true on every path.
        /// </summary>
        private static bool TryFixMetadata(TrayItem trayItem)
        {
            TrayMetadata.SpecificData data = new TrayMetadata.SpecificData();
            try
            {
                // Takes the Id from chars 13–28 of the file name. A missing filename is skipped and
                // a short name throws and is swallowed, so the Id stays 0.
                if (trayItem._metadata.Id == 0UL && trayItem._filename != null && UInt64.TryParse(
                        Path.GetFileNameWithoutExtension(trayItem._filename).Substring(13, 16),
                        System.Globalization.NumberStyles.AllowHexSpecifier,
                        null,
                        out ulong parsedId))
                {
                    trayItem._metadata.Id = parsedId;
                }
                if (trayItem._metadata.Name == null)
                {
                    trayItem._metadata.Name = "[BROKEN]";
                }
                if (trayItem._metadata.Description == null)
                {
                    trayItem._metadata.Description = "[BROKEN,PLEASE REDOWNLOAD]";
                }
                if (trayItem._metadata.CreatorName == null)
                {
                    trayItem._metadata.CreatorName = "[BROKEN]";
                }
                // Sublot and any other type get an empty SpecificData with no sub-record.
                switch (trayItem._metadata.Type)
                {
                    // NumThumbnails is set to 20 so GetFiles lists one base .bpi plus indices 1 to
                    // 19.
                    case ExchangeItemTypes.Lot:
                        data.BpMetadata = new TrayBlueprintMetadata
                        {
                            NumThumbnails = 20,
                        };
                        break;
                    case ExchangeItemTypes.Household:
                        data.HhMetadata = new TrayHouseholdMetadata();
                        break;
                    case ExchangeItemTypes.Room:
                        data.RoMetadata = new TrayRoomBlueprintMetadata();
                        break;
                }
            }
            catch { }
            finally
            {
                // The existing sub-record is discarded here even when only the Id was missing.
                trayItem._metadata.Metadata = data;
                trayItem._stateFlags |= TrayItemStates.BrokenFixed;
            }
            return true;
        }
        #endregion
        #region Filenames
        /// <summary>
        /// Scans the folder for this Id's .hhi files and returns a five-slot array indexed by the
        /// last type digit. Slots 2 and 3 are always filled: a found file when one exists,
        /// otherwise a built name.
        /// </summary>
        private string[] ResolveHouseholdThumbsInternal(string path)
        {
            // Only the top folder is searched, and the '?' wildcards let any six-character middle
            // match.
            IEnumerable<string>     files   = Directory.EnumerateFiles(path, String.Format(HhiFilenameFormatString, _metadata.Id), SearchOption.TopDirectoryOnly);
            string[]                fnLib   = new string[5];
            int                     found   = 0;
            string                  middle  = null;
            foreach (string file in files)
            {
                string  fn      = Path.GetFileNameWithoutExtension(file);
                // Char 9 is the last digit of the eight-digit type field after "0x"; only digits 0
                // to 3 are kept, so slot 4 is never filled.
                char    index   = fn[9];
                if (index >= '0' && index < '4')
                {
                    // The six middle characters must all be hex digits, checked
                    // case-insensitively; any other character stops the loop early and the file is
                    // skipped.
                    string mid = fn.Substring(2, 6);
                    int    i   = 0;
                    for (; i < 6; i++)
                    {
                        char c = Char.ToUpper(mid[i]);
                        if ((c < '0' || c > '9') && (c < 'A' || c > 'F'))
                            break;
                    }
                    if (i == 6)
                    {
                        // The first valid middle is remembered and reused for any slot that stays
                        // empty.
                        if (middle == null)
                            middle = mid;
                        var fn_index = index - '0';
                        var existing = fnLib[fn_index];
                        // When two files share a slot the shorter path wins, and on equal length
                        // the later one replaces the earlier.
                        if (existing == null || file.Length <= existing.Length)
                        {
                            fnLib[fn_index] = file; found++;
                        }
                    }
                }
            }
            // With no match at all, the literal "??????" stays in the name, which the checking
            // GetFiles later flags because the name contains '?'.
            if (fnLib[2] == null) fnLib[2] = Path.Combine(path, String.Format(HhiFilenameFormatString2, middle ?? "??????", _metadata.Id));
            if (fnLib[3] == null) fnLib[3] = Path.Combine(path, String.Format(HhiFilenameFormatString3, middle ?? "??????", _metadata.Id));
            return fnLib;
        }
        /// <summary>
        /// Builds full paths of every file the item should own, from its metadata; only household,
        /// lot, room and sublot types are accepted, others throw NotSupportedException.
        /// </summary>
        public string[] GetFiles(string libraryPath = null)
        {
            // An item opened from a stream without a file name has no folder to fall back on.
            if (String.IsNullOrWhiteSpace(libraryPath) && String.IsNullOrWhiteSpace(_filename))
                throw new InvalidOperationException("Must supply a library path when open from stream.");
            switch (_metadata.Type)
            {
                case ExchangeItemTypes.Household:
                case ExchangeItemTypes.Lot:
                case ExchangeItemTypes.Room:
                case ExchangeItemTypes.Sublot:
                    break;
                default:
                    throw new NotSupportedException("Type '" + _metadata.Type.ToString() + "' is not supported!");
            }


            // An explicit library path takes precedence over the folder of the opened file.
            string     path     = String.IsNullOrWhiteSpace(libraryPath) ? Path.GetDirectoryName(_filename) : libraryPath;
            List<string>    files    = new List<string>(FilesPerEntrySizeEstimation);
            // Canonical main name: for example type value 2 and Id 0x1A give
            // 0x00000002!0x000000000000001a.trayitem.
            string     fileName = String.Format(TrayItemFilenameFormatString, (int)_metadata.Type, _metadata.Id);

            // When the opened file's name differs from the canonical one, both are listed and the
            // opened file comes first, so it is items[0].
            if (!String.IsNullOrWhiteSpace(_filename) && 
                !String.Equals(Path.GetFileName(_filename), fileName, StringComparison.OrdinalIgnoreCase))
                files.Add(_filename);

            // The canonical main file is always listed, whether or not it exists.
            files.Add(Path.Combine(path, fileName));

            if(_metadata.Type == ExchangeItemTypes.Household ||
               (_metadata.Type == ExchangeItemTypes.Sublot &&
                _metadata.Metadata.HhMetadata != null))
            {
                files.Add(Path.Combine(path, String.Format(HouseholdFilenameFormatString, _metadata.Id)));

                // Only the slot 2 and 3 thumbnails are added, and both are always present after
                // the resolve step.
                string[] householdThumbFiles    = ResolveHouseholdThumbsInternal(path);
                for(int i = 2; i < 4; i++)
                  if(householdThumbFiles[i] != null)
                    files.Add(householdThumbFiles[i]);

                // One .sgi per family member, numbered from 1 and named with that sim's Id, so
                // SimData must have at least FamilySize entries; for example FamilySize 2 adds
                // type fields 00000013 and 00000023.
                for(int i = 0; i < _metadata.Metadata.HhMetadata.FamilySize; i++)
                    files.Add(Path.Combine(path,
                        String.Format(SimGalleryInfoFilenameFormatString,
                        i + 1,
                        _metadata.Metadata.HhMetadata.SimData[i].Id)));
            }
            if (_metadata.Type == ExchangeItemTypes.Lot ||
               (_metadata.Type == ExchangeItemTypes.Sublot &&
                _metadata.Metadata.BpMetadata != null))
            {
                files.Add(Path.Combine(path, String.Format(BlueprintFilenameFormatString, _metadata.Id)));
                // These two calls add the fixed base thumbnails 00000002 and 00000003; the loop
                // below then adds indices 1 to NumThumbnails minus 1.
                files.Add(Path.Combine(path, String.Format(BpiFilenameFormatString, 0, _metadata.Id)));
                files.Add(Path.Combine(path, String.Format(BpiFilenameFormatString2, 0, _metadata.Id)));

                for (int i = 1; i < _metadata.Metadata.BpMetadata.NumThumbnails; i++)
                    files.Add(Path.Combine(path,
                        String.Format(BpiFilenameFormatString2,
                        i,
                        _metadata.Id)));
            }
            if (_metadata.Type == ExchangeItemTypes.Room ||
               (_metadata.Type == ExchangeItemTypes.Sublot &&
                _metadata.Metadata.RoMetadata != null))
            {
                files.Add(Path.Combine(path, String.Format(RoomFilenameFormatString, _metadata.Id)));
                // Room items always get exactly three files: the .room and the fixed 00000002 and
                // 00000003 .rmi names.
                files.Add(Path.Combine(path, String.Format(RmiFilenameFormatString, 0, _metadata.Id)));
                files.Add(Path.Combine(path, String.Format(RmiFilenameFormatString2, 0, _metadata.Id)));
            }
            return files.ToArray();
        }
        /// <summary>
        /// Lists the expected files and checks each one: the name must parse, the file must exist,
        /// and its type and Id fields must fit this item. failedIndice holds the indices of failing
        /// entries. Unless throwMainFileError is false, a missing main .trayitem throws
        /// IOException.
        /// </summary>
        public string[] GetFiles(string libraryPath, out bool containsErrors, out int[] failedIndice, bool throwMainFileError = true)
        {
            // Fills in the opened file's folder so the inner call has a directory, which lets an
            // item without a library path still be checked.
            if(String.IsNullOrWhiteSpace(libraryPath) && !String.IsNullOrWhiteSpace(_filename))
                libraryPath = Path.GetDirectoryName(_filename);
            containsErrors      = false;
            string[] items;
            byte[]   badExpected;
            HashSet<int> failedFiles;
            // Only an unsupported type is caught; a missing path still throws
            // InvalidOperationException out of this method.
            try
            {
                items           = GetFiles(libraryPath);
                badExpected     = new byte[items.Length];
                failedFiles     = new HashSet<int>();
            }
            catch (NotSupportedException)
            {
                items           = null;
                failedFiles     = null;
                badExpected     = null;
            }
            // For unsupported types only the opened file is checked, and it starts out marked as
            // failed.
            if (items == null)
            {
                items           = new[] { _filename };
                badExpected     = new byte[] { 1 };
                failedFiles     = new HashSet<int> { 0 };
                containsErrors  = true;
            }
            bool foundSelf      = false;
            int  foundHollow    = 0;
            int  foundBlank     = 0;
            int  foundNull      = 0;
            int  foundHL        = 0;
            int  foundGrp       = 0;
            int  foundRGI       = 0;
            int  foundSGI       = 0;
            int  count          = items.Length;
            // Declared outside the loop, so each item's parse overwrites the previous item's
            // values.
            uint type           = 0;
            ulong id            = 0;
            // Each name is parsed by position: chars 2 to 9 as the hex type and chars 13 to 28 as
            // the hex Id, matching the 0x…!0x… layout.
            for(int i = 0; i != count; i++)
            {
                string item     = Path.GetFileNameWithoutExtension(items[i]);
                int    hasBadIndicator = 0;
                try
                {
                    // Names shorter than 10 characters cannot hold a type field and set bit 1; a
                    // name shorter than 29 characters sets bit 2 for the Id.
                    if (item.Length >= 10)
                    {
                        if (!UInt32.TryParse(item.Substring(2, 8),
                                             System.Globalization.NumberStyles.AllowHexSpecifier,
                                             null,
                                             out type))
                        {
                            hasBadIndicator |= 1;
                        }
                    }
                    else
                    {
                        hasBadIndicator |= 1;
                    }
                }
                catch
                {
                    hasBadIndicator |= 1;
                }
                try
                {
                    if (item.Length >= 29)
                    {
                        if (!UInt64.TryParse(item.Substring(13, 16),
                                             System.Globalization.NumberStyles.AllowHexSpecifier,
                                             null,
                                             out id))
                        {
                            hasBadIndicator |= 2;
                        }
                    }
                    else
                    {
                        hasBadIndicator |= 2;
                    }
                }
                catch
                {
                    hasBadIndicator |= 2;
                }
                // Bit 1 is a bad type and bit 2 a bad Id; either one marks the entry failed.
                if(hasBadIndicator != 0)
                {
                    containsErrors      = true;
                    badExpected[i]      = 1;
                    failedFiles.Add(i);
                    // MaxValue replaces a failed field so it does not carry the parse result into
                    // the range and Id checks below.
                    if((hasBadIndicator & 1) == 1) type = UInt32.MaxValue;
                    if((hasBadIndicator & 2) == 2) id = UInt64.MaxValue;
                }
                string ext = Path.GetExtension(items[i]).ToLower();
                // The existence check runs only for names that parsed; a '?' marks an unresolved
                // .hhi placeholder and is flagged without touching the disk.
                if (badExpected[i] == 0)
                {
                    if (items[i].Contains('?') || !File.Exists(items[i]))
                    {
                        containsErrors      = true;
                        badExpected[i]      = 1;
                        failedFiles.Add(i);
                    }
                }
				// The range 0 to 4 is shared by the .hhi, .bpi and .rmi checks; .sgi uses 2 to 3
				// for its low digit.
				int hhiLo = 0, hhiHi = 4;
				int sgiLo = 2, sgiHi = 3;
                switch (ext)
                {
                    case ".trayitem":
                        // Only the first matching .trayitem counts as the item itself; a second
                        // one, such as the canonical name next to a differently named opened file,
                        // falls through and is flagged. The continue statements skip the marking
                        // at the loop end, but an entry already flagged as missing keeps its flag.
                        if (!foundSelf && id == _metadata.Id &&
                           ((type == 1 && _metadata.Metadata.HhMetadata != null) ||
                            (type == 2 && _metadata.Metadata.BpMetadata != null) ||
                            (type == 3 && _metadata.Metadata.RoMetadata != null) ||
                            (type == 4)))
                        {
                            foundSelf = true;
							continue;
                        }
						break;
                    case ".householdbinary":
                        // Base data files must have the all-zero type field and this Id, and the
                        // matching sub-record must exist.
                        if (type == 0 && id == _metadata.Id && _metadata.Metadata.HhMetadata != null)
                        {
                            foundHollow++;
							continue;
                        }
						break;
                    case ".blueprint":
                        if (type == 0 && id == _metadata.Id && _metadata.Metadata.BpMetadata != null)
                        {
                            foundBlank++;
							continue;
                        }
						break;
                    case ".room":
                        if (type == 0 && id == _metadata.Id && _metadata.Metadata.RoMetadata != null)
                        {
                            foundNull++;
							continue;
                        }
						break;
                    case ".hhi":
                        // Only the low byte of the type is range-checked, e.g. 0x00000003 gives 3.
                        if(_metadata.Metadata.HhMetadata != null && id == _metadata.Id && ((type & 0xFF) >= hhiLo && (type & 0xFF) <= hhiHi))
                        {
                            foundHL++;
							continue;
                        }
						break;
                    case ".bpi":
                        // The low byte must be 0 to 4 and the thumbnail index in bits 8 to 15 must
                        // be below NumThumbnails; for 0x00000103 the low byte is 3 and the index
                        // is 1.
                        if(_metadata.Metadata.BpMetadata != null && id == _metadata.Id && ((type & ~0xFF00) >= hhiLo && (type & ~0xFF00) <= hhiHi) && (((type & ~0xFF) >> 8) < _metadata.Metadata.BpMetadata.NumThumbnails))
                        {
                            foundGrp++;
							continue;
                        }
						break;
                    case ".rmi":
                        // Here the whole type value must be 0 to 4.
                        if(_metadata.Metadata.RoMetadata != null && id == _metadata.Id && (type >= hhiLo && type <= hhiHi))
                        {
                            foundRGI++;
							continue;
                        }
						break;
                    case ".sgi":
                        // The Id is not compared because .sgi names carry a sim's Id. The low
                        // digit must be 2 or 3, and the member digit in bits 4 to 7 must be 1 to
                        // FamilySize; for 0x00000013 the low digit is 3 and the member number is
                        // 1.
                        if(_metadata.Metadata.HhMetadata != null && ((type & ~0xF0) >= sgiLo && (type & ~0xF0) <= sgiHi) && (type & 0xF0) > 0 && ((type & 0xF0)>> 4) <= _metadata.Metadata.HhMetadata.FamilySize)
                        {
                            foundSGI++;
							continue;
                        }
						break;
				}
                // Reached by any entry with an unknown extension or fields that do not fit this
                // item.
                containsErrors  = true;
                badExpected[i]  = 1;
				failedFiles.Add(i);
			}
			// Without a matching main file the result always reports errors; the exception names
			// items[0] when there is one.
			if (!foundSelf)
            {
                containsErrors  = true;
                if (throwMainFileError)
                {
                    if (items != null && items.Length > 0 && !String.IsNullOrEmpty(items[0]))
                        throw new IOException($"Could not find '{items[0]}'.");
                    else
                        throw new IOException("Could not find the main .Trayitem file.");
                }
			}

            // Each failed index appears once, however many checks it failed.
            failedIndice = failedFiles.ToArray();
            return items;
        }
        /// <summary>
        /// Bare file names with no folder and no disk access, so no library path is needed. The
        /// .hhi names always carry the "??????" placeholder, and the opened file's own name
        /// replaces the canonical one rather than both being listed.
        /// </summary>
        public string[] GetFilesWithoutPath()
        {
            List<string>    files   = new List<string>(FilesPerEntrySizeEstimation);
            switch(_metadata.Type)
            {
                case ExchangeItemTypes.Household:
                case ExchangeItemTypes.Lot:
                case ExchangeItemTypes.Room:
                case ExchangeItemTypes.Sublot:
                    break;
                default:
                    throw new NotSupportedException("Type '" + _metadata.Type.ToString() + "' is not supported!");
            }
            // Falls back to the canonical name only for items opened without a file name.
            if(String.IsNullOrWhiteSpace(_filename))
                files.Add(String.Format(TrayItemFilenameFormatString, (int)_metadata.Type, _metadata.Id));
            else
                files.Add(Path.GetFileName(_filename));
            if (_metadata.Type == ExchangeItemTypes.Household || 
               (_metadata.Type == ExchangeItemTypes.Sublot   && 
                _metadata.Metadata.HhMetadata != null))
            {
                files.Add(String.Format(HouseholdFilenameFormatString, _metadata.Id));
                files.Add(String.Format(HhiFilenameFormatString2, "??????", _metadata.Id));
                files.Add(String.Format(HhiFilenameFormatString3, "??????", _metadata.Id));
                for (int i = 0; i < _metadata.Metadata.HhMetadata.FamilySize; i++)
                    files.Add(String.Format(SimGalleryInfoFilenameFormatString,
                        i + 1,
                        _metadata.Metadata.HhMetadata.SimData[i].Id));
            }
            if (_metadata.Type == ExchangeItemTypes.Lot || 
               (_metadata.Type == ExchangeItemTypes.Sublot &&
                _metadata.Metadata.BpMetadata != null))
            {
                files.Add(String.Format(BlueprintFilenameFormatString, _metadata.Id));
                files.Add(String.Format(BpiFilenameFormatString,  0, _metadata.Id));
                files.Add(String.Format(BpiFilenameFormatString2, 0, _metadata.Id));
                for (int i = 1; i < _metadata.Metadata.BpMetadata.NumThumbnails; i++)
                    files.Add(String.Format(BpiFilenameFormatString2,
                        i,
                        _metadata.Id));
            }
            if (_metadata.Type == ExchangeItemTypes.Room || 
               (_metadata.Type == ExchangeItemTypes.Sublot &&
                _metadata.Metadata.RoMetadata != null))
            {
                files.Add(String.Format(RoomFilenameFormatString, _metadata.Id));
                files.Add(String.Format(RmiFilenameFormatString,  0, _metadata.Id));
                files.Add(String.Format(RmiFilenameFormatString2, 0, _metadata.Id));
            }
            return files.ToArray();
        }
        #endregion
        #region Object Overrides
        public override int GetHashCode()
        {
            if (Metadata.Id == 0UL)
                return 0;
            // Folds the high and low 32 bits together with XOR, e.g. Id 0x0000000500000003 gives 5
            // ^ 3 = 6; equal Ids give equal hashes, which keeps it in step with Equals.
            return (int)(Metadata.Id >> 32 ^ (Metadata.Id << 32 >> 32));
        }
        /// <summary>
        /// Reference equality first, then equality of metadata Ids, so two different files sharing
        /// an Id compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (base.Equals(obj))
                return true;

            TrayItem x = obj as TrayItem;
            if (x != null)
                return (Metadata.Id == x.Metadata.Id);

            return false;
        }
        /// <summary>
        /// The modifier is included only when ModifierId is nonzero; without metadata it falls back
        /// to the base string.
        /// </summary>
        public override string ToString()
        {
            return Metadata != null ?
                   Metadata.ModifierId != 0UL ?
                   String.Format("{0}, type: {1}, creator: {2}, modifier: {3}", Metadata.Name, Metadata.Type.GetName(), Metadata.CreatorName, Metadata.ModifierName) :
                   String.Format("{0}, type: {1}, creator: {2}", Metadata.Name, Metadata.Type.GetName(), Metadata.CreatorName) :
                   base.ToString();
        }
        #endregion
        #region Methods
        /// <summary>
        /// File.Create truncates an existing file, which gives Save(Stream) the empty stream at
        /// position 0 that it needs.
        /// </summary>
        public void Save(string filename)
        {
            using(FileStream stream = File.Create(filename))
            {
                this.Save(stream);
            }
        }
        /// <summary>
        /// The stream must be writable, seekable and empty at position 0, because the size is taken
        /// from the stream's total length and written at absolute offset 4.
        /// </summary>
        public void Save(Stream stream)
        {
            if(stream == null)
                throw new ArgumentNullException(nameof(stream));
            
            try
            {
                stream.Write(BitConverter.GetBytes(_type), 0, sizeof(UInt32));
                // Four zero bytes hold the size slot until the metadata length is known.
                stream.Write(new byte[   sizeof(UInt32)], 0, sizeof(UInt32));
                //first write without the _datasize
                ProtoFactory.CreateStream(this.Metadata,     stream);

                //Write the length but again overlaps the _datasize field.
                stream.Seek(       sizeof(UInt32), SeekOrigin.Begin);
                // For example an 8-byte header plus 120 bytes of metadata gives a length of 128,
                // so 120 is written; afterwards the position sits just after the size field, not
                // at the end.
                stream.Write(BitConverter.GetBytes((uint)(stream.Length - (2 * sizeof(uint)))), 0, sizeof(uint));

            }
            catch(Exception e)
            {
                // The message goes to the console and the original exception is rethrown
                // unchanged.
                Console.WriteLine(e.Message);
                throw;
            }
        }
        #endregion
    }

    /// <summary>
    /// Rating has no case in TrayItemSorter, so it falls to the default and orders by file name.
    /// </summary>
    public enum TrayItemSortMode
    {
        Default = 0,
        Name,
        Owner,
        Rating,
        Downloads,
        Favorites,
        Date,
        Type,
        Payload,
        Description,
        HashTags,
        /// <summary>
        /// The aliases share their target's value, so they sort exactly like Date, Owner and
        /// Default.
        /// </summary>
        ModificationTime = Date,
        Creator = Owner,
        Unique = Default,
    }
    /// <summary>
    /// How a tray item was opened and whether it had to be repaired (Broken together with
    /// BrokenFixed after a repair).
    /// </summary>
    [Flags]
    public enum TrayItemStates
    {
        None = 0,
        LoadSuccess = 1,
        Broken = 2,
        BrokenFixed = 4,
        Filename = 8,
        RelativePath = 16,
        Stream = 32,
        Invalid = Broken,
    }
    /// <summary>Why a companion file failed the check in TrayItem.GetFiles.</summary>
    [Flags]
    public enum TrayFileErrors
    {
        None = 0,
        Missing = 1,
        BadName = 2,
        NotOwned = 4,
    }
    /// <summary>
    /// Filename is fixed at construction, while Errors can be updated afterwards as more problems
    /// are found.
    /// </summary>
    public struct TrayFileInfo
    {
        public TrayFileInfo(string               filename,
		                    TrayFileErrors	     errors = TrayFileErrors.None)
        {
            Filename    = filename;
            Errors      = errors;
        }
        public string            Filename
        {
            get;
        }
        public TrayFileErrors	 Errors
        {
            get; set;
        }
    }
    /// <summary>
    /// The parameterless constructor leaves both fields at their zero values, Default and
    /// Ascending, so it orders items by Id ascending.
    /// </summary>
    public class TrayItemSorter : System.Collections.Generic.Comparer<TrayItem>
    {
        private TrayItemSortMode                 sortmode;
        private ListSortDirection                sortDirection;

        public				TrayItemSorter() : base()
        {
        }
        public				TrayItemSorter(TrayItemSortMode   sortmode)
            : base()
        {
            this.sortmode       = sortmode;
        }
        public				TrayItemSorter(TrayItemSortMode   sortmode,
                                           ListSortDirection  sortDirection)
                    : base()
        {
            this.sortmode       = sortmode;
		    this.sortDirection  = sortDirection;
        }

        /// <summary>
        /// Descending swaps the arguments instead of negating the result, which also reverses where
        /// nulls go and the timestamp tie-break.
        /// </summary>
        public override int Compare(TrayItem x, TrayItem y)
        {
            return this.sortDirection == ListSortDirection.Ascending ?
                   CompareCore(x, y, this.sortmode) :
                   CompareCore(y, x, this.sortmode);
        }
        private static int CompareCore(TrayItem x, TrayItem y, TrayItemSortMode sortmode)
        {
            // In ascending order null items sort after all others, and two nulls are equal.
            if (x == null)
            {
                return y == null ? 0 : 1;
            }
            if (y == null)
            {
                return -1;
            }
            int result;
            switch (sortmode)
            {
                case TrayItemSortMode.Name:
                    result = SeldaZa.IO.FilenameComparer.Comparer.Compare(x.Metadata.Name, y.Metadata.Name);
                    break;
                case TrayItemSortMode.Owner:
                    result = SeldaZa.IO.FilenameComparer.Comparer.Compare(x.Metadata.CreatorName, y.Metadata.CreatorName);
                    break;
                case TrayItemSortMode.Default:
                    result = x.Metadata.Id.CompareTo(y.Metadata.Id);
                    break;
                case TrayItemSortMode.Date:
                    // Date returns at once, since the timestamp is also what every other mode uses
                    // to break ties.
                    return x.Metadata.ItemTimestamp.CompareTo(y.Metadata.ItemTimestamp);
                case TrayItemSortMode.Type:
                    result = x.Metadata.Type.CompareTo(y.Metadata.Type);
                    break;
                case TrayItemSortMode.Downloads:
                    result = x.Metadata.Downloads.CompareTo(y.Metadata.Downloads);
                    break;
                case TrayItemSortMode.Favorites:
                    result = x.Metadata.Favorites.CompareTo(y.Metadata.Favorites);
                    break;
                case TrayItemSortMode.Payload:
                    result = x.Metadata.Metadata.Payloadsize.CompareTo(y.Metadata.Metadata.Payloadsize);
                    break;
                case TrayItemSortMode.Description:
                    result = String.Compare(x.Metadata.Description, y.Metadata.Description);
                    break;
                case TrayItemSortMode.HashTags:
                    result = String.Compare(x.Metadata.Metadata.DescriptionHashtags, y.Metadata.Metadata.DescriptionHashtags);
                    break;
                default:
                    // Rating and any value without its own case order by the file name the item
                    // was opened from.
                    result = SeldaZa.IO.FilenameComparer.Comparer.Compare(x.FileName, y.FileName);
                    break;
            }

            // A tie in any other mode falls back to ItemTimestamp, smaller first.
            if (result == 0)
            {
                return x.Metadata.ItemTimestamp.CompareTo(y.Metadata.ItemTimestamp);
            }

            return result;
        }
    }
}
