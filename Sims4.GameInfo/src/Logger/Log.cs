/*
 * Collects named log entries and renders them as text grouped under headers. A header line is
 * written whenever the entry name changes from the previous entry, so entries that share a name
 * only group when they are added one after another. Writing to a file or stream empties the log
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Sims4.GameInfo.Logger {
    public class Log {
        public class Entry {
            public Entry(string name, string value) {
                this.Name = name;
                this.Value = value;
            }
            public string Name { get; }
            public string Value { get; }
        }

        private List<Entry> entries;

        public IReadOnlyList<Entry> Entries => entries;

        internal Log() {
            entries = new List<Entry>();
        }

        internal void Add(string value) {
            if (string.IsNullOrWhiteSpace(value)) {
                throw new Exception("value cannot be empty");
            }
            entries.Add(new Entry("Generic", value));
        }

        internal void Add(string name, object value) {
            // A null value is logged as "<null>"; empty or whitespace text throws.
            string text = value == null ? "<null>" : value.ToString();
            if (string.IsNullOrWhiteSpace(text)) {
                throw new Exception("value cannot be empty");
            }
            entries.Add(new Entry(name, text));
        }

        public string GetText() {
            StringBuilder stringBuilder = new StringBuilder();
            string previousName = "";
            stringBuilder.AppendLine("GameInfo.Log").AppendLine();
            foreach (Entry entry in entries) {
                string name = entry.Name;
                if (name != previousName) {
                    // Error headers use asterisks, all others equals signs, each 50 characters
                    // wide.
                    string rule = new string((name == "Error") ? '*' : '=', 50);
                    if (name != "Generic") {
                        stringBuilder.Append(rule.Substring(0, 2));
                        stringBuilder.Append(" ").Append(name).Append(" ");
                        // For "Setup" this gives "==" plus " Setup " plus 41 signs, 50 in all;
                        // names longer than 46 characters make Substring throw.
                        stringBuilder.Append(rule.Substring(4 + name.Length));
                    }
                    else {
                        stringBuilder.Append(rule);
                    }
                    stringBuilder.AppendLine();
                }
                stringBuilder.Append("- ").AppendLine(entry.Value);
                previousName = name;
            }
            return stringBuilder.ToString();
        }

        public void WriteToFile(string filename) {
            using (FileStream stream = File.Create(filename)) {
                WriteToStream(stream);
            }
        }

        public void WriteToStream(Stream stream) {
            byte[] bytes = Encoding.UTF8.GetBytes(GetText());
            // Entries are cleared once the text is built, before the stream write, so they are
            // gone even if writing fails.
            this.entries.Clear();
            stream.Write(bytes, 0, bytes.Length);
        }

        public override string ToString() {
            if (entries.Count == 0) {
                return "Log is empty.";
            }
            return "Log contains " + entries.Count + ((entries.Count == 1) ? " entry" : " entries.");
        }
    }
}
