// The game's stand-in. The program reads a game install folder and the player's Documents folder,
// which are not on this machine; this generator writes a small sample of both with the project's own
// writers (PackageWriter, ProtoFactory with DRASANEX.Sims4's messages, TrayImageUtility and
// BluePrintData.Save; Formats.cs holds the layouts that have readers but no writers).
// Usage: SampleGame.exe <out>  ->  <out>/game (install folder) and <out>/docs (Documents folder).
//        SampleGame.exe --index <out> <app folder>  ->  <app folder>/ContentIndex.txt (+ -lite), built from <out>/game.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using DRASANEX.Sims4.Network.LotTemplatePB;
using DRASANEX.Sims4.Network.Sims;
using DRASANEX.Sims4.Persistence.FileSerialization;
using DRASANEX.Sims4.Persistence.Outfits;
using DRASANEX.Sims4.S4Common;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using Sims4.GameData;
using Sims4.GameData.Enums;
using Sims4.GameData.IO;
using Sims4.GameData.PackageHelper;
using Sims4.GameInfo;
using Sims4.UserData;
using Sims4TrayImporter.Helpers;
using static SampleGame.SimDataWriter;

namespace SampleGame
{
    public static class Program
    {
        // Resource types
        const uint Casp = 0x034AEECB, ObjDef = 0xC0DB5AE7, ObjCatalog = 0x319E4F1D, Model = 0x01661233, Image = 0x00B2D882,
            FloorPattern = 0xB4F762C9, Wall = 0xD5F0F921, SimData = 0x545AC67A, Stbl = 0x220557DA;
        // Game content (Data/Client, EP01) and mod content (Mods) used by the tray items
        const ulong GameHair = 0xA101, GameChair = 0xB201, GameFloor = 0xC301, EpJacket = 0xE101,
            ModHair = 0x5A3F00000000C001, ModTop = 0x5A3F00000000C002, ModDress = 0x5A3F00000000C009, ModHairTexture = 0x5A3F00000000C0F1,
            ModChair = 0x5A3F00000000D001, ModChairModel = 0x5A3F00000000D0F1, ModWall = 0x5A3F00000000F001;
        // Tray items
        public const ulong HouseholdId = 0xA1001, Sim1 = 0xB2001, Sim2 = 0xB2002, LotId = 0xC3003, RoomId = 0xD4004, DamagedId = 0xE5005;
        // Pack tuning (PackReader) and string keys
        const ulong PackTuning = 0x78E209CFD4410E5E;
        const uint BaseTitle = 0x5A000001, BaseFilter = 0x5A000002, EpTitle = 0x5A000011, EpFilter = 0x5A000012, EpDescription = 0x5A000013,
            HairTitle = 0x5A000101, ChairTitle = 0x5A000102, FloorTitle = 0x5A000103, JacketTitle = 0x5A000201;

        static int Main(string[] args)
        {
            if (args.Length == 3 && args[0] == "--index")
            {
                WriteIndex(args[1], args[2]);
                Console.WriteLine("Content index written to " + Path.GetFullPath(args[2]));
                return 0;
            }
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: SampleGame.exe <output folder>   (writes <out>/game and <out>/docs)");
                Console.Error.WriteLine("       SampleGame.exe --index <output folder> <app folder>   (writes the content index of <out>/game beside the app)");
                return 1;
            }
            Generate(args[0]);
            Console.WriteLine("Sample game written to " + Path.GetFullPath(args[0]));
            return 0;
        }

        /// <summary>Writes the sample install folder to outDir/game and the Documents folder to outDir/docs.</summary>
        public static void Generate(string outDir)
        {
            WriteGame(Path.Combine(outDir, "game"));
            var userData = Path.Combine(outDir, "docs", "Electronic Arts", "The Sims 4");
            WriteMods(Path.Combine(userData, "Mods"));
            WriteTray(Path.Combine(userData, "Tray"));
        }

