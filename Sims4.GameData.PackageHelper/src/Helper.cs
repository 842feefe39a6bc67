/*
 * Looks up resources in .package files by type, group and instance, optionally under bit masks,
 * and reads localized text from string tables. The search folder is either a given path or the
 * game's Data/Client folder, and file-name prefixes can narrow it. FindResource keeps the package
 * of its last hit in the static lastPP and searches it first on the next call; a call with no key
 * part clears it. The ToUInt32 and ToUInt64 helpers read hex text with an optional "0x" prefix,
 * and their mask overloads turn '?' digits into zero mask nibbles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Sims4.Common;
using Sims4.GameData.Resources;
using Sims4.GameInfo;

namespace Sims4.GameData.PackageHelper
{
	/// <summary>
	/// Group numbers for resources; the obsolete names carry the same values as the newer names.
	/// </summary>
	public sealed class FileGroups
	{
		public const uint Data_AspirationCategory	= 0x0050DB3B;
		public const uint Data_AspirationTrack	= 0x0020FC6D;
		public const uint Data_Trait				= 0x005FDD0C;
		public const uint Data_Tutorial	= 0x004A2443;

		[Obsolete]
		public const uint Wearable = 0x004A2443;

		[Obsolete]
		public const uint Aspiration = 0x0020FC6D;
		[Obsolete]
		public const uint Trait = 0x005FDD0C;

		public const uint SimWearable = 0x004A2443;

		public const uint SimAspiration = 0x0020FC6D;
		public const uint SimTrait = 0x005FDD0C;

		// Zone modifier; Community lot traits
		public const uint Data_ZoneModifier = 0x001D87A5;
		public const uint Data_ZoneModifierDisplayInfo = 0x00BF1ADB;

		public const uint LotTrait = 0x001D87A5;
		public const uint LotTraitDisplayInfo = 0x00BF1ADB;
	}

	[Obsolete]
	public static class Helper
	{
		/// <summary>
		/// Pairs a file path with its opened Package; FindResource uses it to remember where it
		/// last found a hit.
		/// </summary>
		public class PackageFileRef
		{
			public string filename;
			public Package sims4pp;

			public PackageFileRef(string filename, Package pp)
			{
				this.filename = filename;
				this.sims4pp = pp;
			}
		}

		/// <summary>
		/// The two-argument constructor leaves pp null, and FindResource builds its results with
		/// that constructor, so their pp is null.
		/// </summary>
		public class ResourceReference
		{
			public readonly string ppname;
			public readonly Package pp;
			public readonly Package.IndexEntry indexEntry;

			public ResourceReference(string ppname, Package.IndexEntry entry)
				: this(ppname, null, entry)
			{
			}

			public ResourceReference(string ppname, Package pp, Package.IndexEntry entry)
			{
				this.ppname = ppname;
				this.pp = pp;
				this.indexEntry = entry;
			}
		}

		/// <summary>
		/// Any value other than None moves the search to the game's Data/Client folder. None and
		/// All both let every file through MatchesDefaultPath; the other flags select files by name
		/// prefix.
		/// </summary>
		[Flags]
		public enum SearchDefaultPath
		{
			None = 0,
			ClientDelta = 1,
			ClientFull = 2,
			Strings = 4,
			Thumbnails = 8,
			Magalog = 16,
			UI = 32,
			Clients = ClientDelta | ClientFull,
			All = Clients | Strings | Thumbnails | Magalog | UI,
		}

		/// <summary>
		/// Static and shared by every FindResource call; it is replaced on a hit in another file
		/// and cleared when a call gives no key part.
		/// </summary>
		private static PackageFileRef lastPP;

		private static string GetGameInstallDir()
		{
			return GameInstallation.InstallDir;
		}

		/// <summary>
		/// Compares the file name without its extension against each selected prefix, ignoring
		/// case. With only Strings set, "Strings_ENG_US.package" passes and
		/// "ClientFullBuild0.package" does not.
		/// </summary>
		private static bool MatchesDefaultPath(string file, SearchDefaultPath searchDefaultPath)
		{
			if (searchDefaultPath == SearchDefaultPath.None || searchDefaultPath == SearchDefaultPath.All)
			{
				return true;
			}

			string name = Path.GetFileNameWithoutExtension(file);

			return ((searchDefaultPath & SearchDefaultPath.ClientDelta) != 0 && name.StartsWith("ClientDelta", StringComparison.OrdinalIgnoreCase))
				|| ((searchDefaultPath & SearchDefaultPath.ClientFull) != 0 && name.StartsWith("ClientFull", StringComparison.OrdinalIgnoreCase))
				|| ((searchDefaultPath & SearchDefaultPath.Strings) != 0 && name.StartsWith("Strings", StringComparison.OrdinalIgnoreCase))
				|| ((searchDefaultPath & SearchDefaultPath.Magalog) != 0 && name.StartsWith("Magalog", StringComparison.OrdinalIgnoreCase))
				|| ((searchDefaultPath & SearchDefaultPath.Thumbnails) != 0 && name.StartsWith("Thumbnails", StringComparison.OrdinalIgnoreCase))
				|| ((searchDefaultPath & SearchDefaultPath.UI) != 0 && name.StartsWith("UI", StringComparison.OrdinalIgnoreCase));
		}
		#region FindResource
		/// <summary>
		/// Passes all-ones masks, so every part that is given must match exactly.
		/// </summary>
		public static ResourceReference FindResource(string searchPath, uint? resourceType, uint? resourceGroup, ulong? resourceId, SearchDefaultPath searchDefaultPath)
		{
			return FindResource(searchPath, resourceType, resourceGroup, resourceId, uint.MaxValue, uint.MaxValue, ulong.MaxValue, searchDefaultPath);
		}

		/// <summary>
		/// Example: type 0x12345678 with type mask 0xFFFF0000 keeps rt = 0xFFFF0000, so an entry of
		/// type 0x1234ABCD matches, because both sides give 0x12340000. A part passed as null is
		/// not compared at all.
		/// </summary>
		public static ResourceReference FindResource(string searchPath, uint? resourceType, uint? resourceGroup, ulong? resourceId, uint? resourceTypeMask, uint? resourceGroupMask, ulong? resourceIdMask, SearchDefaultPath searchDefaultPath)
		{
			uint rt = uint.MaxValue;
			uint rg = uint.MaxValue;
			ulong ri = ulong.MaxValue;

			bool haveType = resourceType.HasValue;
			bool haveGroup = resourceGroup.HasValue;
			bool haveId = resourceId.HasValue;

			bool haveTypeMask = resourceTypeMask.HasValue;
			bool haveGroupMask = resourceGroupMask.HasValue;
			bool haveIdMask = resourceIdMask.HasValue;

			if (haveType)
			{
				if (haveTypeMask)
				{
					rt = resourceTypeMask.Value;
					// A mask is only kept when a value is given and the mask is not all ones; rt,
					// rg and ri stay all ones otherwise, which FindMasked below reads as an exact
					// match.
					haveTypeMask = rt != uint.MaxValue;
				}
				else
				{
					haveTypeMask = false;
				}
			}

			if (haveGroup)
			{
				if (haveGroupMask)
				{
					rg = resourceGroupMask.Value;
					haveGroupMask = rg != uint.MaxValue;
				}
				else
				{
					haveGroupMask = false;
				}
			}

			if (haveId)
			{
				if (haveIdMask)
				{
					ri = resourceIdMask.Value;
					haveIdMask = ri != 4294967295;
				}
				else
				{
					haveIdMask = false;
				}
			}

			// With no type, group or instance given there is nothing to match, so the cache is
			// cleared and null is returned.
			if (haveType || haveGroup || haveId)
			{
				// Only the top level of the folder is listed. EnumerateFiles is lazy, so both the
				// Contains check and the loop below walk the listing again.
				IEnumerable<string> files = Directory.EnumerateFiles(searchDefaultPath == SearchDefaultPath.None ? searchPath : Path.Combine(GetGameInstallDir(), "Data", "Client"), "*.package", SearchOption.TopDirectoryOnly);

				ResourceReference entry = null;

				// A given part matches when its bits under the mask equal the value's bits under
				// the same mask. Deleted records are skipped, as Find does.
				Package.IndexEntry? FindMasked(Package package) => package.Entries.Where(e => e.mnCompressionType != Package.CompressionType.DeletedRecord
					&& (!haveType || (e.mType & rt) == (resourceType.Value & rt))
					&& (!haveGroup || (e.mGroup & rg) == (resourceGroup.Value & rg))
					&& (!haveId || (e.FullInstance & ri) == (resourceId.Value & ri))).Cast<Package.IndexEntry?>().FirstOrDefault();

				// The cached package is searched first without being reopened, but only while its
				// file is still listed and still passes the prefix filter. The first matching
				// entry in index order wins.
				if (lastPP != null && files.Contains(lastPP.filename) && MatchesDefaultPath(lastPP.filename, searchDefaultPath))
				{
					Package.IndexEntry? lastHit = FindMasked(lastPP.sims4pp);

					if (lastHit.HasValue)
					{
						entry = new ResourceReference(lastPP.filename, lastHit.Value);

						return entry;
					}
				}

				// Every other listed file that passes the filter is opened in turn. The first hit
				// becomes the new lastPP; if no file matches, lastPP is left as it was and null is
				// returned.
				foreach (string file in files)
				{
					if (lastPP != null && file == lastPP.filename)
					{
						continue;
					}

					if (!MatchesDefaultPath(file, searchDefaultPath))
					{
						continue;
					}
					// Open with false reads the index and closes the file again.
					Package pp = Package.Open(file, false);

					Package.IndexEntry? hit = FindMasked(pp);

					if (hit.HasValue)
					{
						entry = new ResourceReference(file, hit.Value);

						lastPP = new PackageFileRef(file, pp);
						break;
					}
				}
				return entry;
			}
			else
			{
				lastPP = null;
				return null;
			}
		}

		/// <summary>
		/// Takes the prefix flags as its first argument, unlike FindResource. It returns null when
		/// no type, group or instance is given and a list otherwise.
		/// </summary>
		public static List<ResourceReference> FindAllResources(SearchDefaultPath searchDefaultPath, string searchPath, uint? resourceType, uint? resourceGroup, ulong? resourceId, uint? resourceTypeMask, uint? resourceGroupMask, ulong? resourceIdMask)
		{
			bool haveType = resourceType.HasValue;
			bool haveGroup = resourceGroup.HasValue;
			bool haveId = resourceId.HasValue;

			bool haveTypeMask = resourceTypeMask.HasValue;
			bool haveGroupMask = resourceGroupMask.HasValue;
			bool haveIdMask = resourceIdMask.HasValue;

			if (haveType)
			{
				if (haveTypeMask)
				{
					haveTypeMask = resourceTypeMask.Value != uint.MaxValue;
				}
				else
				{
					haveTypeMask = false;
				}
			}

			if (haveGroup)
			{
				if (haveGroupMask)
				{
					haveGroupMask = resourceGroupMask.Value != uint.MaxValue;
				}
				else
				{
					haveGroupMask = false;
				}
			}

			if (haveId)
			{
				if (haveIdMask)
				{
					haveIdMask = resourceIdMask.Value != 4294967295;
				}
				else
				{
					haveIdMask = false;
				}
			}

			if (haveType || haveGroup || haveId)
			{
				IEnumerable<string> files = Directory.EnumerateFiles(searchDefaultPath == SearchDefaultPath.None ? searchPath : Path.Combine(GetGameInstallDir(), "Data", "Client"), "*.package", SearchOption.TopDirectoryOnly);

				List<ResourceReference> entries = new List<ResourceReference>();

				foreach (string file in files)
				{
					switch (searchDefaultPath)
					{
						// Redundant, but included for completeness and legibility.
						case SearchDefaultPath.None:
						case SearchDefaultPath.All:
							break;
						default:
							string fileNameNoExt = Path.GetFileNameWithoutExtension(file);

							bool skip = false;

							if ((searchDefaultPath & SearchDefaultPath.ClientDelta) != 0 && fileNameNoExt.StartsWith("ClientDelta", StringComparison.OrdinalIgnoreCase))
							{
								skip = true;
							}
							else if (!skip && (searchDefaultPath & SearchDefaultPath.ClientFull) != 0 && fileNameNoExt.StartsWith("ClientFull", StringComparison.OrdinalIgnoreCase))
							{
								skip = true;
							}
							else if (!skip && (searchDefaultPath & SearchDefaultPath.Strings) != 0 && fileNameNoExt.StartsWith("Strings", StringComparison.OrdinalIgnoreCase))
							{
								skip = true;
							}
							else if (!skip && (searchDefaultPath & SearchDefaultPath.Magalog) != 0 && fileNameNoExt.StartsWith("Magalog", StringComparison.OrdinalIgnoreCase))
							{
								skip = true;
							}
							else if (!skip && (searchDefaultPath & SearchDefaultPath.Thumbnails) != 0 && fileNameNoExt.StartsWith("Thumbnails", StringComparison.OrdinalIgnoreCase))
							{
								skip = true;
							}
							else if (!skip && (searchDefaultPath & SearchDefaultPath.UI) != 0 && fileNameNoExt.StartsWith("UI", StringComparison.OrdinalIgnoreCase))
							{
								skip = true;
							}
							break;
					}
				}

				return entries;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// tgi holds up to three hex strings: type, group and instance; any further items are
		/// ignored. A blank part or one that fails to parse counts as absent, so ("0x034AEECB", "",
		/// "1F") gives a type and an instance but no group. The method returns null when no part is
		/// left.
		/// </summary>
		public static List<ResourceReference> SearchTGI(string path, params string[] tgi)
		{
			uint t = uint.MinValue;
			uint g = uint.MinValue;
			ulong i = ulong.MinValue;

			bool haveType = tgi.Length > 0 && !string.IsNullOrWhiteSpace(tgi[0]);
			bool haveGroup = tgi.Length > 1 && !string.IsNullOrWhiteSpace(tgi[1]);
			bool haveId = tgi.Length > 2 && !string.IsNullOrWhiteSpace(tgi[2]);

			if (haveType)
			{
				haveType = ToUInt32(tgi[0].Trim(), out t);
			}

			if (haveGroup)
			{
				haveGroup = ToUInt32(tgi[1].Trim(), out g);
			}

			if (haveId)
			{
				haveId = ToUInt64(tgi[2].Trim(), out i);
			}

			if (haveType || haveGroup || haveId)
			{
				IEnumerable<string> files = Directory.EnumerateFiles(path, "*.package", SearchOption.TopDirectoryOnly);

				List<ResourceReference> entries = new List<ResourceReference>();

				foreach (string file in files)
				{
				}

				return entries;
			}
			else
			{
				return null;
			}
		}
		#endregion

		#region LocaleString
		/// <summary>
		/// Opens one package and returns the text for the key from the first string table that
		/// holds it, or null when no table does.
		/// </summary>
		public static string FindLocaleStrings(string filename, uint? key)
		{
			uint loc = 0;

			// A null key looks up key 0.
			if (key != null && key.HasValue)
			{
				loc = key.Value;
			}

			Package pp = Package.Open(filename, false);

			// Each string table in the package is read in turn, and the first that holds the key
			// gives the value.
			foreach (Package.IndexEntry table in pp.FindAll(FileTypes.STBL))
			{
				if (StringTable.Open(pp.GetResource(table), null).Entries.TryGetValue(loc, out string value))
				{
					return value;
				}
			}

			return null;
		}

		/// <summary>
		/// Matches entries whose text contains text in any case, so "cat" finds "Catalog". An empty
		/// text matches every entry, because IndexOf returns 0 for an empty string.
		/// </summary>
		public static Dictionary<uint, string> FindInLocaleStrings(string filename, string text)
		{
			Package pp = Package.Open(filename, false);

			Dictionary<uint, string> entries = new Dictionary<uint, string>();

			// Every string table in the package is searched; a key found in an earlier table
			// keeps that table's text.
			foreach (Package.IndexEntry table in pp.FindAll(FileTypes.STBL))
			{
				StringTable st = StringTable.Open(pp.GetResource(table), null);

				foreach (KeyValuePair<uint, string> entry in st.Entries)
				{
					if (entry.Value.IndexOf(text, 0, StringComparison.OrdinalIgnoreCase) != -1 && !entries.ContainsKey(entry.Key))
					{
						entries.Add(entry.Key, entry.Value);
					}
				}
			}

			return entries;
		}

		/// <summary>
		/// Reads each package in the top level of path whose name fits "Strings_???_??.package",
		/// such as "Strings_ENG_US.package", and gathers the key's text from each one. A null key
		/// looks up key 0.
		/// </summary>
		public static string[] FindAllLocaleStrings(string path, uint? key)
		{
			uint loc = 0;

			if (key != null && key.HasValue)
			{
				loc = key.Value;
			}

			IEnumerable<string> files = Directory.EnumerateFiles(path, "Strings_???_??.package");

			List<string> entries = new List<string>();

			foreach (string file in files)
			{
				Package pp = Package.Open(file, false);

				// Packages lacking the key are left out, so the result can be shorter than the
				// file count and holds no file names. A package's string tables are read in turn
				// until one holds the key.
				string value = null;
				// The lambda writes into value through out, so when Any returns true, value holds
				// the text from the table that matched.
				if (pp.FindAll(FileTypes.STBL).Any(table => StringTable.Open(pp.GetResource(table), null).Entries.TryGetValue(loc, out value)))
				{
					entries.Add(value);
				}
			}

			return entries.ToArray();
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Example: "0x12??" loses its prefix and becomes "12??". The mask starts all ones and
		/// shifts left four bits per hex digit or '?', filling the nibble again only for a real
		/// digit, so it ends as 0xFFFFFF00. The value is then read as "1200", giving 0x1200.
		/// Leading zeros are trimmed first, so they add no nibbles. Eight '?' digits give mask 0,
		/// which matches any value.
		/// </summary>
		private static bool ToUInt32(string value, out uint result, out uint mask)
		{
			mask = uint.MinValue;
			result = uint.MinValue;

			if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				value = value.Substring(2);
			}

			value = value.TrimStart('0').Replace(" ", "");

			if (!string.IsNullOrWhiteSpace(value))
			{
				if (value.Contains('?'))
				{
					mask = uint.MaxValue;

					for (int i = 0; i < value.Length; i++)
					{
						char c = value[i];

						if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F') || (c == '?'))
						{
							mask = mask << 4;
							if (c != '?')
							{
								mask = mask | 0xf;
							}
						}
					}

					value = value.Replace('?', '0');
				}

				if (uint.TryParse(value, NumberStyles.HexNumber, null, out result))
				{
					// Text without '?' leaves the mask at zero, so a nonzero result gets an
					// all-ones mask and must match exactly.
					if (result != 0 && mask == uint.MinValue)
					{
						mask = uint.MaxValue;
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The 64-bit form of the mask parser above: the same steps, with up to sixteen hex digits.
		/// </summary>
		private static bool ToUInt64(string value, out ulong result, out ulong mask)
		{
			mask = ulong.MinValue;
			result = ulong.MinValue;

			if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				value = value.Substring(2);
			}

			value = value.TrimStart('0').Replace(" ", "");

			if (!string.IsNullOrWhiteSpace(value))
			{
				if (value.Contains('?'))
				{
					mask = ulong.MaxValue;

					for (int i = 0; i < value.Length; i++)
					{
						char c = value[i];

						if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F') || (c == '?'))
						{
							mask = mask << 4;
							if (c != '?')
							{
								mask = mask | 0xf;
							}
						}
					}

					value = value.Replace('?', '0');
				}

				if (ulong.TryParse(value, NumberStyles.HexNumber, null, out result))
				{
					if (result != 0 && mask == ulong.MinValue)
					{
						mask = ulong.MaxValue;
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reads hex text after an optional "0x" prefix and with spaces removed, so "0x034A EECB"
		/// gives 0x034AEECB. A '?' or more than eight digits makes TryParse fail and returns false.
		/// </summary>
		private static bool ToUInt32(string value, out uint result)
		{
			result = uint.MinValue;

			if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				value = value.Substring(2);
			}

			value = value.TrimStart('0').Replace(" ", "");

			if (!string.IsNullOrWhiteSpace(value))
			{
				if (uint.TryParse(value, NumberStyles.HexNumber, null, out result))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The 64-bit form of the parser above; it accepts up to sixteen hex digits.
		/// </summary>
		private static bool ToUInt64(string value, out ulong result)
		{
			result = ulong.MinValue;

			if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				value = value.Substring(2);
			}

			value = value.TrimStart('0').Replace(" ", "");

			if (!string.IsNullOrWhiteSpace(value))
			{
				if (ulong.TryParse(value, NumberStyles.HexNumber, null, out result))
				{
					return true;
				}
			}

			return false;
		}
		#endregion
	}
}
