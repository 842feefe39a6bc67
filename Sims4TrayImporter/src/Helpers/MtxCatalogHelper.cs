/*
 * Static helpers turn XML attribute and element text into joined strings, 32-bit values, sorted id
 * arrays, pack ids and dates. CompareVersion ranks two ContentIndexPatch elements by version and
 * then by date. MTXITEMEX wraps a catalog item so that items can be linked into a parent and child
 * tree and flagged as orphans. The static catalog field is shared by every caller, and Reset
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Sims4.Common;
using Sims4.Common.Enums;
using Sims4.GameData.PackageHelper;
using Sims4.GameData.Resources;
using Sims4.GameInfo;

namespace Sims4TrayImporter.Helpers
{
	public static class MtxCatalogHelper
	{
		private static MTXCatalog catalog = null;
		private const string patch_name = "ContentIndexPatch";

		/// <summary>
		/// CatalogGroup and ToString read through to the wrapped item, so the wrapper adds only the
		/// tree links, the orphan flag and an MTX_IDS that is never null.
		/// </summary>
		public class MTXITEMEX
		{
			#region Fields and Properties

			public readonly MTXCatalog.MTXITEM Original;
			public uint CatalogGroup => Original.CatalogGroup;
			private uint[] _MTX_IDS;
			/// <summary>
			/// When the wrapped item has no id array, one empty array is created on first use and
			/// returned from then on.
			/// </summary>
			public uint[] MTX_IDS
			{
				get
				{
					if (Original.MTX_IDS == null)
					{
						if (_MTX_IDS == null)
							_MTX_IDS = new uint[0];
						return _MTX_IDS;
					}
					return Original.MTX_IDS;
				}
			}
			public MTXITEMEX Parent = null;
			private List<MTXITEMEX> _children;
			public List<MTXITEMEX> Children
			{
				get
				{
					if (_children == null)
						_children = new List<MTXITEMEX>();
					return _children;
				}
			}
			public bool IsOrphan { get; }
			#endregion

			public MTXITEMEX(MTXCatalog.MTXITEM item, bool isOrphan = false)
			{
				Original = item;
				IsOrphan = isOrphan;
			}

			public override string ToString()
			{
				return Original.ToString();
			}
		}

		private static string GetValue(XAttribute attribute)
		{
			if (attribute != null)
				return attribute.Value;
			return null;
		}
		private static string GetValue(XElement element)
		{
			if (element != null)
				return element.Value;
			return null;
		}
		/// <summary>
		/// Joins the trimmed, non-blank values, each stripped of trailing commas, with the
		/// separator, then collapses any remaining double commas; the values "a," and " b" give "a,
		/// b". A null sequence gives null and an empty one gives an empty string.
		/// </summary>
		private static string JointValues(IEnumerable<XElement> elements, string separator = ", ")
		{
			if (elements != null)
			{
				string _out = "";
				foreach (XElement subElement in elements)
				{
					var value = GetValue(subElement);
					if (!string.IsNullOrWhiteSpace(value))
					{
						if (_out.Length > 0)
							_out += separator + value.Trim().TrimEnd(',');
						else
							_out += value.Trim().TrimEnd(',');
					}
				}
				return _out.Replace(",,", ",");
			}
			return null;
		}
		/// <summary>
		/// Text starting with 0x is parsed as hex. Otherwise, any letter A to F among the first
		/// eight characters makes the text hex: "1A" gives hex = 1, then (1 &lt;&lt; 4) | 0xA = 26.
		/// Digits alone are parsed as decimal, so "123" gives 123. Blank text, or any other
		/// character, gives 0.
		/// </summary>
		private static uint ValueToUInt(string value)
		{
			if (!string.IsNullOrWhiteSpace(value))
			{
				var valueTrim = value.Trim();
				if (valueTrim.StartsWith("0x", StringComparison.InvariantCultureIgnoreCase))
				{
					return uint.Parse(valueTrim.Substring(2), NumberStyles.HexNumber);
				}
				else
				{
					bool done = true;
					bool hasHex = false;
					uint hex = 0;
					int len = Math.Min(8, valueTrim.Length);
					int sh = 0;
					for (int i = 0; i < len; i++)
					{
						switch (valueTrim[i])
						{
							case 'A':
							case 'a':
								// sh is 0 for the first digit and 4 after it, so each later digit
								// shifts the value by exactly one hex place.
								hex = (uint)((hex << sh) | 0xA);
								if (!hasHex) hasHex = true;
								break;
							case 'B':
							case 'b':
								hex = (uint)((hex << sh) | 0xB);
								if (!hasHex) hasHex = true;
								break;
							case 'C':
							case 'c':
								hex = (uint)((hex << sh) | 0xC);
								if (!hasHex) hasHex = true;
								break;
							case 'D':
							case 'd':
								hex = (uint)((hex << sh) | 0xD);
								if (!hasHex) hasHex = true;
								break;
							case 'E':
							case 'e':
								hex = (uint)((hex << sh) | 0xE);
								if (!hasHex) hasHex = true;
								break;
							case 'F':
							case 'f':
								hex = (uint)((hex << sh) | 0xF);
								if (!hasHex) hasHex = true;
								break;
							case '0':
								hex = (uint)((hex << sh) | 0x0);
								break;
							case '1':
								hex = (uint)((hex << sh) | 0x1);
								break;
							case '2':
								hex = (uint)((hex << sh) | 0x2);
								break;
							case '3':
								hex = (uint)((hex << sh) | 0x3);
								break;
							case '4':
								hex = (uint)((hex << sh) | 0x4);
								break;
							case '5':
								hex = (uint)((hex << sh) | 0x5);
								break;
							case '6':
								hex = (uint)((hex << sh) | 0x6);
								break;
							case '7':
								hex = (uint)((hex << sh) | 0x7);
								break;
							case '8':
								hex = (uint)((hex << sh) | 0x8);
								break;
							case '9':
								hex = (uint)((hex << sh) | 0x9);
								break;
							default:
								// Whitespace skips the sh update through continue, so it does not
								// change the next shift.
								if (Char.IsWhiteSpace(valueTrim[i]))
									continue;
								else
								{
									done = false;
								}
								break;
						}
						sh = 4;
					}
					// The decimal path parses the whole trimmed text, even beyond eight
					// characters; uint.Parse throws on overflow or on whitespace left inside the
					// text.
					if (done)
					{
						if (hasHex)
							return hex;
						return uint.Parse(valueTrim);
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Splits on commas, parses each piece, drops zeros, then sorts and removes duplicates:
		/// "0x10, 5, 5, 0" gives [5, 16].
		/// </summary>
		private static uint[] ValueToUIntArray(string value)
		{
			if (!string.IsNullOrWhiteSpace(value))
			{
				string[] valueArray = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				List<uint> _out = new List<uint>(valueArray.Length);
				int i = 0;
				// An exception from ValueToUInt stops the loop, but the values gathered before it
				// are still sorted and returned.
				try
				{
					foreach (string item in valueArray)
					{
						var v = ValueToUInt(item);
						if (v != 0)
							_out.Add(v);
						i++;
					}
				}
				catch (Exception) { }
				_out.Sort();
				return _out.Distinct().ToArray();
			}
			return new uint[0];
		}
		private static GamePackID ValueToPackID(string value)
		{
			return Pack.GetPackID(value);
		}
		private static DateTime? ValueToDateTime(string value)
		{
			DateTime dateValue;
			// Only the exact yyyy-MM-dd form parses, using the current culture; anything else,
			// null included, gives null.
			if (DateTime.TryParseExact(value, "yyyy-MM-dd", null, DateTimeStyles.AssumeLocal, out dateValue))
				return dateValue;
			return null;
		}
		/// <summary>
		/// Returns a positive value when the first element is newer. A null element ranks lowest,
		/// two nulls are equal, and any exception makes the result 0.
		/// </summary>
		private static int CompareVersion(XElement indexpatch1, XElement indexpatch2)
		{
			try
			{
				if (indexpatch1 == null)
				{
					if (indexpatch2 == null) return 0;
					return -1;
				}
				else if (indexpatch2 == null) return 1;

				int[] indexVersions = new int[2];
				DateTime[] indexDates = new DateTime[2];

				XElement[] indexPatches = new XElement[2] { indexpatch1, indexpatch2 };
				for (int i = 0; i < 2; i++)
				{
					// An element not named ContentIndexPatch, or one lacking Description, ranks
					// below the other. The first element is checked first, so two such elements
					// give -1.
					if (indexPatches[i].Name == patch_name)
					{
						var desc = indexPatches[i].GetElement("Description");
						if (desc != null)
						{
							// get the version - this is an integer and should use standard versioning system
							int version;
							// A version that does not parse becomes -1 and a date that does not
							// parse becomes DateTime.MinValue. A patch with version 3 therefore
							// beats one with version 2 before any dates are looked at.
							indexVersions[i] = int.TryParse(desc.GetElementValue("Version"), out version) ? version : -1;
							indexDates[i] = ValueToDateTime(desc.GetElementValue("Date")).GetValueOrDefault();
						}
						else
							return i == 0 ? -1 : 1;
					}
					else
						return i == 0 ? -1 : 1;
				}

				if (indexVersions[0] == indexVersions[1])
				{
					// version is the same so try the date - still should be standard format
					return DateTime.Compare(indexDates[0], indexDates[1]);
				}
				
				return indexVersions[0] > indexVersions[1] ? 1 : -1;
			}
			catch
			{
			}
			return 0;
		}

		public static void Reset()
		{
			catalog = null;
		}
	}
}
