/*
 * Hand-encodes a catalog message with a version and one item that carries a key name, one object
 * key, two ids, a name hash and a pack. It then checks that MTXCatalog.Deserialize reads every one
 * of those fields back.
 */
using System.Linq;
using Sims4.Common.Enums;
using Sims4.GameData.Resources;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    public class MtxCatalogTests
    {
        [Fact]
        public void DeserializeReadsVersionAndItems()
        {
            byte[] key = { 0x08, 0xCB, 0xDD, 0xAB, 0x1A, 0x10, 0x00, 0x18, 0x2A }; // type 0x034AEECB, group 0, instance 42
            var item = new byte[] { 0x08, 0x64, 0x12, 0x03, (byte)'K', (byte)'e', (byte)'y', 0x22, (byte)key.Length }
                .Concat(key)
                .Concat(new byte[] { 0x4A, 0x02, 0x01, 0x02, 0x58, 0x07, 0xC8, 0x01, 0x02 }) // ids {1,2}, name hash 7, pack 2
                .ToArray();
            // The item's length is written as a single byte ahead of it, so making the item larger
            // means changing this framing as well.
            var data = new byte[] { 0x08, 0x03, 0x12, (byte)item.Length }.Concat(item).ToArray();

            var catalog = new MTXCatalog().Deserialize(data);

            Assert.Equal(3u, catalog.version);
            var entry = Assert.Single(catalog.items);
            Assert.Equal(100u, entry.CatalogGroup);
            Assert.Equal("Key", entry.KeyName);
            var objectKey = Assert.Single(entry.ObjectKeys);
            Assert.Equal(0x034AEECBu, objectKey.Type);
            Assert.Equal(42ul, objectKey.Instance);
            Assert.Equal(new uint[] { 1, 2 }, entry.MTX_IDS);
            Assert.Equal(7u, entry.NameHash.Key);
            Assert.Equal((GamePackID)2, entry.PackId);
        }
    }
}
