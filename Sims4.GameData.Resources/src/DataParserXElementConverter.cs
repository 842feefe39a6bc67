/*
 * Converts a DataParser's tables into an XElement tree, starting from the rows of table 0 and
 * expanding references into nested elements. ToXML walks each selected column of every table-0
 * row. It writes plain values as data_type and data_value attributes, reads string references as
 * zero-terminated character runs, and passes vector and other references to AppendToXML.
 * AppendToXML writes the target rows as one element per row and recurses through further
 * references; for a target table with no schema it writes a single CDATA text block built by
 * CreateCDATA. GetReference maps an absolute byte offset to a table and row, and one stackCounter
 * passed by reference caps the total number of recursive calls in a conversion.
 */
using System.Linq;
using System.Text;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.PackageHelper;

namespace Sims4.GameData.Resources
{
    using System;
    using System.Xml.Linq;

    /// <summary>
    /// Has no instance fields, and the recursion counter lives inside each ToXML call, so the
    /// shared Default instance can be reused for any number of conversions.
    /// </summary>
    public sealed class DataParserXElementConverter
    {
        public static DataParserXElementConverter Default { get; } = new DataParserXElementConverter();

        /// <summary>
        /// Builds the tree through ToXML. tableNames limits which columns of table 0 are written,
        /// and an empty list means all of them.
        /// </summary>
        public XElement ToXElement(DataParser dataParser, bool insertComments = false, params string[] tableNames)
        {
            return this.ToXML(dataParser, insertComments, tableNames);
        }

        /// <summary>
        /// Serializes the finished tree with XElement.ToString, so the indentation comes from LINQ
        /// to XML rather than being built by hand.
        /// </summary>
        public string ToXml(DataParser dataParser, bool insertComments = false, params string[] tableNames)
        {
            var element = this.ToXElement(dataParser, insertComments, tableNames);

            return element.ToString();
        }

