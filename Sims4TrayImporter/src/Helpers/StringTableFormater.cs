/*
 * Expands placeholder tokens in string-table text. GetRanges scans for single-brace tokens and
 * records each one's argument digit and span. One Format overload keeps or drops the text inside
 * gender tokens according to the gender of the referenced SimInfo. The other writes long values in
 * place of Number tokens. Both then turn literal "\n" sequences into line breaks; if anything
 * throws, they return the input with only the line breaks expanded. ObjInfo reads gender and
 * plurality from a suffix on a name.
 */
using DRASANEX.Sims4.Persistence.FileSerialization;
using Sims4.GameData.Enums;
using System;
using System.Collections.Generic;
using System.Text;
using SimGender = Sims4.GameData.Enums.SimGender;
using SimAge = Sims4.GameData.Enums.SimAge;

namespace Sims4TrayImporter.Helpers {
	using SimData = DRASANEX.Sims4.Persistence.FileSerialization.SimData;
	public static class StringTableFormater {
		/// <summary>
		/// Span of one token: start is the opening brace, end is one past the closing brace, and
		/// index is the argument digit, which may not be negative.
		/// </summary>
		private struct TextRangeIndexed {
			public readonly int index;
			public readonly int start;
			public readonly int end;
			public TextRangeIndexed(int index, int start, int end) {
				if(index < 0) {
					throw new ArgumentOutOfRangeException(nameof(index));
				}
				this.index = index;
				this.start = start;
				this.end = end;
			}
			/// <summary>
			/// the length of the text range in characters
			/// </summary>
			public int Length {
				get {
					return end - start;
				}
			}
			public string GetText(string s) {
				return s.Substring(start, end - start);
			}
		}

		public interface IObjInfo {
			string Name { get; }
			SimGender Gender { get; }
		}

		public class SimInfo : IObjInfo {
			private readonly SimData _simData;

			public SimInfo(SimData simData) {
				_simData = simData;
			}
			/// <summary>
			/// Builds a placeholder young adult male sim with marker strings for its names.
			/// </summary>
			public SimInfo() : this(SimGender.Male, SimAge.YoungAdult) { }
			public SimInfo(SimGender gender, SimAge age) {
				_simData = new SimData() {
					HouseholdName = "<NO NAME>",
					FirstName = "<FIRST NAME>",
					LastName = "<LAST NAME>",
					Gender = (uint) gender,
					Age = (uint) age
				};
			}

			public string Name {
				get {
					// A SimInfo built from a null SimData returns fixed fallback values instead of
					// reading fields.
					if(_simData == null) {
						return "<none>";
					}
					return _simData.HouseholdName;
				}
			}
			public string LastName {
				get {
					if(_simData == null) {
						return "<none>";
					}
					return _simData.LastName;
				}
			}
			public string FirstName {
				get {
					if(_simData == null) {
						return "<none>";
					}
					return _simData.FirstName;
				}
			}
			public SimGender Gender {
				get {
					if(_simData == null) {
						return SimGender.Male;
					}
					return (SimGender) _simData.Gender;
				}
			}
			public SimAge Age {
				get {
					if(_simData == null) {
						return SimAge.YoungAdult;
					}
					return (SimAge) _simData.Age;
				}
			}
		}

		public class ObjInfo : IObjInfo {
			/// <summary>
			/// A suffix of at most two characters after the last '|' is read. "Cat|F" gives Female
			/// and Name "Cat", and "Cats|MV" gives Male and plural. When no flag is recognised, as
			/// in "Cat|" or "Cat|X", Name keeps the whole string.
			/// </summary>
			public ObjInfo(string objName) {
				if(objName != null) {
					var parmInd = objName.LastIndexOf('|');
					var nameLen = objName.Length - parmInd;
					if(parmInd != -1 && nameLen <= 3) {
						var defined = false;
						if(nameLen > 1) {
							switch(objName[parmInd + 1]) {
								case 'F':
									Gender = SimGender.Female;
									defined = true;
									break;
								case 'M':
									Gender = SimGender.Male;
									defined = true;
									break;
								default:
									Gender = SimGender.Male;
									break;
							}
						}
						if(nameLen == 3) {
							if(objName[parmInd + 2] == 'V') {
								defined = true;
								IsPlural = true;
							}
						}
						if(defined) {
							Name = objName.Substring(0, parmInd);
							return;
						}
					}
				}
				Name = objName;
			}

			public string Name { get; }
			public SimGender Gender { get; }
			public bool IsSingle { get { return !IsPlural; } }
			public bool IsPlural { get; }
		}

