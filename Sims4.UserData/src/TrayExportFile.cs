/*
 * Loads the content files that sit next to a tray item and parses them. Each file has a name built
 * from the item's id and an extension of .householdbinary, .blueprint or .room. Every file starts
 * with an 8-byte header: a uint type and a uint data size. Type 0 means a household protobuf
 * follows. Other types are handled by extension: blueprint and room payloads are
 * Snappy-compressed, and room payloads are split by version into protobuf lists and raw trailing
 * bytes. TrayContentFileAll groups the three parsed files with a TrayItemSource. Only type-0
 * content can be written back.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.LotTemplatePB;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.Sims;
using Consts = DRASANEX.Sims4.Network.Consts;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using Sims4.GameData.IO;
using Sims4.UserData.Compression;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Sims4.UserData
{
    /// <summary>
    /// One parsed content file. Which metadata property is filled depends on the header type and
    /// the file extension; the others stay null.
    /// </summary>
    public class TrayContentFile
    {
        public string Filename { get; private set; }
        public uint Type { get; private set; }
        public uint DataSize { get; private set; }
        public BluePrintData  BpMetadata { get; private set; }
        public RoomData RoMetadata { get; private set; }
        public FamilyData HhMetadata { get; private set; }
        public byte[] unknown { get; private set; }

        /// <summary>
        /// Reads the 8-byte header, then picks a parser. A short header throws
        /// InvalidDataException, and so does a data size larger than the bytes left after the
        /// header. An unknown extension on a nonzero type throws NotSupportedException. If Snappy
        /// decompression fails, a message is printed and the result is still returned, with its
        /// metadata left null.
        /// </summary>
        public static TrayContentFile Open(string filename)
        {
            using (FileStream fs = SafeFileAccess.OpenRead(filename))
            {
                byte[] temp = new byte[8];
                if (fs.Read(temp, 0, 8) != 8)
                    throw new InvalidDataException();

                // BitConverter uses host byte order. On a little-endian machine, header bytes 01
                // 00 00 00 give type 1.
                var type = BitConverter.ToUInt32(temp, 0);
                var datasize = BitConverter.ToUInt32(temp, 4);
                var result = new TrayContentFile();
                result.Filename = filename;
                result.Type = type;
                result.DataSize = datasize;
                if (type == 0x0)
                { 
                    // A type-0 file is parsed as household data whatever its extension. The
                    // message is read straight from the stream after the header, and DataSize does
                    // not limit it.
                    result.HhMetadata = ProtoBuffer.ProtoFactory.CreateMessage<FamilyData>(fs);
                }
                else
                {
                    string extension = Path.GetExtension(filename);
                    if (extension.Equals(".blueprint", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The payload must fit after the header. For a 100-byte file, data sizes
                        // up to 92 pass and 93 throws.
                        if (datasize > fs.Length - 8L)
                            throw new InvalidDataException();
                        temp = new byte[datasize];
                        fs.Read(temp, 0x00, (int)datasize);
                        byte[] data;
                        if (Sims4.UserData.Compression.Snappy.Decompress(temp, 0, (int)datasize, out data))
                        {
                            temp = null;
                            result.BpMetadata = new BluePrintData();
                            result.BpMetadata.Load(data);
                        }
                        else
                        {
                            Console.WriteLine("Can't read file !");
                        }

                    }

                    else if (extension.Equals(".room", StringComparison.InvariantCultureIgnoreCase))
                    {
                        int streamsize;

                        if (datasize > fs.Length - 8L)
                            throw new InvalidDataException();
                        temp = new byte[datasize];
                        fs.Read(temp, 0x00, (int)datasize);
                        byte[] data;
                        if (Sims4.UserData.Compression.Snappy.Decompress(temp, 0, (int)datasize, out data))
                        {
                            temp = null;
                            int offset = 0;
                            // The decompressed room payload begins with a uint version that
                            // decides the layout of the fields that follow.
                            var dataversion = BitConverter.ToUInt32(data, offset);
                            offset += 4;
                            RoomData roomData = new RoomData();
                            roomData.Version = dataversion;
                            // Reads an int32 length prefix, then parses that many bytes as a
                            // ResourceKeyList. It shares offset, data and roomData with the
                            // surrounding code and moves offset past what it reads. A zero or
                            // negative length parses nothing and moves offset past the 4-byte
                            // prefix only.
                            void ReadUnlockList()
                            {
                                streamsize = BitConverter.ToInt32(data, offset);
                                offset += 4;
                                if (streamsize > data.Length - offset)
                                    throw new InvalidDataException();
                                if (streamsize > 0)
                                {
                                    using (var stream = new System.IO.MemoryStream(data, offset, streamsize))
                                    {
                                        roomData.BuildBuyUnlockList = ProtoBuffer.ProtoFactory.CreateMessage<ResourceKeyList>(stream);
                                    }
                                    offset += streamsize;

                                }
                            }
                            // Same length-prefixed scheme as ReadUnlockList, but fills
                            // LotObjectList.
                            void ReadObjectList()
                            {
                                streamsize = BitConverter.ToInt32(data, offset);
                                offset += 4;
                                if (streamsize > data.Length - offset)
                                    throw new InvalidDataException();
                                if (streamsize > 0)
                                {
                                    using (var stream = new System.IO.MemoryStream(data, offset, streamsize))
                                    {
                                        roomData.LotObjectList = ProtoBuffer.ProtoFactory.CreateMessage<LotObjectList>(stream);
                                    }
                                    offset += streamsize;
                                }
                            }
                            result.RoMetadata = roomData;
                            // Room layouts by version: up to 10 is object list then unlock list;
                            // 11 and 12 are unk2, object list, unlock list; 13 is unlock list,
                            // unk2, object list, pad; 14 and above add a float unk3 after unk2.
                            if (dataversion > 0xA)
                            {
                                if(dataversion > 0xC)
                                {
                                    ReadUnlockList();
                                }
                                result.RoMetadata.unk2= BitConverter.ToUInt32(data, offset);
                                offset += 4;
                                if (dataversion > 0xD)
                                {
                                    roomData.unk3 = BitConverter.ToSingle(data, offset);
                                    offset += 4;
                                }
                            }
                            ReadObjectList();
                            if(dataversion>0xC)
                            {
                                // Any pad value other than 1 skips nothing more. When pad is 1,
                                // the next int32 n counts 8-byte entries, and the skip covers the
                                // count's own 4 bytes plus n*8. For example, n = 3 skips 28 bytes.
                                // The long arithmetic avoids overflow, and a negative n gives a
                                // skip below 4, which is rejected.
                                var pad = BitConverter.ToInt32(data, offset);
                                offset += 4;
                                if(pad==1)
                                {
                                    long skip = ((long)BitConverter.ToInt32(data, offset) << 3) + 4;
                                    if (skip < 4 || skip > data.Length - offset)
                                        throw new InvalidDataException();
                                    offset += (int)skip;
                                }

                            }
                            else
                            {
                                ReadUnlockList();
                            }


                            byte[] ps;

                            // Older layouts and zero-length lists leave the unlock list unset;
                            // this gives later readers an empty key array instead of null.
                            roomData.BuildBuyUnlockList ??= new ResourceKeyList { ResourceKeys = Array.Empty<ResourceKey>(),  };
                            roomData.BuildBuyUnlockList.ResourceKeys ??= Array.Empty<ResourceKey>();

                            // Whatever follows the parsed fields is kept unparsed as Architecture;
                            // it is empty if the fields used up the whole payload.
                            ps = new byte[data.Length - offset];
                            Buffer.BlockCopy(data, offset, ps, 0, ps.Length);
                            roomData.Architecture = ps;

                        }
                        else
                        {
                            Console.WriteLine("Can't read file !");
                        }

                    }

                    else if (extension.Equals(".householdbinary", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (datasize > fs.Length - 8L)
                            throw new InvalidDataException();
                        temp = new byte[datasize];
                        fs.Read(temp, 0x00, (int)datasize);
                        // In household binaries the data size covers only the protobuf. The bytes
                        // after it, totalling file length minus data size minus 8, are kept raw in
                        // unknown.
                        result.HhMetadata = ProtoBuffer.ProtoFactory.CreateMessage<FamilyData>(temp);
                        temp = new byte[fs.Length - datasize - 8L];
                        fs.Read(temp, 0x00, temp.Length);
                        result.unknown = temp;
                    }
                    else
                    {
                        throw new NotSupportedException();
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns three slots: 0 household, 1 blueprint, 2 room. Kinds that were not found stay
        /// null. The array is empty when trayitem is null or no file matches. Files are searched
        /// only in the tray item's own directory.
        /// </summary>
        public static TrayContentFile[] FromTrayItem(TrayItem trayitem)
        {
            if (trayitem != null)
            {
                int filecount;
                var id = trayitem.Metadata.Id;
                var basedir = Path.GetDirectoryName(trayitem.FileName);
                // The id becomes 16 lowercase hex digits, so id 255 gives
                // "0x00000000!0x00000000000000ff.*".
                string searchPattern = "0x00000000!0x" + id.ToString("x16") + ".*";
                var files = Directory.EnumerateFiles(basedir, searchPattern, SearchOption.TopDirectoryOnly);
                string filenameHousehold = null;
                string filenameRoom = null;
                string filenameBlueprint = null;

                // A Sublot (type 4) may have all three kinds; any other type expects only the one file that
                // matches its kind.
                if (trayitem.Metadata.Type == Consts.ExchangeItemTypes.Sublot) 
                {
                    filecount = 3;
                }
                else
                {
                    filecount = 1;
                }
                var count = 0;
                // Each extension is accepted only for the item types listed with it. The first
                // file of a kind in enumeration order wins, and duplicates are not counted. The
                // loop stops once filecount files have been taken; for a Sublot with only two
                // kinds present, it scans every file.
                foreach (var file in files)
                {
                    switch (Path.GetExtension(file).ToLower())
                    {
                        case ".householdbinary":
                            if(trayitem.Metadata.Type == Consts.ExchangeItemTypes.SimHousehold || trayitem.Metadata.Type == Consts.ExchangeItemTypes.Sublot)
                            {
                                if(filenameHousehold == null)
                                {
                                    filenameHousehold = file;
                                    count++;
                                }
                            }
                            break;
                        case ".blueprint":
                            if (trayitem.Metadata.Type == Consts.ExchangeItemTypes.LotBlueprintFile || trayitem.Metadata.Type == Consts.ExchangeItemTypes.Sublot)
                            {
                                if (filenameBlueprint == null)
                                {
                                    filenameBlueprint = file;
                                    count++;
                                }
                            }

                            break;
                        case ".room":
                            if(trayitem.Metadata.Type == Consts.ExchangeItemTypes.Room || trayitem.Metadata.Type == Consts.ExchangeItemTypes.Sublot)
                            {
                                if (filenameRoom == null)
                                {
                                    filenameRoom = file;
                                    count++;
                                }
                            }
                            break;
                    }
                    if(count == filecount)
                    {
                        break;
                    }
                }
                if(count>0)
                {
                    // Parsing happens only after the search ends, so an exception thrown by Open
                    // aborts the whole call.
                    var result = new TrayContentFile[3];
                    if (filenameHousehold != null)
                    {
                        result[0] = Open(filenameHousehold);
                    }
                    if (filenameBlueprint != null)
                    {
                        result[1] = Open(filenameBlueprint);
                    }
                    if (filenameRoom != null)
                    {
                        result[2] = Open(filenameRoom);
                    }
                    return result;

                }

            }
            return new TrayContentFile[]{};
        }

        /// <summary>
        /// File.Create replaces any existing file at that path.
        /// </summary>
        public void Save(string filename)
        {
            using (var fs = File.Create(filename))
            {
                this.Save(fs);
            }
        }

        /// <summary>
        /// Writes the type, four zero bytes as a size placeholder and the household protobuf, then
        /// seeks back to fill in the size as the stream length minus 8. For example, a 120-byte
        /// message makes a length of 128 and stores 120. The stream must be seekable and start
        /// empty at position 0, and it is left positioned at 8. Any type other than 0 throws
        /// NotSupportedException.
        /// </summary>
        public void Save(System.IO.Stream stream)
        {
            if (this.Type == 0x0)
            {
                stream.Write(BitConverter.GetBytes(this.Type), 0, 4);
                stream.Write(new byte[4], 0, 4);
                ProtoFactory.CreateStream(this.HhMetadata, stream);
                stream.Seek(4, System.IO.SeekOrigin.Begin);
                stream.Write(BitConverter.GetBytes((UInt32)(stream.Length - 8)), 0, 4);
            }
            else
            {
                throw new NotSupportedException();

            }
        }
    }

    /// <summary>
    /// Holds the same three kinds as TrayContentFile.FromTrayItem, but in named properties,
    /// together with where they came from.
    /// </summary>
    public class TrayContentFileAll
    {
        public TrayItemSource Source { get; private set; }
        public TrayContentFile BpContent { get; private set; }
        public TrayContentFile RoContent { get; private set; }
        public TrayContentFile HhContent { get; private set; }
        /// <summary>
        /// Builds a result from explicit paths and skips any that are null. Source is set only when
        /// a tray item is given.
        /// </summary>
        private static TrayContentFileAll Open(TrayItem trayItem, string hh_filename, string bp_filename, string ro_filename)
        {
            var result = new TrayContentFileAll();
            if (trayItem != null)
            {
                result.Source = new TrayItemSource(trayItem);
            }
            if (hh_filename != null)
            {
                result.HhContent = TrayContentFile.Open(hh_filename);
            }
            if (bp_filename != null)
            {
                result.BpContent = TrayContentFile.Open(bp_filename);
            }
            if (ro_filename != null)
            {
                result.RoContent = TrayContentFile.Open(ro_filename);
            }
            return result;
        }

        /// <summary>
        /// Uses the same search and selection rules as TrayContentFile.FromTrayItem. Source is
        /// always set, even for a null trayitem; its FileName and TrayItem then both return null.
        /// With no matching files, the result has only Source filled.
        /// </summary>
        public static TrayContentFileAll FromTrayItem(TrayItem trayitem)
        {
            var result = new TrayContentFileAll();
            result.Source = new TrayItemSource(trayitem);
            if (trayitem != null)
            {
                int filecount;
                var id = trayitem.Metadata.Id;
                var basedir = Path.GetDirectoryName(trayitem.FileName);
                string searchPattern = "0x00000000!0x" + id.ToString("x16") + ".*";
                var files = Directory.EnumerateFiles(basedir, searchPattern, SearchOption.TopDirectoryOnly);
                string filenameHousehold = null;
                string filenameRoom = null;
                string filenameBlueprint = null;

                if (trayitem.Metadata.Type == Consts.ExchangeItemTypes.Sublot)
                {
                    filecount = 3;
                }
                else
                {
                    filecount = 1;
                }
                var count = 0;
                foreach (var file in files)
                {
                    switch (Path.GetExtension(file).ToLower())
                    {
                        case ".householdbinary":
                            if (trayitem.Metadata.Type == Consts.ExchangeItemTypes.SimHousehold || trayitem.Metadata.Type == Consts.ExchangeItemTypes.Sublot)
                            {
                                if (filenameHousehold == null)
                                {
                                    filenameHousehold = file;
                                    count++;
                                }
                            }
                            break;
                        case ".blueprint":
                            if (trayitem.Metadata.Type == Consts.ExchangeItemTypes.LotBlueprintFile || trayitem.Metadata.Type == Consts.ExchangeItemTypes.Sublot)
                            {
                                if (filenameBlueprint == null)
                                {
                                    filenameBlueprint = file;
                                    count++;
                                }
                            }

                            break;
                        case ".room":
                            if (trayitem.Metadata.Type == Consts.ExchangeItemTypes.Room || trayitem.Metadata.Type == Consts.ExchangeItemTypes.Sublot)
                            {
                                if (filenameRoom == null)
                                {
                                    filenameRoom = file;
                                    count++;
                                }
                            }
                            break;
                    }
                    if (count == filecount)
                    {
                        break;
                    }
                }
                if (count > 0)
                {
                    if (filenameHousehold != null)
                    {
                        result.HhContent = TrayContentFile.Open(filenameHousehold);
                    }
                    if (filenameBlueprint != null)
                    {
                        result.BpContent = TrayContentFile.Open(filenameBlueprint);
                    }
                    if (filenameRoom != null)
                    {
                        result.RoContent = TrayContentFile.Open(filenameRoom);
                    }
                    return result;

                }

            }
            return result;
        }

    }

    /// <summary>
    /// Refers to a tray item either by an open TrayItem or by a file path, and derives the other
    /// when asked.
    /// </summary>
    public class TrayItemSource
    {
        /// <summary>
        /// An explicit filename takes precedence. Otherwise the wrapped item's path is used, or
        /// null if there is neither.
        /// </summary>
        public string FileName
        {
            get
            {
                if (this.filename == null)
                {
                    if (this.trayItem != null)
                    {
                        return this.trayItem.FileName;
                    }
                }
                return this.filename;
            }
        }

        public TrayItem TrayItem
        {
            get
            {
                // The item is opened from the path on first access and cached, so later calls
                // reuse it. With neither a path nor an item, null is returned.
                if (this.trayItem == null && filename != null)
                {
                    this.trayItem = TrayItem.Open(this.filename);
                }
                return this.trayItem;
            }
        }

        private string filename;

        private TrayItem trayItem;

        public TrayItemSource(TrayItem trayItem)
        {
            this.trayItem = trayItem;
        }
        public TrayItemSource(string filename)
        {
            this.filename = filename;
        }

    }
}
