/*
 * Reads a locale text file into a name-to-value dictionary plus a small header. The text must
 * begin with "Version" and whitespace; ReadHeader scans its first lines for header fields,
 * ReadSections splits it into named sections at lines of dashes, and LoadLocaleUser reads
 * bracketed [name,value] entries from each section. Only the "Strings" section becomes Entries,
 * after its repeated names are removed case-insensitively. Load and Parse are the entry points,
 * and Header is filled as a side effect of the same parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sims4TrayImporter.Localization {
	public class LocaleFile {
		#region Properties

		LocaleFileHeader header;
		/// <summary>
		/// Null when the text has sections but none is named "Strings".
		/// </summary>
		Dictionary<string, string> localeValues;

		public LocaleFileHeader Header { get { return header; } }
		public Dictionary<string, string> Entries { get { return localeValues; } }

		#endregion


		#region Load & Parse

		Dictionary<string, string> LoadLocale(string filename) {
			var text = File.ReadAllText(filename);
			return ParseLocale(text);
		}

		/// <summary>
		/// Fills header as a side effect and returns the "Strings" entries, so both the header and
		/// the entries come from one pass over the same text.
		/// </summary>
		Dictionary<string, string> ParseLocale(string text) {
			Dictionary<string, List<LineKey>> sections;

			// "Version 2" passes this check; "Version:2" or "Versions" throws
			// NotSupportedException, so the factories never return an object for such text.
			if (text.StartsWith("Version", StringComparison.InvariantCultureIgnoreCase) && (text.Length > 7) && char.IsWhiteSpace(text[7])) {
				header = ReadHeader(text);
				sections = LoadLocaleUser(text);
			} else {
				throw new NotSupportedException();
			}
			List<LineKey> localeDataSuper;
			if (sections.TryGetValue("Strings", out localeDataSuper)) {
				// A name given more than once keeps its last value.
				CleanDuplicateEntrie(localeDataSuper);
				// The duplicate cleanup runs first so ToDictionary cannot throw on a repeated
				// name; the resulting dictionary itself compares names case-sensitively.
				return localeDataSuper.ToDictionary(k => k.name, v => v.value);
			}

			return null;
		}

		public static LocaleFile Load(string filename) {
			var locale = new LocaleFile();
			locale.localeValues = locale.LoadLocale(filename);
			return locale;
		}

		public static LocaleFile Parse(string text) {
			var locale = new LocaleFile();
			locale.localeValues = locale.ParseLocale(text);
			return locale;
		}

		#endregion

		#region Helper

		/// <summary>
		/// Removes the earlier of two case-insensitively equal names. Example: names [a, b, A]
		/// become [b, A], because "a" at slot 0 matches "A" at slot 2 and is removed.
		/// </summary>
		void CleanDuplicateEntrie(List<LineKey> lines) {
			var length = lines.Count;

			for (int i = 0; i < length; i++) {
				for (int j = i; j < length; j++) {
					if (j == i)
						continue;

					if (string.Equals(lines[j].name, lines[i].name, StringComparison.InvariantCultureIgnoreCase)) {
						lines.RemoveAt(i);
						// The entry that moved into slot i is compared from the start again.
						j = i;
						length--;
					}
				}
			}
		}

		/// <summary>
		/// Scans at most ten lines, stopping early at a dash line, and fills each header field from
		/// the first line whose prefix matches it; errors on a line are swallowed and leave that
		/// field null.
		/// </summary>
		LocaleFileHeader ReadHeader(string text) {
			var headerData = new LocaleFileHeader();

			// The order here must match the indices of GetProperty and SetProperty, since
			// propertyIndex addresses both.
			string[] startSequences = new string[] { "Version", "by", "update", "release", "name", "native" };

			try {
				int lineIndex = 0;
				var lineRange = new TextRange() { Start = 0, Length = 0 };

				while (ReadLine(text, ref lineRange)) {
					lineIndex++;

					if (lineRange.Length > 0) {
						try {
							string line = text.Substring(lineRange.Start, lineRange.Length).Trim();

							for (int propertyIndex = 0; propertyIndex < 6; propertyIndex++) {
								// A field that is already set is skipped, so a later line with the
								// same prefix cannot overwrite it.
								if (headerData.GetProperty(propertyIndex) != null || !line.StartsWith(startSequences[propertyIndex], StringComparison.InvariantCultureIgnoreCase))
									continue;


								// Version and author need whitespace after the prefix: "Version
								// 1.2" gives "1.2", while "by:X" sets nothing.
								if (propertyIndex < 2) {
									if (line.Length > startSequences[propertyIndex].Length && char.IsWhiteSpace(line[startSequences[propertyIndex].Length])) {
										headerData.SetProperty(propertyIndex, line.Substring(startSequences[propertyIndex].Length).Trim());
									}
								} else {
									// The other fields take the text after the first colon: "name:
									// English" gives "English", and "name English" with no colon
									// sets nothing.
									if (line.Length > startSequences[propertyIndex].Length && (char.IsWhiteSpace(line[startSequences[propertyIndex].Length]) || line[startSequences[propertyIndex].Length] == ':')) {
										var i = line.IndexOf(':', startSequences[propertyIndex].Length);
										if (i != -1) {
											headerData.SetProperty(propertyIndex, line.Substring(i + 1).Trim());
										}
									}
								}
							}

							if (line.StartsWith("---------------"))
								break;
						} catch {
						}
					}

					// Skips past the '\n' that ReadLine stopped at; with CRLF text the '\r' stays
					// inside the line and is removed by Trim.
					lineRange.Start += lineRange.Length + 1;
					lineRange.Length = 0;

					if (lineIndex >= 10)
						break;
				}
			} catch {
			}

			return headerData;
		}

		struct TextRange {
			public int Start;
			public int Length;
		}

		/// <summary>
		/// Measures from textRange.Start to the next '\n'; returns false when none is left, so a
		/// final line with no newline is never read.
		/// </summary>
		bool ReadLine(string text, ref TextRange textRange) {
			var length = text.Length;
			if (length > 0) {
				for (int i = textRange.Start; i < length; i++) {
					if (text[i] == '\n') {
						textRange.Length = i - textRange.Start;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// start is the beginning of the name line, content the first non-whitespace after the
		/// dashes, and end the next section's start or the text length.
		/// </summary>
		class SectionKey {
			public string name;
			public int start;
			public int content;
			public int end;

			public SectionKey(string name, int start, int content, int end) {
				this.name = name;
				this.start = start;
				this.content = content;
				this.end = end;
			}
		}

		/// <summary>
		/// Each section is named by the whole line just before a run of at least fifteen dashes
		/// that follows a CRLF.
		/// </summary>
		SectionKey[] ReadSections(string text) {
			var result = new List<SectionKey>(2);

			int i = 0;			
			int j = 0;
			int length = text.Length;
			while (i < length) {
				i = text.IndexOf("\r\n---------------", i);
				if (i == -1)
					break;

				string name;
				int nameStart = i;
				try {
					while (nameStart > 0) {
						if (text[nameStart - 1] == '\n')
							break;

						nameStart--;
					}
					// For "Strings\r\n---------------" the name is "Strings".
					name = text.Substring(nameStart, i - nameStart);
				} catch {
					name = "<noname" + (++j) + ">";
				}

				// Steps over the CRLF and fifteen dashes, 17 characters in all.
				i += 17;

				for (; i < length; i++) {
					if (char.IsWhiteSpace(text[i])==false)
						break;
				}

				if (result.Count > 0) {
					// The previous section ends where this one's name line begins.
					result.LastOrDefault().end = nameStart;
				}
				result.Add(new SectionKey(name, nameStart, i, i));

				i = text.IndexOf("\r\n---------------", i);
				if (i == -1)
					break;
			}
			if (result.Count > 0) {
				result.LastOrDefault().end = length;
			}

			return result.ToArray();
		}

		/// <summary>
		/// Reads tab-separated lines of name, value and comment; a value holding '\r' that starts
		/// with a quote loses its surrounding quotes.
		/// </summary>
		Dictionary<string, List<LineKey>> LoadLocaleInternal(string text) {
			var res = new Dictionary<string, List<LineKey>>(400);

			int index = 0;

			var sections = ReadSections(text);
			SectionKey currentSection;

			if (sections.Length == 0) {
				currentSection = new SectionKey("Strings", 0, 0, text.Length);
			} else {
				currentSection = sections[0];
			}
			index = currentSection.content;

			while (index < text.Length) {
				while (char.IsWhiteSpace(text[index])) {
					if (index >= text.Length)
						break;
					index++;
				}

				if (index >= currentSection.end) {
					if (!res.ContainsKey(currentSection.name))
						res[currentSection.name] = new List<LineKey>();

					currentSection = sections.Where(k => k.start >= index).FirstOrDefault();
					if (currentSection == null)
						break;

					index = currentSection.content;
				}

				
				var localeDataLines = new List<LineKey>(300);
				try {
					bool done = false;
					int lineStart = index;
					while (!done) {


						var next = text.IndexOf('\t', lineStart);
						if (next == -1) {
							next = text.Length;
							done = true;
						}
						var key = text.Substring(lineStart, next - lineStart).Trim(new char[] { '\t' });

						lineStart = next + 1;
						next = text.IndexOf('\t', lineStart);
						if (next == -1) {
							next = text.Length;
							done = true;
						}
						var value = text.Substring(lineStart, next - lineStart).Trim(new char[] { '\t' });
						if (value.Contains('\r')) {
							if (value[0] == '"') {
								if (value[value.Length - 1] == '"') {
									value = value.Substring(1, value.Length - 2);
								} else {
									value = value.Substring(1);
								}
							}
						}

						lineStart = next + 1;
						next = text.IndexOf('\r', lineStart);
						if (next == -1) {
							next = text.Length;
							done = true;
						}
						var comment = text.Substring(lineStart, next - lineStart);

						localeDataLines.Add(new LineKey() { name = key, value = value, comment = comment });

						// Skips the "\r\n" that ended the comment.
						lineStart = next + 2;
						for (; lineStart < text.Length; lineStart++) {
							if (char.IsWhiteSpace(text[lineStart])==false)
								break;
						}
						if (lineStart >= currentSection.end || lineStart >= text.Length)
							break;
					}

					index = lineStart;

				} catch {
					// Read error. We saved what we have and discard the rest.
					break;
				} finally {
					res[currentSection.name] = localeDataLines;
				}
				
			}


			return res;
		}

		/// <summary>
		/// Reads entries of the form [name,value]&lt;tab&gt;// comment section by section; text
		/// before the first section's content, such as the header, is never parsed as entries.
		/// </summary>
		Dictionary<string, List<LineKey>> LoadLocaleUser(string text) {
			var res = new Dictionary<string, List<LineKey>>(400);

			int index = 0;

			var sections = ReadSections(text);
			var length = text.Length;
			SectionKey currentSection;

			if (sections.Length == 0) {
				// Without any dash line the whole text is one "Strings" section starting at 0.
				currentSection = new SectionKey("Strings", 0, 0, length);
			} else {
				currentSection = sections[0];
			}
			index = currentSection.content;



			while (index < text.Length) {
				while (char.IsWhiteSpace(text[index])) {
					if (index >= length)
						break;
					index++;
				}

				if (index >= currentSection.end) {
					if (!res.ContainsKey(currentSection.name))
						res[currentSection.name] = new List<LineKey>();

					// Moves on to the first section that starts at or after index; when none is
					// left, parsing ends.
					currentSection = sections.Where(k => k.start >= index).FirstOrDefault();
					if (currentSection == null)
						break;

					index = currentSection.content;
				}


				var localeDataLines = new List<LineKey>(300);
				try {
					var i = index;
					do {
						while (text[i] != '[')
							i++;

						if (text[i] != '[')
							break;

						var k = i + 1;
						// The name ends at the first comma or whitespace after '['.
						for (; text[i] != ','; i++)
							if (char.IsWhiteSpace(text[i]))
								break;

						var key = text.Substring(k, i - k);

						if (text[i] == ',')
							i++;
						while (i < length && text[i] == '\t')
							i++;


						string value, comment;



						var isNewLine = false;
						var lineCount = 1;
						// A leading quote marks a possibly multi-line value; the value itself ends
						// at the first ']', so it cannot contain one.
						if (text[i] == '"') {
							isNewLine = true;
							i++;
						}
						k = i;
						for (; (i < length) && (text[i] != ']'); i++) {
							if (i < length && text[i] == '\r') {
								lineCount++;
							}
						}

						var j = i;
						if (isNewLine && text[i - 1] == '"' && i - 1 > k) {
							j--;
						}

						// A single-line quoted value keeps both quotes: [Key,"Hi"] yields
						// "\"Hi\"", while a value spanning lines yields its text without the
						// quotes.
						if (isNewLine && lineCount == 1) {
							k--;
							if (text[j] == '"') {
								j++;
							}
						}


						value = text.Substring(k, j - k);



						if (i < length && text[i] == ']')
							i++;
						while (i < length && text[i] == '\t')
							i++;

						k = i;
						for (; i < length && text[i] != '\r'; i++)
							;
						comment = text.Substring(k, i - k);
						// "// note" and "//note" both become "note".
						if (comment.StartsWith("//")) {
							if (comment.StartsWith("// "))
								comment = comment.Substring(3);
							else
								comment = comment.Substring(2);
						}

						localeDataLines.Add(new LineKey() { name = key, value = value, comment = comment });

						while (i < length && char.IsWhiteSpace(text[i]))
							i++;
					} while (i < currentSection.end && i < length);
					index = i;

				} catch {
					// Read error. We saved what we have and discard the rest.
					break;
				} finally {
					// Runs on both paths, so entries read before an exception are kept; a later
					// pass over the same section name replaces the list.
					res[currentSection.name] = localeDataLines;
				}

			}


			return res;
		}

		#endregion

		#region Header

		/// <summary>
		/// Six header fields addressed by index 0 to 5 in the order of ReadHeader's prefixes; any
		/// other index throws ArgumentOutOfRangeException.
		/// </summary>
		public class LocaleFileHeader {
			public string Version;
			public string Author;
			public string Update;
			public string ReleaseDate;
			public string EnglishName;
			public string NativeName;

			public string GetProperty(int index) {
				switch (index) {
					case 0:
						return Version;
					case 1:
						return Author;
					case 2:
						return Update;
					case 3:
						return ReleaseDate;
					case 4:
						return EnglishName;
					case 5:
						return NativeName;
					default:
						throw new ArgumentOutOfRangeException("index");
				}
			}

			public void SetProperty(int index, string value) {
				switch (index) {
					case 0:
						this.Version = value;
						break;
					case 1:
						this.Author = value;
						break;
					case 2:
						this.Update = value;
						break;
					case 3:
						this.ReleaseDate = value;
						break;
					case 4:
						this.EnglishName = value;
						break;
					case 5:
						this.NativeName = value;
						break;
					default:
						throw new ArgumentOutOfRangeException("index");
				}
			}
		}
		#endregion

		#region LineKey implementation
		/// <summary>
		/// One entry of a section: its name, value and trailing comment.
		/// </summary>
		class LineKey {
			public string name;
			public string value;
			public string comment;

			public bool IsOverride;
			public bool IsMissing;


			/// <summary>
			/// An explicitly set value wins; otherwise true when the comment or value starts with
			/// "***obsolete".
			/// </summary>
			public bool IsObsolete {
				get {
					if (isObsolete == null) {
						if ((comment != null && comment.StartsWith("***obsolete")) ||
							(value != null && value.StartsWith("***obsolete"))) {
							return true;
						} else {
							return false;
						}
					} else {
						return isObsolete.Value;
					}
				}
				set { isObsolete = value; }
			}


			/// <summary>
			/// An explicitly set value wins; otherwise true when the comment or value starts with
			/// "***not used".
			/// </summary>
			public bool IsNotUsed {
				get {
					if (isNotUsed == null) {
						if ((comment != null && comment.StartsWith("***not used")) ||
							(value != null && value.StartsWith("***not used"))) {
							return true;
						} else {
							return false;
						}
					} else {
						return isNotUsed.Value;
					}
				}
				set { isNotUsed = value; }
			}
			public bool HasSameValue;

			bool? isObsolete;
			bool? isNotUsed;

			/// <summary>
			/// Columns 0, 1 and 2 are name, value and comment; any other index throws.
			/// </summary>
			public string GetValue(int columnIndex) {
				switch (columnIndex) {
					case 0:
						return name;
					case 1:
						return value;
					case 2:
						return comment;
					default:
						throw new ArgumentOutOfRangeException("columnIndex");
				}
			}

			public void SetValue(int columnIndex, string value) {
				switch (columnIndex) {
					case 0:
						this.name = value;
						break;
					case 1:
						this.value = value;
						break;
					case 2:
						this.comment = value;
						break;
					default:
						throw new ArgumentOutOfRangeException("columnIndex");
				}
			}

			public override string ToString() {
				return name;
			}
		}
		#endregion
	}
}
