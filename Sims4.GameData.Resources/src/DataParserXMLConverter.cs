/*
 * Produces the same kind of XML as hand-indented text, starting from table 0 and following
 * references into nested rows. ToXML writes one element per selected column of each table-0 row
 * and hands each followed reference to AppendToXML. AppendToXML picks the commented or plain
 * writer by insertComments and decrements the stackCounter field after it returns. Each writer
 * emits the target rows, splicing attributes in just before the open tag's closing '>', and
 * recurses through AppendToXML for vector and indirect references; tables without a schema get a
 * CDATA block instead. ToXElement parses the finished text, and the counter is an instance field
 * that each conversion on the instance resets and reuses.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.PackageHelper;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// Builds the XML as hand-indented text in a StringBuilder. stackCounter tracks the current
    /// nesting depth of one conversion and is reset at the start of each conversion.
    /// </summary>
    public sealed class DataParserXMLConverter
    {
        private int stackCounter;

        /// <summary>
        /// The text is parsed back into a tree.
        /// </summary>
        public XElement ToXElement(DataParser dataParser, bool insertComments = false, params string[] tableNames)
        {
            // XElement.Parse throws if the built text is not well-formed XML.
            return XElement.Parse(this.ToXML(dataParser, insertComments, tableNames));
        }

        /// <summary>
        /// Returns the hand-built text as is, so its layout is the one written below rather than
        /// LINQ to XML's.
        /// </summary>
        public string ToXml(DataParser dataParser, bool insertComments = false, params string[] tableNames)
        {
            return this.ToXML(dataParser, insertComments, tableNames);
        }

        /// <summary>
        /// Chooses the writer by insertComments, then lowers the counter after the writer returns.
        /// This balances the increment each writer makes on entry, including when the writer
        /// returns early.
        /// </summary>
        private void AppendToXML(StringBuilder sb,
            int indent,
            DataParser dataParser,
            int index,
            int rowStartIndex,
            int rowEndIndex,
            bool insertComments)
        {
            if (insertComments)
            {
                // The commented writer also looks up localization text for keys, both in rows and
                // in CDATA.
                this.AppendToXMLWithComment(sb, indent, dataParser, index, rowStartIndex, rowEndIndex);
                this.stackCounter--;
                return;
            }

            this.AppendToXMLNoComment(sb, indent, dataParser, index, rowStartIndex, rowEndIndex);
            this.stackCounter--;
        }

        private void AppendToXMLWithComment(StringBuilder sb,
            int indent,
            DataParser dataParser,
            int index,
            int rowStartIndex,
            int rowEndIndex)
        {
            // See the stackCounter note on the class. Once the nesting limit is reached, the
            // deeper subtree produces nothing.
            if (this.stackCounter++ == 10000)
                return;

            // This check comes after the counter increment, so an early return here is still
            // balanced by the decrement in AppendToXML.
            if (rowStartIndex == -1 || (rowEndIndex == rowStartIndex))
                return;

            var table = dataParser.Tables[index];
            var tableData = dataParser.TableData[index];

            // An end of -1 means one row, clamped to the table length; for example, start 4 in a
            // 4-row table gives end 4 and no output.
            if (rowEndIndex == -1) rowEndIndex = Math.Min(rowStartIndex + 1, tableData.Row.Length);

            // Schema tables write one element per row; other tables fall through to the CDATA
            // block below.
            if (table.Schema != null)
            {
                for (var k = rowStartIndex; k < rowEndIndex; k++)
                {
                    // Each row is an element named after the schema, indented by indent*2 spaces,
                    // with its columns one level deeper.
                    sb.Append(new string(' ', indent * 2))
                        .Append("<")
                        .Append(table.Schema.Name)
                        .Append(">").AppendLine();

                    // Finds the length of the longest column name, used to pad attributes into one
                    // aligned column. An empty name counts as 0, and FirstOrDefault yields 0 when
                    // there are no columns. The result is the same for every row.
                    var longestColumnLen = table.Schema.Columns
                        .Select(column => !string.IsNullOrEmpty(column.Name)
                            ? column.Name.Length
                            : 0)
                        .OrderByDescending(length => length)
                        .FirstOrDefault();
                    for (var j = 0; j < table.Schema.NumColumns; j++)
                    {
                        // The open tag is written with its '>' last, so later inserts at sb.Length
                        // - 1 land just before it.
                        sb.Append(new string(' ', (indent + 1) * 2))
                            .Append("<")
                            .Append(table.Schema.Columns[j].Name)
                            .Append(">");

                        // lastLen marks where the open tag ended. If nothing is appended after it,
                        // the column closes below as a self-closing or same-line tag.
                        var lastLen = sb.Length;
                        var refer = ((object[])tableData.Row[k].Value)[j] as DataParser.IReference;
                        if (refer != null)
                        {
                            // With the high bit set, nothing is followed and the column closes as
                            // a self-closing tag.
                            if ((refer.DataOffset & 0x80000000L) == 0) // External
                            {
                                var referenceTargetIndex = -1;
                                var referenceTargetRowIndex = -1;
                                var referenceTargetRowIndexEnd = -1;

                                var o = refer.DataOffset + table.RowOffset;
                                // The target is DataOffset plus the start of row k. For example,
                                // RowOffset 64, SchemaSize 12, k 3 and DataOffset 4 give 104.
                                if (table.Schema != null) o += (int)table.Schema.SchemaSize * k;
                                referenceTargetIndex = this.GetReference(dataParser, o, out referenceTargetRowIndex);

                                if (refer is DataParser.VectorReference)
                                {
                                    // The newline ends the open-tag line, so nested rows start on
                                    // their own lines, two levels below the column.
                                    sb.AppendLine();

                                    var vector = (DataParser.VectorReference)refer;

                                    // Example: target row 2 with Count 5 writes rows 2 to 6.
                                    referenceTargetRowIndexEnd = referenceTargetRowIndex + (int)vector.Count;

                                    this.AppendToXML(sb, indent + 2,
                                        dataParser,
                                        referenceTargetIndex,
                                        referenceTargetRowIndex,
                                        referenceTargetRowIndexEnd,
                                        true);
                                }
                                else if (refer is DataParser.StringReference && referenceTargetIndex == -1)
                                {
                                    // A string reference that lies in no table writes nothing.
                                }
                                else if (refer is DataParser.StringReference)
                                {
                                    var cstrTable = dataParser.TableData[referenceTargetIndex];
                                    // Characters are read one per row from the target row up to
                                    // the first zero; for example, rows 'h', 'i', '\0' give "hi".
                                    var str = new string(cstrTable.Row
                                        .Skip(referenceTargetRowIndex)
                                        .TakeWhile(row => (char)((object[])row.Value)[0] != 0x0)
                                        .Select(row => (char)((object[])row.Value)[0])
                                        .ToArray());
                                    // A string containing a newline is written as element text
                                    // after the open tag, and the column is then closed on its own
                                    // line.
                                    if (str.IndexOf('\n') == -1)
                                    {
                                        // Single-line strings become attributes. The padding is
                                        // longestColumnLen minus this column's name length, for
                                        // example 10 - 2 = 8 spaces for a column "id", so the
                                        // attributes of all columns line up.
                                        sb.Insert(sb.Length - 1,
                                            new string(' ',
                                                longestColumnLen - table.Schema.Columns[j].Name.Length));
                                        sb.Insert(sb.Length - 1, string.Format(" {0}=\"{1}\"", "data_type", "String"));
                                        // SecurityElement.Escape replaces the XML special
                                        // characters with entities, so the text can sit inside a
                                        // quoted attribute.
                                        sb.Insert(sb.Length - 1, string.Format(" {0}=\"{1}\"", "data_value", System.Security.SecurityElement.Escape(str)));
                                        // Resetting lastLen after the inserts marks the column as
                                        // having no body, so it closes as a self-closing tag.
                                        lastLen = sb.Length;
                                    }
                                    else
                                        sb.Append(new string(' ', (indent + 2) * 2))
                                            .Append(System.Security.SecurityElement.Escape(str).Replace("\n",
                                                new string(' ', (indent + 2) * 2) + "\n"))
                                            .AppendLine();
                                }
                                else // must be IndirectReference
                                {
                                    // Indirect references pass an end of -1, so one target row is
                                    // written.
                                    sb.AppendLine();

                                    this.AppendToXML(sb, indent + 2,
                                        dataParser,
                                        referenceTargetIndex,
                                        referenceTargetRowIndex,
                                        referenceTargetRowIndexEnd,
                                        true);
                                }
                            }
                        }
                        else
                        {
                            var val = ((object[])tableData.Row[k].Value)[j];
                            var type = val?.GetType();

                            // For plain values, padding and data_type go in before the '>'. A null
                            // cell still gets data_type, formatted as an empty string, and gets no
                            // data_value.
                            sb.Insert(sb.Length - 1,
                                new string(' ',
                                    longestColumnLen -
                                    table.Schema.Columns[j].Name.Length));
                            sb.Insert(sb.Length - 1, string.Format(" {0}=\"{1}\"", "data_type", type?.Name));
                            // Marks the column as bodiless so far; each later insert moves the
                            // mark again.
                            lastLen = sb.Length;

                            if (val != null)
                            {
                                if (type == typeof(LocalizationKey))
                                {
                                    var loc = (LocalizationKey)val;

                                    // Keys are written as eight hex digits, for example 0x000000FF
                                    // for key 255.
                                    sb.Insert(sb.Length - 1, string.Format(" {0}=\"0x{1:X8}\"", "data_value", loc.Key));
                                    lastLen = sb.Length;

                                    // For a nonzero key, a comment follows on the next line, two
                                    // levels deeper. Appending it makes sb longer than lastLen, so
                                    // the column later closes on its own line.
                                    if (loc.Key != 0x0)
                                    {
                                        sb.AppendLine();
                                        sb.Append(new string(' ', (indent + 2) * 2)).Append("<!-- ");
                                        // indented comment
                                        var sstr = LocaleStringFinder3.GetString(loc.Key) ?? "";
                                        // The searched text is the two characters backslash and n,
                                        // not a newline. Each such pair becomes a line break, with
                                        // the text indented one level further inside the comment.
                                        if (sstr.IndexOf("\\n") != -1)
                                        {
                                            sb.AppendLine();
                                            sb
                                                .Append(new string(' ', (indent + 3) * 2))
                                                .Append(sstr.Replace("\\n",
                                                    "\n" + new string(' ', (indent + 3) * 2)))
                                                .AppendLine();
                                            sb.Append(new string(' ', (indent + 2) * 2));
                                        }
                                        else
                                            sb.Append(sstr).Append(' ');

                                        // Single-line text already ends with a space, matching the
                                        // "<!-- " opening.
                                        sb.Append("-->").AppendLine();
                                    }
                                }
                                else if (type == typeof(DataParser.TableSetReference))
                                {
                                    var d = (DataParser.TableSetReference)val;
                                    // Uses eight hex digits; for example, value 16 becomes
                                    // 0x00000010.
                                    sb.Insert(sb.Length - 1, string.Format(" {0}=\"0x{1:X8}\"", "data_value", d.Value));
                                    lastLen = sb.Length;
                                }
                                else
                                {
                                    // Other values are formatted with string.Format's default text
                                    // for their type, under the current culture.
                                    sb.Insert(sb.Length - 1, string.Format(" {0}=\"{1}\"", "data_value", val));
                                    lastLen = sb.Length;
                                }
                            }
                        } // end-if

                        // No body was written. If the buffer still ends with the open tag's '>', a
                        // '/' goes before it, turning <id data_type="Int32"> into <id
                        // data_type="Int32"/>; otherwise a closing tag follows on the same line.
                        if (lastLen == sb.Length)
                        {
                            if (sb[lastLen - 1] == '>') sb.Insert(sb.Length - 1, "/");
                            else
                            {
                                sb
                                    .Append("</")
                                    .Append(table.Schema.Columns[j].Name)
                                    .Append(">");
                            }
                        }
                        else
                        {
                            // A body was written, and it ends with a newline, so the closing tag
                            // gets its own indented line.
                            sb
                                .Append(new string(' ', (indent + 1) * 2))
                                .Append("</")
                                .Append(table.Schema.Columns[j].Name)
                                .Append(">");
                        }

                        sb.AppendLine();
                    } // end for

                    // Closes the row at the same indent as its open tag.
                    sb.Append(new string(' ', indent * 2))
                        .Append("</")
                        .Append(table.Schema.Name)
                        .Append(">").AppendLine();
                }

                return;
            }

            /** build as CDATA **/
            {
                // Schema-less tables become a CDATA section: a header naming the data type, then
                // one row value per line, with every line ending in a comma, including the last.
                sb.Append(new string(' ', indent * 2)).Append("<![CDATA[").AppendLine();
                sb.Append(new string(' ', (indent + 1) * 2)).Append("---- ").Append(table.DataType)
                    .Append(" ----").AppendLine();
                for (var k = rowStartIndex; k < rowEndIndex; k++)
                {
                    var val = ((object[])tableData.Row[k].Value)[0];

                    // String8 rows hold localization keys. The looked-up text follows as a //
                    // comment, with real newlines written as backslash-n.
                    if (table.DataType == DataType.String8)
                    {
                        sb.Append(new string(' ', (indent + 1) * 2))
                            .AppendFormat("0x{0:X8}", ((LocalizationKey)val).Key)
                            .Append(',');

                        var s = (LocalizationKey)val;
                        if (s.Key != 0x0)
                        {
                            sb.Append("  // ")
                                .Append((LocaleStringFinder3.GetString(s.Key) ?? "").Replace("\n", "\\n"));
                        }

                        sb.AppendLine();
                    }
                    else if (table.DataType != DataType.Boolean)
                    {
                        sb.Append(new string(' ', (indent + 1) * 2))
                            .Append(val)
                            .Append(',')
                            .AppendLine();
                    }
                } // end-for

                // The closing marker sits at the same indent as the opening one.
                sb.Append(new string(' ', indent * 2)).Append("]]>").AppendLine();
            }
        }

        /// <summary>
        /// Uses the same layout as AppendToXMLWithComment. It differs only in writing no comments
        /// for localization keys, whether in rows or in CDATA.
        /// </summary>
        private void AppendToXMLNoComment(StringBuilder sb,
            int indent,
            DataParser dataParser,
            int index,
            int rowStartIndex,
            int rowEndIndex)
        {
            // Same depth guard as the commented writer; the matching decrement comes from
            // AppendToXML.
            if (this.stackCounter++ == 10000)
                return;

            if (rowStartIndex == -1 || (rowEndIndex == rowStartIndex))
                return;

            var table = dataParser.Tables[index];
            var tableData = dataParser.TableData[index];

            if (rowEndIndex == -1) rowEndIndex = Math.Min(rowStartIndex + 1, tableData.Row.Length);

            if (table.Schema != null)
            {
                for (var k = rowStartIndex; k < rowEndIndex; k++)
                {
                    sb.Append(new string(' ', indent * 2))
                        .Append("<")
                        .Append(table.Schema.Name)
                        .Append(">").AppendLine();

                    var longestColumnLen = table.Schema.Columns
                        .Select(column => !string.IsNullOrEmpty(column.Name)
                            ? column.Name.Length
                            : 0)
                        .OrderByDescending(length => length)
                        .FirstOrDefault();
                    for (var j = 0; j < table.Schema.NumColumns; j++)
                    {
                        sb.Append(new string(' ', (indent + 1) * 2))
                            .Append("<")
                            .Append(table.Schema.Columns[j].Name)
                            .Append(">");

                        // Same marker as in the commented writer: an unchanged length later means
                        // the column had no body.
                        var lastLen = sb.Length;

                        var refer = ((object[])tableData.Row[k].Value)[j] as DataParser.IReference;
                        if (refer != null)
                        {
                            if ((refer.DataOffset & 0x80000000L) == 0) // External
                            {
                                var referenceTargetIndex = -1;
                                var referenceTargetRowIndex = -1;
                                var referenceTargetRowIndexEnd = -1;

                                var o = refer.DataOffset + table.RowOffset;
                                if (table.Schema != null) o += (int)table.Schema.SchemaSize * k;
                                referenceTargetIndex = this.GetReference(dataParser, o, out referenceTargetRowIndex);

                                if (refer is DataParser.VectorReference)
                                {
                                    var vector = (DataParser.VectorReference)refer;

                                    sb.AppendLine();

                                    referenceTargetRowIndexEnd = referenceTargetRowIndex + (int)vector.Count;

                                    // Recursion goes through AppendToXML with insertComments
                                    // false, so nested tables also stay comment-free.
                                    this.AppendToXML(sb, indent + 2,
                                        dataParser,
                                        referenceTargetIndex,
                                        referenceTargetRowIndex,
                                        referenceTargetRowIndexEnd,
                                        false);
                                }
                                else if (refer is DataParser.StringReference && referenceTargetIndex == -1)
                                {
                                    // A string reference that lies in no table writes nothing.
                                }
                                else if (refer is DataParser.StringReference)
                                {
                                    var cstrTable = dataParser.TableData[referenceTargetIndex];
                                    var str = new string(cstrTable.Row
                                        .Skip(referenceTargetRowIndex)
                                        .TakeWhile(row => (char)((object[])row.Value)[0] != 0x0)
                                        .Select(row => (char)((object[])row.Value)[0])
                                        .ToArray());
                                    if (str.IndexOf('\n') == -1)
                                    {
                                        sb.Insert(sb.Length - 1,
                                            new string(' ',
                                                longestColumnLen - table.Schema.Columns[j].Name.Length));
                                        sb.Insert(sb.Length - 1, string.Format(" {0}=\"{1}\"", "data_type", "String"));
                                        sb.Insert(sb.Length - 1, string.Format(" {0}=\"{1}\"", "data_value", System.Security.SecurityElement.Escape(str)));
                                        lastLen = sb.Length;
                                    }
                                    else
                                        sb.Append(new string(' ', (indent + 2) * 2))
                                            .Append(System.Security.SecurityElement.Escape(str).Replace("\n",
                                                new string(' ', (indent + 2) * 2) + "\n"))
                                            .AppendLine();
                                }
                                else // must be IndirectReference
                                {
                                    sb.AppendLine();

                                    this.AppendToXML(sb, indent + 2,
                                        dataParser,
                                        referenceTargetIndex,
                                        referenceTargetRowIndex,
                                        referenceTargetRowIndexEnd,
                                        false);
                                }
                            }
                        }
                        else
                        {
                            var val = ((object[])tableData.Row[k].Value)[j];
                            var type = val?.GetType();

                            // Attributes are inserted before the open tag's '>' so they stay
                            // inside the tag.
                            sb.Insert(sb.Length - 1,
                                new string(' ',
                                    longestColumnLen - table.Schema.Columns[j].Name.Length));
                            sb.Insert(sb.Length - 1, string.Format(" {0}=\"{1}\"", "data_type", type?.Name));
                            lastLen = sb.Length;

                            if (val != null)
                            {
                                if (type == typeof(LocalizationKey))
                                {
                                    var loc = (LocalizationKey)val;

                                    // With no comment appended, a key column always ends with the
                                    // inserted attributes and closes as a self-closing tag.
                                    sb.Insert(sb.Length - 1, string.Format(" {0}=\"0x{1:X8}\"", "data_value", loc.Key));
                                    lastLen = sb.Length;
                                }
                                else if (type == typeof(DataParser.TableSetReference))
                                {
                                    var d = (DataParser.TableSetReference)val;
                                    sb.Insert(sb.Length - 1, string.Format(" {0}=\"0x{1:X8}\"", "data_value", d.Value));
                                    lastLen = sb.Length;
                                }
                                else
                                {
                                    sb.Insert(sb.Length - 1, string.Format(" {0}=\"{1}\"", "data_value", val));
                                    lastLen = sb.Length;
                                }
                            }
                        } // end-if

                        // The closing rule matches the commented writer: self-closing when nothing
                        // followed the open tag, otherwise an indented closing line.
                        if (lastLen == sb.Length)
                        {
                            if (sb[lastLen - 1] == '>') sb.Insert(sb.Length - 1, "/");
                            else
                            {
                                sb
                                    .Append("</")
                                    .Append(table.Schema.Columns[j].Name)
                                    .Append(">");
                            }
                        }
                        else
                        {
                            sb
                                .Append(new string(' ', (indent + 1) * 2))
                                .Append("</")
                                .Append(table.Schema.Columns[j].Name)
                                .Append(">");
                        }

                        sb.AppendLine();
                    } // end for

                    sb.Append(new string(' ', indent * 2))
                        .Append("</")
                        .Append(table.Schema.Name)
                        .Append(">").AppendLine();
                }

                return;
            }

            /** build as CDATA **/
            {
                sb.Append(new string(' ', indent * 2)).Append("<![CDATA[").AppendLine();
                sb.Append(new string(' ', (indent + 1) * 2)).Append("---- ").Append(table.DataType)
                    .Append(" ----").AppendLine();
                for (var k = rowStartIndex; k < rowEndIndex; k++)
                {
                    var val = ((object[])tableData.Row[k].Value)[0];

                    // String8 rows here show only the hex key, with no looked-up text.
                    if (table.DataType == DataType.String8)
                    {
                        sb.Append(new string(' ', (indent + 1) * 2))
                            .AppendFormat("0x{0:X8}", ((LocalizationKey)val).Key)
                            .Append(',');
                        sb.AppendLine();
                    }
                    else if (table.DataType != DataType.Boolean)
                    {
                        sb.Append(new string(' ', (indent + 1) * 2))
                            .Append(val)
                            .Append(',')
                            .AppendLine();
                    }
                } // end-for

                sb.Append(new string(' ', indent * 2)).Append("]]>").AppendLine();
            }
        }

        /// <summary>
        /// Writes table 0's columns at a two-space indent and nests followed references at indent
        /// 2, which is four spaces.
        /// </summary>
        private string ToXML(DataParser dataParser,
            bool insertComments,
            string[] tableNames)
        {
            var root = new StringBuilder();
            this.stackCounter = 0;
            // The root element is named after table 0 itself, so a table name that is not a valid
            // XML name makes ToXElement's parse fail.
            root
                .Append("<").Append(dataParser.Tables[0].Name).Append(">")
                .AppendLine();

            var table = dataParser.Tables[0];
            var tableData = dataParser.TableData[0];

            // Each row repeats the selected columns directly under the root. A table 0 without a
            // schema yields an empty root element.
            for (var rowIndex = 0; rowIndex < tableData.Row.Length; rowIndex++)
            {
                if (table.Schema != null)
                {
                    for (var columnIndex = 0; columnIndex < table.Schema.NumColumns; columnIndex++)
                    {
                        // A null or empty tableNames keeps every column; otherwise only exact name
                        // matches are written.
                        if (tableNames == null ||
                            tableNames.Length == 0 ||
                            tableNames.FirstOrDefault(k => k == table.Schema.Columns[columnIndex].Name) != null)
                        {
                            // Opening and closing column tags are always on separate lines, even
                            // when nothing is nested between them.
                            root
                                .Append("  ")
                                .Append('<').Append(table.Schema.Columns[columnIndex].Name).Append('>')
                                .AppendLine();

                            var refer =
                                ((object[])tableData.Row[rowIndex].Value)[columnIndex] as DataParser.IReference;
                            // Only references are expanded at this level. A plain value, or a
                            // reference with the high bit set, leaves the column element empty.
                            if (refer != null && (refer.DataOffset & 0x80000000L) == 0
                            ) // External
                            {
                                var referenceTargetIndex = -1;
                                var referenceTargetRowIndex = -1;
                                var referenceTargetRowIndexEnd = -1;

                                var o = refer.DataOffset + table.RowOffset;
                                if (table.Schema != null) o += (int)table.Schema.SchemaSize * rowIndex;
                                referenceTargetIndex = this.GetReference(dataParser, o, out referenceTargetRowIndex);

                                if (refer is DataParser.VectorReference)
                                {
                                    var vector = (DataParser.VectorReference)refer;

                                    referenceTargetRowIndexEnd = referenceTargetRowIndex + (int)vector.Count;
                                }

                                // String references are not read as text here. Like indirect ones
                                // they arrive with an end of -1, so AppendToXML writes the single
                                // target row, as CDATA when that table has no schema.
                                this.AppendToXML(root, 2, dataParser, referenceTargetIndex,
                                    referenceTargetRowIndex,
                                    referenceTargetRowIndexEnd, insertComments);
                            } // end if

                            root.Append("  ").Append("</")
                                .Append(table.Schema.Columns[columnIndex].Name)
                                .Append('>').AppendLine();
                        } // end if
                    } // endfor
                }
            } // endfor

            // The closing root tag has no trailing newline.
            root.Append("</").Append(dataParser.Tables[0].Name).Append(">");

            return root.ToString();
        }

        /// <summary>
        /// Same lookup as the tree converter: scans the tables from last to first and returns the
        /// first whose byte range [RowOffset, RowOffset + RowCount * RowSize) holds the offset,
        /// finding the row by integer division. Both results are -1 when no table does.
        /// </summary>
        private int GetReference(DataParser dataParser, int dataOffset, out int index)
        {
            for (var k = dataParser.Tables.Length - 1; k >= 0; k--) // reverse
            {
                var tableInfo = dataParser.Tables[k];
                if (dataOffset >= tableInfo.RowOffset &&
                    dataOffset < tableInfo.RowOffset + (uint)(tableInfo.RowCount * tableInfo.RowSize))
                {
                    // Example: RowOffset 200, RowSize 8 and offset 236 give row 4.
                    index = (dataOffset - tableInfo.RowOffset) / (int)tableInfo.RowSize;
                    return k;
                }
            }

            index = -1;
            return -1;
        }
    }
}