        /// <summary>
        /// Writes the rows of table index from rowStartIndex up to, but not including, rowEndIndex
        /// into parentElement. An end of -1 means the single row at rowStartIndex, clamped to the
        /// table length. A start of -1 (an unresolved reference) or an empty range writes nothing.
        /// </summary>
        private void AppendToXML(XElement parentElement,
            DataParser dataParser,
            int index,
            int rowStartIndex,
            int rowEndIndex,
            bool insertComments,
            ref int stackCounter)
        {
            // Counts every call, not the current depth, because the counter is never decremented.
            // After 10000 calls in one conversion, each further expansion returns without output.
            if (stackCounter++ >= 10000)
                return;

            // This test comes before the table lookup because an unresolved reference arrives with
            // index -1 as well as start -1, and Tables[-1] would throw.
            if (rowStartIndex == -1 || (rowEndIndex == rowStartIndex))
                return;

            var table = dataParser.Tables[index];
            var tableData = dataParser.TableData[index];

            // Example: start 5 in a table of 6 rows gives end 6. Start 5 in a table of 5 rows
            // gives end 5, so the loop writes nothing.
            if (rowEndIndex == -1) rowEndIndex = Math.Min(rowStartIndex + 1, tableData.Row.Length);

            if (table.Schema != null)
            {
                for (var k = rowStartIndex; k < rowEndIndex; k++)
                {
                    // Each row becomes its own element named after the schema, holding one child
                    // per column. At the top level, by contrast, columns go directly under the
                    // root.
                    var row = new XElement(table.Schema.Name);

                    for (var columnIndex = 0; columnIndex < table.Schema.NumColumns; columnIndex++)
                    {
                        var originalElement = new XElement(table.Schema.Columns[columnIndex].Name);

                        // Cells are stored as an object array per row. A cell that implements
                        // IReference is followed instead of being written as a value.
                        var refer = ((object[])tableData.Row[k].Value)[columnIndex] as DataParser.IReference;
                        if (refer != null)
                        {
                            // When the high bit of DataOffset is set, nothing is followed and the
                            // column element stays empty.
                            if ((refer.DataOffset & 0x80000000L) == 0) // External
                            {
                                var referenceTargetIndex = -1;
                                var referenceTargetRowIndex = -1;
                                var referenceTargetRowIndexEnd = -1;

                                // The target is an absolute offset: the cell's DataOffset plus the
                                // start of row k. Example: RowOffset 100, SchemaSize 16, k 2 and
                                // DataOffset 8 give 100 + 32 + 8 = 140, which GetReference then
                                // maps to a table and row.
                                var o = refer.DataOffset + table.RowOffset;
                                if (table.Schema != null) o += (int)table.Schema.SchemaSize * k;
                                referenceTargetIndex = this.GetReference(dataParser, o, out referenceTargetRowIndex);

                                if (refer is DataParser.VectorReference)
                                {
                                    var vector = (DataParser.VectorReference)refer;

                                    // A vector covers Count consecutive rows from its target row.
                                    // For example, target row 3 with Count 4 writes rows 3 to 6.
                                    referenceTargetRowIndexEnd = referenceTargetRowIndex + (int)vector.Count;

                                    this.AppendToXML(originalElement,
                                        dataParser,
                                        referenceTargetIndex,
                                        referenceTargetRowIndex,
                                        referenceTargetRowIndexEnd,
                                        insertComments,
                                        ref stackCounter);
                                }
                                else if (refer is DataParser.StringReference)
                                {
                                    // An offset that lies in no table leaves the column element
                                    // without attributes.
                                    if (referenceTargetIndex != -1)
                                    {
                                        var cstrTable = dataParser.TableData[referenceTargetIndex];
                                        // Each row of the target table holds one character in its
                                        // first cell, and characters are taken from the target row
                                        // until the first zero. Example: rows 'a', 'b', '\0' give
                                        // "ab". Without a zero, reading runs to the table's last
                                        // row.
                                        var str = new string(cstrTable.Row.Skip(referenceTargetRowIndex)
                                            .TakeWhile(entry => (char)((object[])entry.Value)[0] != 0x0)
                                            .Select(entry => (char)((object[])entry.Value)[0])
                                            .ToArray());
                                        originalElement.SetAttributeValue("data_type", "String");
                                        originalElement.SetAttributeValue("data_value", str);
                                    }
                                }
                                else // must be IndirectReference
                                {
                                    // Other references pass an end of -1, so exactly one target
                                    // row is written.
                                    this.AppendToXML(originalElement,
                                        dataParser,
                                        referenceTargetIndex,
                                        referenceTargetRowIndex,
                                        referenceTargetRowIndexEnd,
                                        insertComments,
                                        ref stackCounter);
                                }
                            }
                        }
                        else
                        {
                            var val = ((object[])tableData.Row[k].Value)[columnIndex];
                            // A null cell has no type, so it gets neither data_type nor data_value.
                            var type = val?.GetType();

                            originalElement.SetAttributeValue("data_type", type?.Name);
                            if (val != null)
                            {
                                if (type == typeof(LocalizationKey))
                                {
                                    // Localization keys are written as eight hex digits; for
                                    // example, key 255 becomes 0x000000FF.
                                    originalElement.SetAttributeValue("data_value",
                                        $"0x{((LocalizationKey)val).Key:X8}");
                                    // The looked-up text goes into the row element, not the column
                                    // element, so the comment appears among the row's columns.
                                    if (insertComments)
                                        this.AppendComment(row, (LocalizationKey)val);
                                }
                                else if (type == typeof(DataParser.TableSetReference))
                                {
                                    // Uses eight hex digits here, while CreateCDATA writes the
                                    // same kind of value with sixteen.
                                    originalElement.SetAttributeValue("data_value",
                                        $"0x{((DataParser.TableSetReference)val).Value:X8}");
                                }
                                else { originalElement.SetAttributeValue("data_value", val); }
                            }
                        }

                        row.Add(originalElement);
                    }

                    parentElement.Add(row);
                }

                // Schema tables end here; only schema-less tables fall through to the CDATA block.
                return;
            }

            /** build as CDATA **/
            {
                // The leading newline puts the CDATA text on its own line after the opening
                // marker.
                var sb = new StringBuilder(128).AppendLine();
                this.CreateCDATA(sb, dataParser, table, tableData, rowStartIndex, rowEndIndex, insertComments,
                    ref stackCounter); // no tabs, no indent
                // All rows of the range end up in one CDATA node rather than one node per row.
                var data = new XCData(sb.ToString());

                parentElement.Add(data);
            }
        }

