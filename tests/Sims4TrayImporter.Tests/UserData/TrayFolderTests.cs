/*
 * Writes a Tray folder holding a household, a lot and a room, each a framed protobuf trayitem with
 * its content file and thumbnails. It then checks what TrayItem.Open, GetFiles and
 * TrayContentFileAll read back. The constructor builds the shared folder in a directory unique to
 * the instance, and Dispose deletes it. The builders at the end produce the framing, the optional
 * Snappy compression, the LDNB architecture block, the room body and the thumbnails. Some tests
 * add their own items or another blueprint to the same folder before reading.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using DRASANEX.Sims4.Network.LotTemplatePB;
using DRASANEX.Sims4.Network.Sims;
using DRASANEX.Sims4.Persistence.FileSerialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using Sims4.UserData;
using Xunit;
using BuildKey = Sims4.GameData.Component.Keys.ResourceKey;

namespace Sims4TrayImporter.Tests
{
    using SimData = DRASANEX.Sims4.Persistence.FileSerialization.SimData;

    /// <summary>
    /// A Tray folder written with the project's writers (ProtoFactory, BluePrintData.Save,
    /// TrayImageUtility.WriteImageFromStream; Snappy bodies and the LDNB/room layouts by hand)
    /// and read back through Sims4.UserData.
    /// </summary>
    public class TrayFolderTests : IDisposable
    {
        /// <summary>
        /// The ids are distinct so that file names and asserts can tell the items apart. Table00Id
        /// and Table05Id are the table ids written into the LDNB block.
        /// </summary>
        const ulong HhId = 0xa1001, SimId = 0xb2002, LotId = 0xc3003, RoomId = 0xd4004;
        const ulong ObjGuid = 0x1122334455UL, Table00Id = 152626801, Table05Id = 756498313;
        static readonly BuildKey WallKey = new BuildKey(0x319E4F1D, 0, 0xAB01), FloorKey = new BuildKey(0xB4F762C9, 0, 0xCD02);

        /// <summary>
        /// A new GUID per instance keeps each test's files apart, since xUnit builds a new instance
        /// for each test.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "s4ud_" + Guid.NewGuid().ToString("N"));

        public TrayFolderTests()
        {
            Directory.CreateDirectory(dir);
            var thumb = Thumbnail();
            // Every thumbnail type of an item gets the same image bytes under its own file name.
            void Thumbs(ulong id, string ext, params string[] types) { foreach (var t in types) File.WriteAllBytes(Name(t, id, ext), thumb); }

            var sim = new TraySimMetadata { FirstName = "Bella", LastName = "Goth", Id = SimId };
            WriteItem(1, HhId, new TrayMetadata { Id = HhId, Type = ExchangeItemTypes.Household, Name = "Goth", CreatorName = "Maker",
                Metadata = new TrayMetadata.SpecificData { HhMetadata = new TrayHouseholdMetadata { FamilySize = 1, SimData = new[] { sim } } } });
            WriteHousehold(HhId);
            // The household thumbnails use the household id, but the sim thumbnail takes the sim
            // id, which is why GetFiles lists an sgi file whose name carries 0xb2002.
            Thumbs(HhId, "hhi", "00000002", "00000003");
            Thumbs(SimId, "sgi", "00000013");

            WriteItem(2, LotId, new TrayMetadata { Id = LotId, Type = ExchangeItemTypes.Blueprint, Name = "Lot",
                Metadata = new TrayMetadata.SpecificData { BpMetadata = new TrayBlueprintMetadata { SizeX = 20, SizeZ = 15 } } });
            WriteBlueprint(LotId, WallKey);
            Thumbs(LotId, "bpi", "00000002", "00000003");

            WriteItem(3, RoomId, new TrayMetadata { Id = RoomId, Type = ExchangeItemTypes.Room, Name = "Bedroom",
                Metadata = new TrayMetadata.SpecificData { RoMetadata = new TrayRoomBlueprintMetadata { RoomType = 0x110, SizeX = 4, SizeZ = 4 } } });
            WriteContent(RoomId, "room", 1, RoomBody());
            Thumbs(RoomId, "rmi", "00000002", "00000003");
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void Household_OpensWithFilesFamilyAndSims()
        {
            var item = TrayItem.Open(Name("00000001", HhId, "trayitem"));
            Assert.Equal(("Goth", HhId, ExchangeItemTypes.Household), (item.Metadata.Name, item.Metadata.Id, item.Metadata.Type));
            Assert.Equal(TrayItemStates.LoadSuccess | TrayItemStates.Filename, item.StateFlags);

            var files = item.GetFiles(null, out bool errors, out int[] failed);
            Assert.False(errors);
            // File names follow Name: 0x, the type in eight hex digits, !0x, the id in sixteen hex
            // digits, then the extension. So id 0xa1001 becomes 00000000000a1001.
            Assert.Equal(new[] { "0x00000001!0x00000000000a1001.trayitem", "0x00000000!0x00000000000a1001.householdbinary",
                "0x00000002!0x00000000000a1001.hhi", "0x00000003!0x00000000000a1001.hhi", "0x00000013!0x00000000000b2002.sgi" },
                files.Select(Path.GetFileName));

            var family = TrayContentFileAll.FromTrayItem(item).HhContent.HhMetadata.FamilyAccount;
            // "Goths" comes from the householdbinary content, while the item name "Goth" comes
            // from the trayitem metadata, so each assert checks a different file.
            Assert.Equal("Goths", family.FamilyName);
            Assert.Equal(("Bella", SimId), (family.Sims.Single().FirstName, family.Sims[0].SimId));
            Assert.Equal("Bella", item.Metadata.Metadata.HhMetadata.SimData.Single().FirstName);
        }

        [Fact]
        public void Lot_OpensWithObjectsAndBuildKeys()
        {
            var item = TrayItem.Open(Name("00000002", LotId, "trayitem"));
            Assert.Equal(ExchangeItemTypes.Blueprint, item.Metadata.Type);
            item.GetFiles(null, out bool errors, out _);
            Assert.False(errors);

            var content = TrayContentFileAll.FromTrayItem(item);
            Assert.Null(content.HhContent);
            Assert.Equal(ObjGuid, content.BpContent.BpMetadata.LotObjectList.LotObjects.Single().ObjectDefGuid64);

            new BlueprintFile(Name("00000000", LotId, "blueprint")).Model.CollectResources(out ulong[] buyIds, out BuildKey[] buildKeys);
            Assert.Equal(new[] { ObjGuid }, buyIds);
            // WallKey is read from Table00 and FloorKey from Table05. The expected pair is sorted,
            // so the collected keys must come back in that order.
            Assert.Equal(new[] { WallKey, FloorKey }.OrderBy(k => k), buildKeys);
        }

        [Fact]
        public void Blueprint_EmptyTable00AtTheEnd_StillCollectsTable05Keys()
        {
            // Called with no keys, WriteBlueprint leaves Table00 as just a zero count at the end
            // of the block.
            WriteBlueprint(0xe5005);
            new BlueprintFile(Name("00000000", 0xe5005, "blueprint")).Model.CollectResources(out _, out BuildKey[] buildKeys);
            Assert.Equal(new[] { FloorKey }, buildKeys);
        }

        [Fact]
        public void Room_OpensWithObjectsAndArchitecture()
        {
            var item = TrayItem.Open(Name("00000003", RoomId, "trayitem"));
            item.GetFiles(null, out bool errors, out _);
            Assert.False(errors);

            var room = TrayContentFileAll.FromTrayItem(item).RoContent.RoMetadata;
            Assert.Equal(14u, room.Version);
            Assert.Equal(ObjGuid, room.LotObjectList.LotObjects.Single().ObjectDefGuid64);
            var arch = new RoomArchitecture();
            arch.Parse(room.Architecture);
            Assert.Equal(3, arch.section4.Length);
        }

        [Fact]
        public void RoomArchitecture_UnparseWritesTheListKeysAsParseReadsThem()
        {
            var w = new BinaryWriter(new MemoryStream());
            w.Write(0); w.Write(0u);
            // Each record is 24 bytes (4 + 8 + 4 + 4 + 4). The instances differ by i, so a
            // reordered list would not round-trip.
            for (int i = 0; i < 3; i++) { w.Write(0u); w.Write(WallKey.Instance + (ulong)i); w.Write(WallKey.Type); w.Write(0x80000000u); w.Write(0u); }
            var blob = ((MemoryStream)w.BaseStream).ToArray();
            var arch = new RoomArchitecture();
            arch.Parse(blob);
            // Unparse has to reproduce the parsed bytes exactly, including the leading int and
            // uint.
            Assert.Equal(blob, arch.Unparse());
        }

        [Fact]
        public void Sublot_LoadsHouseholdAndBlueprintContent()
        {
            const ulong id = 0xf6006;
            // This Sublot carries both household and blueprint metadata and gets both content
            // files under the same id.
            WriteItem(4, id, new TrayMetadata { Id = id, Type = ExchangeItemTypes.Sublot, Name = "Both",
                Metadata = new TrayMetadata.SpecificData { HhMetadata = new TrayHouseholdMetadata(), BpMetadata = new TrayBlueprintMetadata() } });
            WriteHousehold(id);
            WriteBlueprint(id, WallKey);

            var content = TrayContentFileAll.FromTrayItem(TrayItem.Open(Name("00000004", id, "trayitem")));
            Assert.Equal("Goths", content.HhContent.HhMetadata.FamilyAccount.FamilyName);
            Assert.NotNull(content.BpContent.BpMetadata.LotObjectList);
            // Exactly two of the content objects that FromTrayItem returns are non-null here: the
            // household and the blueprint.
            Assert.Equal(2, TrayContentFile.FromTrayItem(TrayItem.Open(Name("00000004", id, "trayitem"))).Count(c => c != null));
        }

        [Fact]
        public void DamagedItem_IsRepairedFromItsFileName()
        {
            var path = Name("00000002", 0xe5005, "trayitem");
            // An empty TrayMetadata is written under a name for type 2 and id 0xe5005. The type
            // argument 0 is unused because a path is given.
            WriteItem(0, 0xe5005, new TrayMetadata(), path);

            var item = TrayItem.Open(path);
            Assert.Equal(TrayItemStates.LoadSuccess | TrayItemStates.Filename | TrayItemStates.Broken | TrayItemStates.BrokenFixed, item.StateFlags);
            // The id and type come back from the file name, with type 00000002 read as Blueprint,
            // and the name becomes the [BROKEN] marker.
            Assert.Equal((0xe5005UL, ExchangeItemTypes.Blueprint, "[BROKEN]"), (item.Metadata.Id, item.Metadata.Type, item.Metadata.Name));
            Assert.Equal(20u, item.Metadata.Metadata.BpMetadata.NumThumbnails);
        }

        [Fact]
        public void DamagedItem_FromStream_GetsDefaultsAndFileNames()
        {
            // Without a file name, only the metadata's own type is there to go on. The name still
            // falls back to [BROKEN].
            var item = TrayItem.Open(new MemoryStream(Framed(0, Proto(new TrayMetadata { Type = ExchangeItemTypes.Blueprint }))));
            Assert.Equal("[BROKEN]", item.Metadata.Name);
            Assert.Equal(23, item.GetFilesWithoutPath().Length);
        }

        [Fact]
        public void NameSort_OrdersLongNumbersByValue()
        {
            var names = new[] { "Lot 20240102030405", "Lot 9", "Lot 20240102030404" };
            // Both long numbers exceed the 32-bit range, and plain string order would put "Lot 9"
            // last. The comparer orders the digit runs by value instead.
            Assert.Equal(new[] { "Lot 9", "Lot 20240102030404", "Lot 20240102030405" }, names.OrderBy(n => n, SeldaZa.IO.FilenameComparer.Comparer));
        }

        [Fact]
        public void Thumbnail_ReadsBackWithItsMask()
        {
            using (var image = (Bitmap)TrayImageUtility.ReadImage(new MemoryStream(Thumbnail()), out int version))
            {
                Assert.Equal(new Size(64, 48), image.Size);
                Assert.Equal(-1, version);
                // x = 10 lies in the opaque left half and x = 50 in the transparent right half, so
                // the mask is checked on both sides.
                Assert.Equal(255, image.GetPixel(10, 10).A);
                Assert.Equal(0, image.GetPixel(50, 10).A);
            }
        }

        // ---- builder ----

        string Name(string type, ulong id, string ext) => Path.Combine(dir, $"0x{type}!0x{id:x16}.{ext}");

        /// <summary>
        /// Frames a body as a 4-byte header, a 4-byte body length and the body itself, all in
        /// BitConverter's byte order.
        /// </summary>
        static byte[] Framed(uint header, byte[] body) => BitConverter.GetBytes(header).Concat(BitConverter.GetBytes((uint)body.Length)).Concat(body).ToArray();

        static byte[] Proto(IProtoSupportSerialization message) => ((MemoryStream)ProtoFactory.CreateStream(message)).ToArray();

        /// <summary>
        /// Without a path, the name is built from the type in eight hex digits, so type 1 gives
        /// 0x00000001!…trayitem.
        /// </summary>
        void WriteItem(uint type, ulong id, TrayMetadata meta, string path = null) =>
            File.WriteAllBytes(path ?? Name($"{type:x8}", id, "trayitem"), Framed(0, Proto(meta)));

        /// <summary>
        /// Header 0 stores the body raw, and any other header Snappy-compresses it. In that case
        /// the frame length is the compressed size.
        /// </summary>
        void WriteContent(ulong id, string ext, uint header, byte[] body) =>
            File.WriteAllBytes(Name("00000000", id, ext), Framed(header, header == 0 ? body : Snappier.Snappy.CompressToArray(body)));

        void WriteHousehold(ulong id) => WriteContent(id, "householdbinary", 0, Proto(new FamilyData { FamilyAccount = new AccountFamilyData {
            AccountId = 1, FamilyId = id, FamilyName = "Goths", Sims = new[] { new SimData { SimId = SimId, HouseholdId = id, FirstName = "Bella", LastName = "Goth" } } } }));

        static LotObjectList Objects() => new LotObjectList { LotObjects = new[] { new LotObject { Id = 7, ObjectDefGuid64 = ObjGuid } } };

        /// <summary>Object list plus an LDNB block with Table05 (one key) and then Table00 last.</summary>
        void WriteBlueprint(ulong id, params BuildKey[] table00Keys)
        {
            // Table05 holds the ints 1 and 1, FloorKey, and the ints 3 and 0, 32 bytes in all.
            // Table00 holds a key count followed by the keys, 16 bytes each.
            var t05 = Bytes(1).Concat(Bytes(1)).Concat(Key(FloorKey)).Concat(Bytes(3)).Concat(Bytes(0)).ToArray();
            var t00 = Bytes(table00Keys.Length).Concat(table00Keys.SelectMany(Key)).ToArray();
            var body = new MemoryStream();
            // Table05 comes first and Table00 last in the LDNB block, which is the order the
            // empty-Table00 test relies on. Header 1 makes WriteContent Snappy-compress the saved
            // body.
            new BluePrintData { LotObjectList = Objects(), Architecture = Ldnb((Table05Id, t05), (Table00Id, t00)) }.Save(body);
            WriteContent(id, "blueprint", 1, body.ToArray());
        }

        static byte[] Bytes(int v) => BitConverter.GetBytes(v);
        /// <summary>
        /// A key is 16 bytes: type, group and instance, in that order.
        /// </summary>
        static byte[] Key(BuildKey k) => BitConverter.GetBytes(k.Type).Concat(BitConverter.GetBytes(k.Group)).Concat(BitConverter.GetBytes(k.Instance)).ToArray();

        /// <summary>40-byte header, counts (i64), ids (u64 id, i32 index), offsets (24-bit BE), table data.</summary>
        static byte[] Ldnb(params (ulong id, byte[] data)[] tables)
        {
            // For two tables, the counts start at 40, the ids at 56 and the offsets at 80, and the
            // header ends at 89 (80 + 3 × 3).
            int n = tables.Length, countsAt = 40, idsAt = countsAt + 8 * n, offsetsAt = idsAt + 12 * n, headerSize = offsetsAt + 3 * (n + 1);
            var w = new BinaryWriter(new MemoryStream());
            w.Write("LDNB".ToCharArray());
            // Together with the four magic bytes, these nine ints fill the 40-byte header.
            foreach (var v in new[] { 1, 0, 0, n, countsAt, offsetsAt, headerSize, n, idsAt }) w.Write(v);
            foreach (var t in tables) w.Write(1L);
            for (int i = 0; i < n; i++) { w.Write(tables[i].id); w.Write(i); }
            int offset = 0;
            // Writes n + 1 running offsets, each one after adding the previous table's length. For
            // tables of 32 and 20 bytes they are 0, 32 and 52, each written as three big-endian
            // bytes.
            for (int i = 0; i <= n; offset += i < n ? tables[i].data.Length : 0, i++) w.Write(new[] { (byte)(offset >> 16), (byte)(offset >> 8), (byte)offset });
            foreach (var t in tables) w.Write(t.data);
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        /// <summary>Version 14: empty unlock list, unk2, unk3, object list, flag 0, minimal architecture.</summary>
        static byte[] RoomBody()
        {
            var w = new BinaryWriter(new MemoryStream());
            w.Write(14u); w.Write(0); w.Write(0u); w.Write(1f);
            var objects = Proto(Objects());
            // The object list is stored as its protobuf byte length followed by the bytes.
            w.Write(objects.Length); w.Write(objects);
            w.Write(0);
            // The architecture is an int, a uint and three zeroed 24-byte records, the same shape
            // that the round-trip test writes with real keys.
            w.Write(0); w.Write(0u); w.Write(new byte[3 * 24]);
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        /// <summary>A 64×48 PNG, left half opaque and right half transparent, through WriteImageFromStream.</summary>
        static byte[] Thumbnail()
        {
            using (var bm = new Bitmap(64, 48, PixelFormat.Format32bppArgb))
            using (var png = new MemoryStream())
            using (var output = new MemoryStream())
            {
                for (int x = 0; x < 64; x++)
                    for (int y = 0; y < 48; y++)
                        bm.SetPixel(x, y, x < 32 ? Color.SteelBlue : Color.Transparent);
                bm.Save(png, ImageFormat.Png);
                png.Position = 0;
                TrayImageUtility.WriteImageFromStream(output, png);
                return output.ToArray();
            }
        }
    }
}
