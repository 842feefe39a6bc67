/*
 * Assembles a small SimData binary byte by byte and checks how DataParser.Open and
 * DataParserXMLConverter.ToXml render its root table as XML. The rendering must follow the vector
 * column into the item rows and the string offsets into the character table. WriteSimData places
 * every section at an offset worked out by hand. The second test swaps in a name containing an
 * ampersand to check that it survives XML parsing.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Sims4.GameData.Resources;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    public class DataParserTests
    {
        // A SimData resource: table "Root" (one row, a vector "items") pointing at two rows of
        // table "Item" (packId Int32, name String), whose names sit in a table of characters.
        private static byte[] WriteSimData(string chars10 = "EP01\0GP02\0")
        {
            // The offsets follow from the record sizes: a 24-byte header, three 28-byte tables (24
            // + 84 = 108), a 24-byte schema (132), a 20-byte column (152), another schema (176)
            // and two columns (216). Then come the 8-byte root row (224), two 8-byte item rows
            // (240) and ten characters (250).
            const int tables = 24, schemas = 108, rootCols = 132, itemSchema = 152, itemCols = 176;
            const int rootRow = 216, itemRows = 224, chars = 240, names = 250;
            var nameList = new[] { "Root", "RootSchema", "items", "Item", "ItemSchema", "packId", "name" };
            // Each name's offset is names plus the lengths of the names before it, each counted
            // with its terminator; for example Name("items") is 250 + 5 + 11 = 266.
            int Name(string n) => names + nameList.TakeWhile(x => x != n).Sum(x => x.Length + 1);

            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            // Offsets are stored relative to the field being written, that is, the target minus
            // the current position. int.MinValue passes through unchanged as the null marker.
            void Rel(int target) => w.Write(target == int.MinValue ? target : target - (int)ms.Position);

            w.Write(Encoding.ASCII.GetBytes("DATA")); w.Write(0x100u);
            Rel(tables); w.Write(3); Rel(schemas); w.Write(2);
            // tables: name, hash, schema, data type, row size, rows, row count
            Rel(Name("Root")); w.Write(0u); Rel(schemas); w.Write(13u); w.Write(8u); Rel(rootRow); w.Write(1u);
            Rel(Name("Item")); w.Write(0u); Rel(itemSchema); w.Write(13u); w.Write(8u); Rel(itemRows); w.Write(2u);
            Rel(int.MinValue); w.Write(0u); Rel(int.MinValue); w.Write(1u); w.Write(1u); Rel(chars); w.Write(10u);
            // schemas: name, hash, schema hash, size, columns, column count; columns: name, hash, type, flags, offset, schema
            Rel(Name("RootSchema")); w.Write(0u); w.Write(0u); w.Write(8u); Rel(rootCols); w.Write(1u);
            Rel(Name("items")); w.Write(0u); w.Write((ushort)14); w.Write((ushort)0); w.Write(0u); Rel(itemSchema);
            Rel(Name("ItemSchema")); w.Write(0u); w.Write(0u); w.Write(8u); Rel(itemCols); w.Write(2u);
            Rel(Name("packId")); w.Write(0u); w.Write((ushort)6); w.Write((ushort)0); w.Write(0u); Rel(int.MinValue);
            Rel(Name("name")); w.Write(0u); w.Write((ushort)11); w.Write((ushort)0); w.Write(4u); Rel(int.MinValue);
            // rows
            Rel(itemRows); w.Write(2u);
            w.Write(5); Rel(chars);
            w.Write(7); Rel(chars + 5);
            // The string must be exactly ten bytes, because the name list starts at the fixed
            // offset 250, which the next line asserts.
            w.Write(Encoding.ASCII.GetBytes(chars10));
            Assert.Equal(names, ms.Position);
            foreach (var n in nameList) w.Write(Encoding.ASCII.GetBytes(n + "\0"));
            return ms.ToArray();
        }

        [Fact]
        public void XmlConverterRendersTablesFollowingReferences()
        {
            var parser = DataParser.Open(new MemoryStream(WriteSimData()));

            var xml = XElement.Parse(new DataParserXMLConverter().ToXml(parser));

            Assert.Equal("Root", xml.Name.LocalName);
            var items = xml.Element("items").Elements("ItemSchema").ToArray();
            Assert.Equal(2, items.Length);
            Assert.Equal("5", items[0].Element("packId").Attribute("data_value").Value);
            Assert.Equal("Int32", items[0].Element("packId").Attribute("data_type").Value);
            Assert.Equal("EP01", items[0].Element("name").Attribute("data_value").Value);
            Assert.Equal("7", items[1].Element("packId").Attribute("data_value").Value);
            Assert.Equal("GP02", items[1].Element("name").Attribute("data_value").Value);
        }

        [Fact]
        public void XmlConverterEscapesStringValues()
        {
            // The replacement keeps four characters per name, so every row offset into the
            // character table stays valid. XElement.Parse throws on a raw ampersand in an
            // attribute, so a pass means the converter escaped it.
            var parser = DataParser.Open(new MemoryStream(WriteSimData("C&D1\0GP02\0")));

            var xml = XElement.Parse(new DataParserXMLConverter().ToXml(parser));

            var items = xml.Element("items").Elements("ItemSchema").ToArray();
            Assert.Equal("C&D1", items[0].Element("name").Attribute("data_value").Value);
        }
    }
}