        /// <summary>
        /// Writes a schema-less table as flat text: a header line, then one value per row with
        /// ",\n" between rows. Table references are expanded inline by recursion, which counts
        /// against the same stackCounter bound as AppendToXML.
        /// </summary>
        private void CreateCDATA(StringBuilder sb,
            DataParser dataParser,
            TableInfo root,
            TableData rootData,
            int rowStartIndex,
            int rowEndIndex,
            bool insertComments,
            ref int stackCounter)
        {
            if (stackCounter++ >= 10000)
                return;

            // Each recursive call, including one for a referenced table, starts its own header
            // line. Nested tables therefore appear as further header-delimited sections inside the
            // same text.
            sb.AppendLine($"---- {root.DataType.ToString()} ----");
            for (var k = rowStartIndex; k < rowEndIndex; k++)
            {
                var val = ((object[])rootData.Row[k].Value)[0];

                // String8 cells hold localization keys, written as eight hex digits followed by an
                // optional // comment with the looked-up text.
                if (root.DataType == DataType.String8)
                {
                    sb.AppendFormat("0x{0:X8}", ((LocalizationKey)val).Key);
                    if (insertComments)
                        this.AppendComment(sb, (LocalizationKey)val);
                }
                else if (root.DataType == DataType.TableSetReference)
                {
                    // Uses sixteen hex digits; for example, value 1 becomes 0x0000000000000001.
                    sb.AppendFormat("0x{0:X16}", ((DataParser.TableSetReference)val).Value);
                }
                else if (root.DataType == DataType.Boolean)
                {
                    // Boolean rows write nothing, and continue also skips the separator at the end
                    // of the loop.
                    continue;
                }
                else if (root.DataType == DataType.WChar)
                {
                    // A zero character is shown as the two characters backslash and 0, so
                    // terminators stay visible in the text.
                    if ((char)val == 0x00) sb.Append("\\0");
                    else sb.Append(val);
                }
                else if (root.DataType == DataType.TableReference)
                {
                    var reference = (DataParser.IReference)val;

                    var tableIndex = -1;
                    var rowIndex = -1;
                    var rowIndexEnd = -1;

                    // The row stride is added only when the table has a schema. For a schema-less
                    // table, every row uses RowOffset as its base.
                    var o = reference.DataOffset + root.RowOffset;
                    if (root.Schema != null) o += (int)root.Schema.SchemaSize * k;
                    tableIndex = this.GetReference(dataParser, o, out rowIndex);

                    if (reference is DataParser.StringReference)
                    {
                        // this should be handled by other place which is unnecessary in this function
                    }
                    else
                    {
                        if (reference is DataParser.VectorReference)
                        {
                            var vector = (DataParser.VectorReference)reference;

                            // Example: target row 10 with Count 3 expands rows 10 to 12.
                            rowIndexEnd = rowIndex + (int)vector.Count;
                        }
                        else rowIndexEnd = rowIndex + 1;

                        // A non-vector reference covers a single row. An unresolved reference
                        // writes nothing.
                        if (tableIndex != -1)
                            this.CreateCDATA(sb, dataParser,
                                dataParser.Tables[tableIndex],
                                dataParser.TableData[tableIndex],
                                rowIndex, rowIndexEnd,
                                insertComments,
                                ref stackCounter);
                    }
                }
                else { sb.Append(val); }

                // The separator follows every row but the last, so a three-row range gives
                // "a,\nb,\nc".
                if ((k + 1) < rowEndIndex)
                    sb.Append(',')
                        .AppendLine();
            }
        }