        /// <summary>
        /// The content index Can I Run This reads (ContentIndex.txt and its lite copy in the app's folder; the real program
        /// ships it with its install), built from outDir/game as the Content Index Manager's New (every category, the
        /// Rebuild Index folders) and Install (CatalogHelper.InstallCatalog) do.
        /// </summary>
        public static void WriteIndex(string outDir, string appDir)
        {
            GameInstallation.Setup(new GameInstallation.SetupParams { ValidOptions = GameInstallation.SetupParamsOptions.GamePath | GameInstallation.SetupParamsOptions.Language,
                GamePath = Path.Combine(outDir, "game"), Language = "en_US" });
            var catalog = new MtxCatalogBuilder().BuildCatalog(MtxCatalogBuilder.Categories.ALL,
                ResourceFinder3.GetGameDirectories(GameDirectories.Common | GameDirectories.Deltas | GameDirectories.Packs).ToArray());
            var writer = new MtxCatalogWriter();
            writer.Save(Path.Combine(appDir, "ContentIndex.txt"), catalog, MtxCatalogFormat.Text);
            writer.Options = MtxCatalogWriterOptions.LightWeight;
            writer.Save(Path.Combine(appDir, "ContentIndex-lite.txt"), catalog, MtxCatalogFormat.Text);
        }

        // ---- game folder ----

        static void WriteGame(string game)
        {
            string client = Path.Combine(game, "Data", "Client");
            Package(Path.Combine(client, "ClientFullBuild0.package"),
                (Casp, GameHair, Formats.CasPart("yfHair_Base", (uint)GameHair, HairTitle, 2, 0)),
                (ObjDef, GameChair, Formats.ObjectDefinition("Base Chair", GameChair, (Model, GameChair))),
                (ObjCatalog, GameChair, Formats.CatalogObject(ChairTitle, 0, GameChair)),
                (Model, GameChair, new byte[16]),
                (FloorPattern, GameFloor, Formats.CatalogPattern(true, FloorTitle, 0, GameFloor)));
            Package(Path.Combine(client, "ClientDeltaBuild0.package"),
                (SimData, PackTuning, PackTuningData()));
            // RequiredPacksForm2 looks for pack icons in ClientDeltaBuild6-8 only.
            Package(Path.Combine(client, "ClientDeltaBuild6.package"),
                (Image, 0x5A10000000000020, Formats.Dds(32, 0x051F)), (Image, 0x5A10000000000040, Formats.Dds(64, 0x051F)),
                (Image, 0x5A10000000000080, Formats.Dds(128, 0x051F)), (Image, 0x5A10000000000320, Formats.Dds(32, 0x07E0)),
                (Image, 0x5A10000000000340, Formats.Dds(64, 0x07E0)), (Image, 0x5A10000000000380, Formats.Dds(128, 0x07E0)));
            Package(Path.Combine(client, "Strings_ENG_US.package"), (Stbl, 0x005A3F0000000001, Formats.StringTable(new Dictionary<uint, string>
            {
                [BaseTitle] = "The Sims 4", [BaseFilter] = "Base Game", [EpTitle] = "Sample Expansion", [EpFilter] = "Sample Expansion",
                [EpDescription] = "The sample expansion pack", [HairTitle] = "Base Hair", [ChairTitle] = "Base Chair", [FloorTitle] = "Base Floor",
                // keys PackReader gives its extra entries (deluxe edition, rewards, guide)
                [0x02E5130A] = "Deluxe Edition", [0xE1C1B99A] = "Rewards", [0x7AC44153] = "Guide", [0x6B4275FC] = "Guide content",
            })));
            string ep01 = Path.Combine(game, "EP01");
            Package(Path.Combine(ep01, "ClientFullBuild0.package"), (Casp, EpJacket, Formats.CasPart("ymTop_EP01Jacket", (uint)EpJacket, JacketTitle, 6, 3)));
            Package(Path.Combine(ep01, "ClientDeltaBuild0.package"), (Casp, EpJacket, Formats.CasPart("ymTop_EP01Jacket", (uint)EpJacket, JacketTitle, 6, 3)));
            Package(Path.Combine(ep01, "Strings_ENG_US.package"), (Stbl, 0x005A3F0000000003, Formats.StringTable(new Dictionary<uint, string> { [JacketTitle] = "Expansion Jacket" })));
            Package(Path.Combine(game, "Delta", "EP01", "ClientDeltaBuild0.package"), (Casp, EpJacket, Formats.CasPart("ymTop_EP01Jacket", (uint)EpJacket, JacketTitle, 6, 3)));
            Directory.CreateDirectory(Path.Combine(game, "Data", "Simulation"));
            Directory.CreateDirectory(Path.Combine(game, "Game", "Bin"));
            File.WriteAllText(Path.Combine(game, "Game", "Bin", "Default.ini"), "[Version]\r\ngameversion = 1.0.0.0\r\n");
        }