		private static List<TextRangeIndexed> GetRanges(string s) {
			var pos = s.IndexOf('{');
			if(pos != -1 && s[pos + 1] != '{') {
				var ranges = new List<TextRangeIndexed>(2);
				for(int i = pos; i < s.Length; i++) {
					// A '{' directly followed by another '{' is skipped as an escaped brace, and
					// any later '{' inside an open token is ignored until its '}'. The index comes
					// from the character after '{' if that is a digit, otherwise from the one
					// after it. A '{' with no closing '}' adds no range.
					if(s[i] == '{') {
						for(int j = i + 1; j < s.Length; j++) {
							if(s[j] == '{') {
								if(j == i + 1) {
									i = j;
									break;
								} else {
									continue;
								}
							} else if(s[j] == '}') {
								if(s[i + 1] >= '0' && s[i + 1] <= '9') {
									ranges.Add(new TextRangeIndexed(s[i + 1] - '0', i, j + 1));
								} else {
									ranges.Add(new TextRangeIndexed(s[i + 2] - '0', i, j + 1));
								}
								i = j;
								break;
							}
						}
					}
				}
				return ranges;
			}
			return new List<TextRangeIndexed>(0);
		}

		public static string Format(string s, params SimInfo[] sims) {
			if(string.IsNullOrWhiteSpace(s)) {
				return s;
			}
			var pos = s.IndexOf('{');
			if(pos != -1 && s[pos + 1] != '{') {
				try {
					var ranges = GetRanges(s);
					var sb = new StringBuilder();
					var lastEnd = 0;
					for(int r = 0; r < ranges.Count; r++) {
						if(ranges[r].start != lastEnd) {
							sb.Append(s.Substring(lastEnd, ranges[r].start - lastEnd));
						}
						// In a gender token the letter follows '{', the digit follows the letter,
						// and the kept text starts four characters in. For "{M0.he}" at 0, this
						// gives index 0 and keeps "he" when sim 0 is male or no sims are given.
						// Tokens of any other kind are dropped from the output.
						var d = s[ranges[r].start + 1];
						if(d == 'M') {
							if(sims == null || sims[ranges[r].index].Gender == SimGender.Male) {
								sb.Append(s.Substring(ranges[r].start + 4, ranges[r].end - 1 - (ranges[r].start + 4)));
							}
						} else if(d == 'F') {
							if(sims[ranges[r].index].Gender == SimGender.Female) {
								sb.Append(s.Substring(ranges[r].start + 4, ranges[r].end - 1 - (ranges[r].start + 4)));
							}
						}
						lastEnd = ranges[r].end;
					}
					if(lastEnd < s.Length) {
						sb.Append(s.Substring(lastEnd, s.Length - lastEnd));
					}
					return ExpandLines(sb).ToString();
				} catch {
					// do nothing
				}
			}
			return ExpandLines(s);
		}
		public static string Format(string s, params long[] values) {
			var pos = s.IndexOf('{');
			if(pos != -1 && s[pos + 1] != '{') {
				try {
					var ranges = GetRanges(s);
					var sb = new StringBuilder();
					var lastEnd = 0;
					for(int r = 0; r < ranges.Count; r++) {
						if(ranges[r].start != lastEnd) {
							sb.Append(s.Substring(lastEnd, ranges[r].start - lastEnd));
						}
						// A token such as "{0.Number}" becomes the value at its index, or "-1"
						// when there is no such value. Other tokens are dropped.
						if(s[ranges[r].start + 3] == 'N' && s.Substring(ranges[r].start + 3, 6) == "Number") {
							if(values != null && ranges[r].index < values.Length) {
								sb.Append(values[ranges[r].index]);
							} else {
								sb.Append("-1");
							}
						}
						lastEnd = ranges[r].end;
					}
					if(lastEnd < s.Length) {
						sb.Append(s.Substring(lastEnd, s.Length - lastEnd));
					}
					return ExpandLines(sb).ToString();
				} catch {
					// do nothing
				}
			}
			return ExpandLines(s);
		}
		public static string ExpandLines(string s) {
			if(!string.IsNullOrWhiteSpace(s)) {
				// Only the two-character sequence backslash-n is replaced; null or whitespace
				// input is returned unchanged.
				return s.Replace("\\n", Environment.NewLine);
			}
			return s;
		}
		public static StringBuilder ExpandLines(StringBuilder sb) {
			return sb.Replace("\\n", Environment.NewLine);
		}
	}
}