        /// <summary>
        /// Builds the root from table 0 only; every other table is reached through references.
        /// </summary>
        private XElement ToXML(DataParser dataParser,
            bool insertComments,
            string[] tableNames)
        {
            // Shared through ref by every AppendToXML call below, so the 10000 limit applies to
            // the whole conversion.
            var stackCounter = 0;

            // The root is named "root" when table 0 has no schema name or when that name equals
            // the table name; otherwise it takes the schema name. For example, a table "Tuning"
            // with schema "Tuning" gives <root name="Tuning">.
            var root = new XElement(dataParser.Tables[0].Schema?.Name == null ||
                                    dataParser.Tables[0].Schema.Name == dataParser.Tables[0].Name
                    ? "root"
                    : dataParser.Tables[0].Schema.Name,
                new XAttribute("name", dataParser.Tables[0].Name));

            var table = dataParser.Tables[0];
            var tableData = dataParser.TableData[0];

            // Columns of every row are added directly under the root, so several rows repeat the
            // same column names side by side. A table 0 without a schema yields an empty root.
            for (var rowIndex = 0; rowIndex < tableData.Row.Length; rowIndex++)
            {
                if (table.Schema != null)
                {
                    for (var columnIndex = 0; columnIndex < table.Schema.NumColumns; columnIndex++)
                    {
                        // A null or empty tableNames keeps every column. Otherwise, only columns
                        // whose name exactly matches an entry are written.
                        if (tableNames == null ||
                            tableNames.Length == 0 ||
                            tableNames.FirstOrDefault(k => k == table.Schema.Columns[columnIndex].Name) != null)
                        {
                            var originalElement = new XElement(table.Schema.Columns[columnIndex].Name);

                            var refer =
                                ((object[])tableData.Row[rowIndex].Value)[columnIndex] as DataParser.IReference;
                            if (refer != null)
                            {
                                if ((refer.DataOffset & 0x80000000L) == 0) // External
                                {
                                    var referenceTargetIndex = -1;
                                    var referenceTargetRowIndex = -1;
                                    var referenceTargetRowIndexEnd = -1;

                                    var o = refer.DataOffset + table.RowOffset;
                                    if (table.Schema != null) o += (int)table.Schema.SchemaSize * rowIndex;
                                    referenceTargetIndex = this.GetReference(dataParser, o,
                                        out referenceTargetRowIndex);

                                    // Unlike AppendToXML, string references are tested first here.
                                    // A vector or indirect reference then goes to AppendToXML,
                                    // with an end of -1 in the indirect case.
                                    if (refer is DataParser.StringReference)
                                    {
                                        if (referenceTargetIndex != -1)
                                        {
                                            var cstrTable = dataParser.TableData[referenceTargetIndex];
                                            var str = new string(cstrTable.Row
                                                .Skip(referenceTargetRowIndex)
                                                .TakeWhile(row => (char)((object[])row.Value)[0] != 0x0)
                                                .Select(row => (char)((object[])row.Value)[0])
                                                .ToArray());
                                            originalElement.SetAttributeValue("data_type", "String");
                                            originalElement.SetAttributeValue("data_value", str);
                                        }
                                    }
                                    else
                                    {
                                        if (refer is DataParser.VectorReference)
                                        {
                                            var vector = (DataParser.VectorReference)refer;

                                            referenceTargetRowIndexEnd = referenceTargetRowIndex + (int)vector.Count;
                                        }

                                        this.AppendToXML(originalElement,
                                            dataParser,
                                            referenceTargetIndex,
                                            referenceTargetRowIndex,
                                            referenceTargetRowIndexEnd,
                                            insertComments,
                                            ref stackCounter);
                                    }
                                }
                            }
                            else
                            {
                                var val = ((object[])tableData.Row[rowIndex].Value)[columnIndex];
                                // data_type is the runtime type name, for example UInt32 for a
                                // uint cell.
                                var type = val?.GetType();

                                originalElement.SetAttributeValue("data_type", type?.Name);
                                if (val != null)
                                {
                                    if (type == typeof(LocalizationKey))
                                    {
                                        originalElement.SetAttributeValue("data_value",
                                            $"0x{((LocalizationKey)val).Key:X8}");
                                        // At this level the comment is appended to the root, after
                                        // the column elements already added.
                                        if (insertComments)
                                            this.AppendComment(root, (LocalizationKey)val);
                                    }
                                    else if (type == typeof(DataParser.TableSetReference))
                                    {
                                        originalElement.SetAttributeValue("data_value",
                                            $"0x{((DataParser.TableSetReference)val).Value:X8}");
                                    }
                                    else if (val is ulong)
                                    {
                                        // Unsigned integers are shown as zero-padded hex only at
                                        // this top level. Rows written by AppendToXML use the
                                        // value's default text.
                                        originalElement.SetAttributeValue("data_value", $"0x{((ulong)val):X16}");
                                    }
                                    else if (val is uint)
                                    {
                                        originalElement.SetAttributeValue("data_value", $"0x{((uint)val):X8}");
                                    }
                                    else if (val is ushort)
                                    {
                                        originalElement.SetAttributeValue("data_value", $"0x{((ushort)val):X4}");
                                    }
                                    else { originalElement.SetAttributeValue("data_value", val); }
                                }
                            }

                            // Every selected column is added even when it got no attributes, such
                            // as an unresolved reference or one with the high bit set.
                            root.Add(originalElement);
                        }
                    }
                }
            }

            return root;
        }