        /// <summary>
        /// Pack tuning as PackReader reads it: PACK_SPECIFIC_DATA (PackSpecificDataTuple rows with
        /// packId and a TunablePackDataTuple) and PACK_RELEASE_ORDER (pack ids).
        /// </summary>
        static byte[] PackTuningData()
        {
            var w = new SimDataWriter();
            var root = w.Add("pack_tuning", "PackTuning", "PACK_RELEASE_ORDER", "PACK_SPECIFIC_DATA");
            var packs = w.Add(null, "PackSpecificDataTuple", "packData", "packId");
            var data = w.Add(null, "TunablePackDataTuple", "credits_title", "filter_name", "icon_128", "icon_32", "icon_64", "pack_type", "region_list", "short_description", "webstore_id");
            var order = w.Add(null, null, "value");
            root.Rows.Add(new object[] { new Vec(order, 0, 2), new Vec(packs, 0, 2) });
            packs.Rows.Add(new object[] { new Ref(data, 0), 0 });
            packs.Rows.Add(new object[] { new Ref(data, 1), 3 });
            data.Rows.Add(new object[] { new Loc(BaseTitle), new Loc(BaseFilter), new ResKey(Image, 0x5A10000000000080), new ResKey(Image, 0x5A10000000000020),
                new ResKey(Image, 0x5A10000000000040), 0, new Vec(null, 0, 0), new Loc(0), "the-sims-4" });
            data.Rows.Add(new object[] { new Loc(EpTitle), new Loc(EpFilter), new ResKey(Image, 0x5A10000000000380), new ResKey(Image, 0x5A10000000000320),
                new ResKey(Image, 0x5A10000000000340), 1, new Vec(null, 0, 0), new Loc(EpDescription), "sample-expansion" });
            order.Rows.Add(new object[] { 0 });
            order.Rows.Add(new object[] { 3 });
            return w.ToArray();
        }

        // ---- Mods ----

        static void WriteMods(string mods)
        {
            Package(Path.Combine(mods, "Sample CAS", "SampleHair.package"),
                (Casp, ModHair, Formats.CasPart("yfHair_SampleBob", 0x5A3FC001, 0, 2, 0, (Image, ModHairTexture))),
                (Image, ModHairTexture, Formats.Dds(32, 0xA145)));
            Package(Path.Combine(mods, "Sample CAS", "SampleTop.package"), (Casp, ModTop, Formats.CasPart("ymTop_SampleShirt", 0x5A3FC002, 0, 6, 0)));
            Package(Path.Combine(mods, "SampleChair.package"),
                (ObjDef, ModChair, Formats.ObjectDefinition("Sample Chair", ModChair, (Model, ModChairModel))),
                (ObjCatalog, ModChair, Formats.CatalogObject(0, 0, ModChair)),
                (Model, ModChairModel, new byte[16]));
            Package(Path.Combine(mods, "SampleWall.package"), (Wall, ModWall, Formats.CatalogPattern(false, 0, 0, ModWall)));
            // Same CAS part key as SampleHair.package: a conflict for Find Conflicts.
            Package(Path.Combine(mods, "Overrides", "SampleHair_Recolor.package"), (Casp, ModHair, Formats.CasPart("yfHair_SampleBob_Recolor", 0x5A3FC001, 0, 2, 0)));
            // Used by no tray item: listed as unused by Package Usages.
            Package(Path.Combine(mods, "UnusedDress.package"), (Casp, ModDress, Formats.CasPart("yfBody_UnusedDress", 0x5A3FC009, 0, 5, 0)));
        }

