/*
 * Builds a throwaway game install and Documents folder on disk. Each package is written with
 * PackageWriter and holds a single uncompressed resource in group 0. Setup points the static
 * GameInstallation at these folders, and Dispose resets and re-reads GameInstallation before
 * deleting everything. StringTable encodes the string-table payloads used here and by HelperTests.
 */
using System;
using System.IO;
using System.Text;
using Sims4.GameData;
using Sims4.GameData.IO;
using Sims4.GameInfo;
using static Sims4.GameInfo.GameInstallation;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// A sample game folder and Documents folder in a temp directory: one resource of type
    /// <see cref="Type"/> in Data/Client (instance 1), EP01 (2), Delta/EP02 (3) and Mods (4), and
    /// English and German string tables.
    /// </summary>
    internal sealed class HelperSampleGame : IDisposable
    {
        /// <summary>
        /// Type is the resource type the finder tests search for, and Stbl is the type the string
        /// tables are written with. Hello appears in both the English and the German table, while
        /// OnlyEnglish appears only in English, so lookups can show the fallback.
        /// </summary>
        public const uint Type = 0x12345678, Stbl = 0x220557DA, Hello = 0x6A110001, OnlyEnglish = 0x6A110002;
        /// <summary>
        /// Mods lies outside Game and Docs, so it is searched only when Setup passes it as the mods
        /// override.
        /// </summary>
        public readonly string Root, Game, Docs, Mods;

        public HelperSampleGame()
        {
            Root = Path.Combine(Path.GetTempPath(), "s4ti-ph-" + Path.GetRandomFileName());
            Game = Path.Combine(Root, "game");
            Docs = Path.Combine(Root, "docs");
            Mods = Path.Combine(Root, "mymods");
            // This delta package holds a resource of type 1, not Type, so searches for Type never
            // match it.
            Write(Path.Combine(Game, "Data", "Client", "ClientDeltaBuild0.package"), 1, 0, new byte[] { 9 });
            Write(Path.Combine(Game, "Data", "Client", "ClientFullBuild0.package"), Type, 1, new byte[] { 1 });
            Write(Path.Combine(Game, "EP01", "ClientFullBuild0.package"), Type, 2, new byte[] { 2 });
            Write(Path.Combine(Game, "Delta", "EP02", "ClientDeltaBuild0.package"), Type, 3, new byte[] { 3 });
            Write(Path.Combine(Mods, "mod.package"), Type, 4, new byte[] { 4 });
            // The English and German tables share type and group and differ only in instance; the
            // German table holds only Hello.
            Write(Path.Combine(Game, "Data", "Client", "Strings_ENG_US.package"), Stbl, 0x00AB5E1F00C0FFEE, StringTable((Hello, "Hello"), (OnlyEnglish, "Only English")));
            Write(Path.Combine(Game, "Data", "Client", "Strings_GER_DE.package"), Stbl, 0x08AB5E1F00C0FFEE, StringTable((Hello, "Hallo")));
            // Docs is created empty, so the Documents path handed to Setup exists.
            Directory.CreateDirectory(Docs);
        }

        /// <summary>Points GameInstallation at the sample, as Program.SetupGame does from the game settings.</summary>
        public void Setup(string language = "en_US", SetupParamsOptions more = SetupParamsOptions.None, string modsPath = null, string savePath = null)
        {
            // ValidOptions marks which SetupParams fields take effect, so the path overrides apply
            // only when the caller adds their flags through more.
            GameInstallation.Setup(new SetupParams
            {
                ValidOptions = SetupParamsOptions.GamePath | SetupParamsOptions.DocumentsPath | SetupParamsOptions.Language | SetupParamsOptions.GameEdition | more,
                GamePath = Game, DocumentsPath = Docs, Language = language, GameEdition = "Base",
                ModsPathOverride = modsPath, SavePathOverride = savePath
            });
        }

        /// <summary>
        /// Creates the parent folders, then writes a package holding one entry with group 0 and the
        /// given type, instance and bytes.
        /// </summary>
        static void Write(string path, uint type, ulong instance, byte[] data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var fs = File.Create(path))
            {
                var w = new PackageWriter(fs, 1);
                // Entries go between BeginWrite and EndWrite, and EndWrite runs before the using
                // block closes the file stream.
                w.BeginWrite();
                w.WriteEntryEx(new PackageWriter.Entry(type, 0, instance, Package.CompressionType.Uncompressed), data);
                w.EndWrite();
            }
        }

        /// <summary>STBL v5: "STBL", u16 5, u8 0, u64 count, 2 reserved, u32 size, then u32 key, u8 flags, u16 length, UTF-8.</summary>
        internal static byte[] StringTable(params (uint key, string text)[] entries)
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms))
            {
                w.Write(Encoding.ASCII.GetBytes("STBL"));
                w.Write((ushort)5); w.Write((byte)0); w.Write((ulong)entries.Length); w.Write((ushort)0);
                int size = 0;
                // The size counts each string's UTF-8 bytes plus one per entry; for example,
                // "Hello" and "Only English" give 5+1+12+1 = 19.
                foreach (var e in entries) size += Encoding.UTF8.GetByteCount(e.text) + 1;
                w.Write((uint)size);
                foreach (var e in entries)
                {
                    var b = Encoding.UTF8.GetBytes(e.text);
                    // Each record has flags 0 and a length measured in UTF-8 bytes rather than
                    // characters.
                    w.Write(e.key); w.Write((byte)0); w.Write((ushort)b.Length); w.Write(b);
                }
            }
            // MemoryStream.ToArray still works after the BinaryWriter has closed the stream.
            return ms.ToArray();
        }

        public void Dispose()
        {
            // Reset followed by Update clears the sample setup before the folder goes away, so
            // later tests do not see it.
            GameInstallation.Reset();
            GameInstallation.Update();
            Directory.Delete(Root, true);
        }
    }
}