        /// <summary>
        /// Adds nothing for key 0. A key with no found text yields an empty comment.
        /// </summary>
        private XElement AppendComment(XElement parentElement, LocalizationKey locKey)
        {
            if (locKey.Key != 0x0)
                parentElement.Add(new XComment(LocaleStringFinder3.GetString(locKey.Key) ?? ""));
            return parentElement;
        }

        private StringBuilder AppendComment(StringBuilder sb, LocalizationKey locKey)
        {
            // Real newlines in the text are written as backslash-n, so the comment stays on one
            // line of the CDATA text.
            if (locKey.Key != 0x0)
                sb.Append($"  // {(LocaleStringFinder3.GetString(locKey.Key) ?? "").Replace("\n", "\\n")}");
            return sb;
        }

        /// <summary>
        /// Maps an absolute byte offset to a table index and a row. Both are -1 when no table
        /// contains the offset.
        /// </summary>
        private int GetReference(DataParser dataParser, int dataOffset, out int index)
        {
            // Tables are searched from last to first, so if two byte ranges overlap, the later
            // table wins.
            for (var k = dataParser.Tables.Length - 1; k >= 0; k--) // reverse
            {
                var tableInfo = dataParser.Tables[k];
                // Each table spans RowCount * RowSize bytes starting at RowOffset, with the end
                // excluded.
                if (dataOffset >= tableInfo.RowOffset &&
                    dataOffset < tableInfo.RowOffset + (uint)(tableInfo.RowCount * tableInfo.RowSize))
                {
                    // Example: RowOffset 200 and RowSize 8 put offset 236 in row (236 - 200) / 8 =
                    // 4. Integer division maps any offset inside a row to that row.
                    index = (dataOffset - tableInfo.RowOffset) / (int)tableInfo.RowSize;
                    return k;
                }
            }

            index = -1;
            return -1;
        }
    }
}