        /// <summary>One DBPF package of uncompressed resources: group 0, and 0x006CA304 for the pack tuning SimData (PackReader).</summary>
        static void Package(string path, params (uint type, ulong instance, byte[] data)[] resources)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var fs = File.Create(path))
            {
                var w = new PackageWriter(fs, resources.Length);
                w.BeginWrite();
                foreach (var r in resources)
                    w.WriteEntryEx(new PackageWriter.Entry(r.type, r.type == SimData ? 0x006CA304u : 0, r.instance, Sims4.GameData.Package.CompressionType.Uncompressed), r.data);
                w.EndWrite();
            }
        }

        // ---- Tray ----

        static void WriteTray(string tray)
        {
            Directory.CreateDirectory(tray);
            string Name(string type, ulong id, string ext) => Path.Combine(tray, $"0x{type}!0x{id:x16}.{ext}");
            var created = (ulong)(new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc).Ticks / TimeSpan.TicksPerSecond + 60 * 60 * 24); // seconds, one day ahead (as GetItemDatestamp reads it)

            TraySimMetadata Sim(ulong id, string first, SimGender gender) => new TraySimMetadata { Id = id, FirstName = first, LastName = "Sample", Gender = gender, Age = SimAge.YoungAdult };
            WriteItem(Name("00000001", HouseholdId, "trayitem"), new TrayMetadata
            {
                Id = HouseholdId, Type = ExchangeItemTypes.Household, Name = "Sample Family", Description = "Two sims wearing game, pack and mod clothes.",
                CreatorName = "SampleMaker", ItemTimestamp = created, MtxIds = new ulong[] { (uint)GameHair, (uint)EpJacket },
                Metadata = new TrayMetadata.SpecificData { HhMetadata = new TrayHouseholdMetadata { FamilySize = 2,
                    SimData = new[] { Sim(Sim1, "Alex", SimGender.Female), Sim(Sim2, "Sam", SimGender.Male) } } }
            });
            SimData SimBody(ulong id, string first, SimGender gender, params ulong[] parts) => new SimData
            {
                SimId = id, HouseholdId = HouseholdId, FirstName = first, LastName = "Sample", Gender = (uint)gender, Age = (uint)SimAge.YoungAdult,
                Outfits = new OutfitList { Outfits = new[] { new OutfitData { OutfitId = id + 1, Parts = new IdList { Ids = parts } } } }
            };
            WriteContent(Name("00000000", HouseholdId, "householdbinary"), 0, Proto(new FamilyData { FamilyAccount = new AccountFamilyData
            {
                AccountId = 1, FamilyId = HouseholdId, FamilyName = "Sample", Money = 20000,
                Sims = new[] { SimBody(Sim1, "Alex", SimGender.Female, ModHair, GameHair), SimBody(Sim2, "Sam", SimGender.Male, ModTop, EpJacket, GameHair) }
            } }));
            Thumbnail(Name("00000002", HouseholdId, "hhi"), 256, 192, Color.SteelBlue);
            Thumbnail(Name("00000003", HouseholdId, "hhi"), 512, 384, Color.SteelBlue);
            Thumbnail(Name("00000013", Sim1, "sgi"), 104, 148, Color.IndianRed);
            Thumbnail(Name("00000023", Sim2, "sgi"), 104, 148, Color.SeaGreen);

            WriteItem(Name("00000002", LotId, "trayitem"), new TrayMetadata
            {
                Id = LotId, Type = ExchangeItemTypes.Blueprint, Name = "Sample Lot", Description = "A lot with a mod chair and a mod wall.",
                CreatorName = "SampleMaker", ItemTimestamp = created, MtxIds = new ulong[] { GameChair },
                Metadata = new TrayMetadata.SpecificData { BpMetadata = new TrayBlueprintMetadata { VenueType = 28614, SizeX = 20, SizeZ = 15, NumBedrooms = 2, NumBathrooms = 1, NumThumbnails = 1 } }
            });
            // Table00: build keys; Table05: (count, usage, key, 3, 0) as BlueprintArchitecture reads them.
            var t00 = BitConverter.GetBytes(1).Concat(Formats.Key(Wall, ModWall)).ToArray();
            var t05 = BitConverter.GetBytes(1).Concat(BitConverter.GetBytes(1)).Concat(Formats.Key(FloorPattern, GameFloor)).Concat(BitConverter.GetBytes(3)).Concat(BitConverter.GetBytes(0)).ToArray();
            var body = new MemoryStream();
            new BluePrintData { LotObjectList = Objects(ModChair, GameChair), Architecture = Formats.Ldnb((756498313, t05), (152626801, t00)) }.Save(body);
            WriteContent(Name("00000000", LotId, "blueprint"), 1, body.ToArray());
            Thumbnail(Name("00000002", LotId, "bpi"), 256, 192, Color.Goldenrod);
            Thumbnail(Name("00000003", LotId, "bpi"), 512, 384, Color.Goldenrod);

            WriteItem(Name("00000003", RoomId, "trayitem"), new TrayMetadata
            {
                Id = RoomId, Type = ExchangeItemTypes.Room, Name = "Sample Bedroom", CreatorName = "SampleMaker", ItemTimestamp = created,
                Metadata = new TrayMetadata.SpecificData { RoMetadata = new TrayRoomBlueprintMetadata { RoomType = 0x110, SizeX = 4, SizeZ = 4, Height = 1 } }
            });
            WriteContent(Name("00000000", RoomId, "room"), 1, Formats.RoomBody(Proto(Objects(ModChair))));
            Thumbnail(Name("00000002", RoomId, "rmi"), 256, 192, Color.MediumPurple);
            Thumbnail(Name("00000003", RoomId, "rmi"), 512, 384, Color.MediumPurple);

            // A damaged item: no id and no item data; Sims4.UserData repairs it from the file name and marks it broken.
            WriteItem(Name("00000002", DamagedId, "trayitem"), new TrayMetadata());
        }

        static byte[] Proto(IProtoSupportSerialization message) => ((MemoryStream)ProtoFactory.CreateStream(message)).ToArray();

        static LotObjectList Objects(params ulong[] definitions) =>
            new LotObjectList { LotObjects = definitions.Select((d, i) => new LotObject { Id = (ulong)i + 1, ObjectDefGuid64 = d }).ToArray() };

        /// <summary>u32 header, u32 size, message (TrayItem).</summary>
        static void WriteItem(string path, TrayMetadata meta) => WriteContent(path, 0, Proto(meta));

        /// <summary>u32 header, u32 size, body; a non-zero header means a Snappy-compressed body (TrayContentFile).</summary>
        static void WriteContent(string path, uint header, byte[] body)
        {
            if (header != 0) body = Snappier.Snappy.CompressToArray(body);
            File.WriteAllBytes(path, BitConverter.GetBytes(header).Concat(BitConverter.GetBytes((uint)body.Length)).Concat(body).ToArray());
        }

        /// <summary>A plain picture (a coloured card with a round badge) through TrayImageUtility.WriteImageFromStream.</summary>
        static void Thumbnail(string path, int width, int height, Color color)
        {
            using (var bm = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (var png = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bm))
                using (var brush = new LinearGradientBrush(new Rectangle(0, 0, width, height), color, Color.White, 90f))
                {
                    g.Clear(Color.Transparent);
                    g.FillRectangle(brush, 0, 0, width, height);
                    g.FillEllipse(Brushes.White, width / 3, height / 4, width / 3, height / 2);
                }
                bm.Save(png, ImageFormat.Png);
                png.Position = 0;
                TrayImageUtility.WriteImageFromStream(path, png);
            }
        }
    }
}
