/*
 * Writes small packages with PackageWriter, reopens them with Package.Open and checks that entries
 * in each compression type read back unchanged through every reader. It also checks that FindAll
 * filters by type and group, that damaged headers raise InvalidPackageException and that each
 * BeginWrite/EndWrite cycle writes its own index. WritePackage builds the shared three-entry
 * package into a MemoryStream and rewinds it before handing it out.
 */
using System.IO;
using System.Linq;
using System.Text;
using Sims4.GameData;
using Sims4.GameData.IO;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    public class PackageTests
    {
        const uint TypeA = 0x220557DA, TypeB = 0x545AC67A, GroupA = 0, GroupB = 0x80000000;

        /// <summary>
        /// 300 lines built from a few repeating patterns make the data highly compressible. The
        /// size check on the internally compressed entry depends on that.
        /// </summary>
        static readonly byte[] Data = Encoding.UTF8.GetBytes(string.Concat(
            Enumerable.Range(0, 300).Select(i => $"line {i % 37}: the household of {i * 7 % 11} sims\n")));

        static MemoryStream WritePackage()
        {
            var ms = new MemoryStream();
            using (var writer = new PackageWriter(ms, 3))
            {
                writer.BeginWrite();
                // The three entries differ in type, group and compression: uncompressed
                // TypeA/GroupA instance 1, ZLIB TypeA/GroupB instance 2, and internal compression
                // TypeB/GroupB instance 3.
                writer.WriteEntry(new PackageWriter.Entry(TypeA, GroupA, 1), new MemoryStream(Data));
                writer.WriteEntry(new PackageWriter.Entry(TypeA, GroupB, 2, Package.CompressionType.ZLIB), new MemoryStream(Data));
                writer.WriteEntry(new PackageWriter.Entry(TypeB, GroupB, 3, Package.CompressionType.InternalCompression), new MemoryStream(Data));
                writer.EndWrite();
            }
            // Rewinding lets Package.Open read from the first byte.
            ms.Position = 0;
            return ms;
        }

        [Fact]
        public void EveryCompressionReadsBackByteForByte()
        {
            using (var ms = WritePackage())
            using (var package = Package.Open(ms))
            {
                // Entries come back in the order they were written, each with the compression it
                // was written with.
                Assert.Equal(new[] { Package.CompressionType.Uncompressed, Package.CompressionType.ZLIB, Package.CompressionType.InternalCompression },
                    package.Entries.Select(e => e.mnCompressionType).ToArray());
                Assert.True(package.Entries[2].mnSize < Data.Length);

                foreach (var entry in package.Entries)
                {
                    var output = new MemoryStream();
                    package.ExtractResource(entry, output);
                    Assert.Equal(Data, output.ToArray());
                    // the obsolete reader with its default maxReadLength of 0 reads the whole entry
                    Assert.Equal(Data, ((MemoryStream)package.GetResource(entry, 0)).ToArray());
                    // PackageStreamReader goes through ResourceExtractor.OpenResources
                    var opened = new MemoryStream();
                    // This reader is built on the same stream that the open package already uses.
                    new PackageStreamReader(ms, true).OpenResource(entry).CopyTo(opened);
                    Assert.Equal(Data, opened.ToArray());
                }
            }
        }

        [Fact]
        public void ResourcesOpenedTogetherEachReadTheirOwnData()
        {
            using (var ms = WritePackage())
            using (var package = Package.Open(ms))
            {
                // Both streams are opened before either is read, so each must keep its own
                // position and data rather than sharing one.
                var streams = new PackageStreamReader(ms, true).OpenResources(package.Entries[0], package.Entries[1]);
                foreach (var stream in streams)
                {
                    var opened = new MemoryStream();
                    stream.CopyTo(opened);
                    Assert.Equal(Data, opened.ToArray());
                }
            }
        }

        [Fact]
        public void EnhancedZlibAndRequestedCompressionAreWritten()
        {
            var ms = new MemoryStream();
            using (var writer = new PackageWriter(ms, 2, CompressionLib.Enhanced))
            {
                writer.BeginWrite();
                writer.WriteEntry(new PackageWriter.Entry(TypeA, GroupA, 1, Package.CompressionType.ZLIB), new MemoryStream(Data));
                // WriteEntryEx takes the compression as an argument instead of from the entry,
                // which is created here without one.
                writer.WriteEntryEx(new PackageWriter.Entry(TypeA, GroupA, 2), Data, Package.CompressionType.InternalCompression);
                writer.EndWrite();
            }
            ms.Position = 0;
            using (var package = Package.Open(ms))
            {
                Assert.Equal(new[] { Package.CompressionType.ZLIB, Package.CompressionType.InternalCompression },
                    package.Entries.Select(e => e.mnCompressionType).ToArray());
                foreach (var entry in package.Entries)
                {
                    var output = new MemoryStream();
                    package.ExtractResource(entry, output);
                    Assert.Equal(Data, output.ToArray());
                }
            }
        }

        [Fact]
        public void FindAllByTypeAndByTypeAndGroup()
        {
            using (var package = Package.Open(WritePackage()))
            {
                // TypeA matches instances 1 and 2 across both groups; adding GroupB leaves only
                // instance 2.
                Assert.Equal(new ulong[] { 1, 2 }, package.FindAll(TypeA).Select(e => e.FullInstance));
                Assert.Equal(new ulong[] { 2 }, package.FindAll(TypeA, GroupB).Select(e => e.FullInstance));
            }
        }

        [Fact]
        public void DamagedPackageThrowsTheExceptionCallersCatch()
        {
            var bytes = WritePackage().ToArray();
            bytes[44] = 4; bytes[45] = bytes[46] = bytes[47] = 0; // index size smaller than its records
            Assert.Throws<Sims4.GameData.Exceptions.InvalidPackageException>(() => Package.Open(new MemoryStream(bytes)));
            // Ten zero bytes do not reach the index size field at bytes 44 to 47, and that case
            // must raise the same exception.
            Assert.Throws<Sims4.GameData.Exceptions.InvalidPackageException>(() => Package.Open(new MemoryStream(new byte[10])));
        }

        [Fact]
        public void EachWriteCycleHoldsOnlyItsOwnEntries()
        {
            var ms = new MemoryStream();
            using (var writer = new PackageWriter(ms, 1))
            {
                writer.BeginWrite();
                writer.WriteEntry(new PackageWriter.Entry(TypeA, GroupA, 1), new MemoryStream(Data));
                writer.EndWrite();
                // The second cycle's bytes start here, so slicing from this position yields a
                // package holding only what that cycle wrote.
                var second = ms.Position;
                writer.BeginWrite();
                writer.EndWrite();
                // An empty index in the second package shows that the entry from the first cycle
                // was not carried over.
                using (var package = Package.Open(new MemoryStream(ms.ToArray().Skip((int)second).ToArray())))
                    Assert.Empty(package.Entries);
            }
        }
    }
}
