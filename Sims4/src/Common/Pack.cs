/*
 * Holds static lookup data for game packs and answers, for a pack id, its type, prefix, number
 * within its type, release order and name. The static constructor builds the per-type tables, the
 * id-to-type map, the release-order byte array and dictionary, and name maps filled from every
 * GamePackID value. Update later adds entries only where these hold nothing, and the lookup
 * methods read the same shared collections. Release order comes from the byte array first and the
 * dictionary second, and both comparers sort by it, with unordered packs placed last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Sims4.Common.Enums;

namespace Sims4.Common
{
	public static class Pack
	{
		/// <summary>
		/// Fallback release orders, read by GetReleaseOrder when an id is outside the byte array or
		/// its slot holds 255; Update adds keys that are missing.
		/// </summary>
		private static readonly Dictionary<GamePackID, int> _releaseOrders;
		/// <summary>
		/// Uses the default case-sensitive comparer, but GetValue looks names up upper-cased, so
		/// only keys spelled in upper case can match from GetPackID.
		/// </summary>
		private static readonly Dictionary<string, GamePackID> _packIds;
		private static readonly Dictionary<GamePackID, string> _packNames;

		static Pack()
		{
			// Each table lists the pack ids of one type, and a pack's position plus one is its
			// GetPackNumber result. For example, 24 is third in the expansion table, so its number
			// is 3.
			byte[] bBase = new byte[] { 0 };
			byte[] bExpansion = new byte[]
			{
				3,
				9,
				24,
				25,
				26,
				27,
				28,
				29,
				30,
				31,
				52,
				53,
				54,
				55,
				56,
				57,
				58,
				59,
				60,
				61 };
			byte[] bGame = new byte[]
			{
				2,
				6,
				10,
				17,
				18,
				19,
				20,
				21,
				22,
				23,
				62,
				63,
				64,
				65,
				66,
				67,
				68,
				69,
				70,
				71 };
			byte[] bStuff = new byte[]
			{
				1,
				4,
				7,
				8,
				11,
				12,
				13,
				14,
				15,
				16,
				32,
				33,
				34,
				35,
				36,
				37,
				38,
				39,
				40,
				41,
				42,
				43,
				44,
				45,
				46,
				47,
				48,
				49,
				50,
				51,
				72,
				73,
				74,
				75,
				76,
				77,
				78,
				79,
				80,
				81,
				82,
				83,
				84,
				85,
				86,
				87,
				88,
				89,
				90,
				91 };
			byte[] bFree = new byte[] { 5 };

			//0 - base, 1 - expansion, 2 - game, 3 - stuff, 4 - free
			pack_tables = new byte[][]
			{
			bBase,
			bExpansion,
			bGame,
			bStuff,
			bFree
			};

			// Indexed by the same pack type (0 to 4) as pack_tables, with one array per
			// PackPrefixCasing value.
			pack_prefixes = new string[] { "Base", "EP", "GP", "SP", "FP" };
			pack_prefixes_upper = new string[] { "BASE", "EP", "GP", "SP", "FP" };
			pack_prefixes_lower = new string[] { "base", "ep", "gp", "sp", "fp" };

			// Indexed by pack id 0 to 99, each entry is a type index into pack_tables and the
			// prefix arrays, and -1 marks ids 92 to 99 as having no type. Entries must agree with
			// the tables: for example, id 7 maps to 3 and 7 appears in bStuff.
			pack_ids_to_table_map = new sbyte[]
			{
				0, 3, 2, 1, 3, 4, 2, 3, 3, 1,           // 0 - 9
				2, 3, 3, 3, 3, 3, 3, 2, 2, 2,           // 10 - 19
				2, 2, 2, 2, 1, 1, 1, 1, 1, 1,           // 20 - 29
				1, 1, 3, 3, 3, 3, 3, 3, 3, 3,           // 30 - 39
				3, 3, 3, 3, 3, 3, 3, 3, 3, 3,           // 40 - 49
				3, 3, 1, 1, 1, 1, 1, 1, 1, 1,           // 50 - 59
				1, 1, 2, 2, 2, 2, 2, 2, 2, 2,           // 60 - 69
				2, 2, 3, 3, 3, 3, 3, 3, 3, 3,           // 70 - 79
				3, 3, 3, 3, 3, 3, 3, 3, 3, 3,           // 80 - 89
				3, 3, -1, -1, -1, -1, -1, -1, -1, -1    // 90 - 99
			};


			// Holds 100 entries indexed by pack id, where the value is the release order and 255
			// means none is known. A 255 sends GetReleaseOrder to the dictionary and lets Update
			// fill the slot. Id 1 gives 5, and every id from 50 up starts as 255.
			pack_releaseOrders = new byte[]
			{
				0, 5, 2, 3, 1, 4, 6, 7, 8, 9, 11, 12, 10, 13, 14, 24,
				15, 17, 16, 18, 32, 33, 25, 34, 19, 35, 26, 27, 20, 28, 36, 21,
				29, 37, 30, 38, 22, 31, 39, 41, 42, 43, 44, 23, 52, 46, 45, 47,
				50, 49, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255,
				255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255,
				255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255,
				255, 255, 255, 255
			};

			_releaseOrders = new Dictionary<GamePackID, int>
			{
				{ GamePackID.Base, 0 },
				{ GamePackID.FP01, 1 },
				{ GamePackID.GP01, 2 },
				{ GamePackID.EP01, 3 },
				{ GamePackID.SP01, 4 },
				{ GamePackID.SP02, 5 },
				{ GamePackID.GP02, 6 },
				{ GamePackID.SP03, 7 },
				{ GamePackID.SP04, 8 },
				{ GamePackID.EP02, 9 },
				{ GamePackID.SP05, 10 },
				{ GamePackID.SP06, 11 },
				{ GamePackID.GP03, 12 },
				{ GamePackID.SP07, 13 },
				{ GamePackID.SP08, 14 },
				{ GamePackID.EP03, 15 },
				{ GamePackID.SP09, 16 },
				{ GamePackID.GP04, 17 },
				{ GamePackID.SP10, 18 },
				{ GamePackID.GP05, 19 },
				{ GamePackID.SP11, 20 },
				{ GamePackID.SP12, 21 },
				{ GamePackID.EP04, 22 },
				{ GamePackID.SP13, 23 },
				{ GamePackID.GP06, 24 },
				{ GamePackID.SP14, 25 },
				{ GamePackID.EP05, 26 },
				{ GamePackID.EP06, 27 },
				{ GamePackID.GP07, 28 },
				{ GamePackID.EP07, 29 },
				{ GamePackID.SP15, 30 },
				{ GamePackID.GP08, 31 },
				{ GamePackID.EP08, 32 },
				{ GamePackID.SP16, 33 },
				{ GamePackID.EP09, 34 },
				{ GamePackID.SP17, 35 },
				{ GamePackID.GP09, 36 },
				{ GamePackID.EP10, 37 },
				{ GamePackID.SP18, 38 },
				{ GamePackID.SP20, 39 },
				{ GamePackID.SP21, 40 },
				{ GamePackID.SP22, 41 },
				{ GamePackID.SP23, 42 },
				{ GamePackID.GP10, 43 },
				{ GamePackID.EP11, 44 },
				{ GamePackID.SP25, 45 },
				{ GamePackID.SP24, 46 },
				{ GamePackID.SP26, 47 },
				{ GamePackID.SP29, 48 },
				{ GamePackID.SP28, 49 },
			};

			// Every GamePackID value gets its enum name in both directions, and the extra capacity
			// of 10 leaves room for names added by Update.
			var packIdsEnumValues = Enum.GetValues(typeof(GamePackID));
			int packCnt = packIdsEnumValues.Length;

			_packIds = new Dictionary<string, GamePackID>(packCnt + 10);
			_packNames = new Dictionary<GamePackID, string>(packCnt + 10);
			foreach (var x in packIdsEnumValues)
			{
				_packIds[x.ToString()] = (GamePackID)x;
				_packNames[(GamePackID)x] = x.ToString();
			}
		}

		/// <summary>
		/// Upper-cases the input, so the listed names match in any case, and a null input throws.
		/// Other strings go to GetValue: "sp27" is looked up as "SP27", and "12" becomes pack id
		/// 12.
		/// </summary>
		public static GamePackID GetPackID(string packId)
        {
            switch (packId.ToUpperInvariant())
            {
				case "": return GamePackID.NOTDEFINED;
				case "BASE": return GamePackID.Base;
				case "EP01": return GamePackID.EP01;
				case "EP02": return GamePackID.EP02;
				case "EP03": return GamePackID.EP03;
				case "EP04": return GamePackID.EP04;
				case "EP05": return GamePackID.EP05;
				case "EP06": return GamePackID.EP06;
				case "EP07": return GamePackID.EP07;
				case "EP08": return GamePackID.EP08;
				case "EP09": return GamePackID.EP09;
				case "EP10": return GamePackID.EP10;
				case "EP11": return GamePackID.EP11;
				case "GP01": return GamePackID.GP01;
				case "GP02": return GamePackID.GP02;
				case "GP03": return GamePackID.GP03;
				case "GP04": return GamePackID.GP04;
				case "GP05": return GamePackID.GP05;
				case "GP06": return GamePackID.GP06;
				case "GP07": return GamePackID.GP07;
				case "GP08": return GamePackID.GP08;
				case "GP09": return GamePackID.GP09;
				case "GP10": return GamePackID.GP10;
				case "SP01": return GamePackID.SP01;
				case "SP02": return GamePackID.SP02;
				case "SP03": return GamePackID.SP03;
				case "SP04": return GamePackID.SP04;
				case "SP05": return GamePackID.SP05;
				case "SP06": return GamePackID.SP06;
				case "SP07": return GamePackID.SP07;
				case "SP08": return GamePackID.SP08;
				case "SP09": return GamePackID.SP09;
				case "SP10": return GamePackID.SP10;
				case "SP11": return GamePackID.SP11;
				case "SP12": return GamePackID.SP12;
				case "SP13": return GamePackID.SP13;
				case "SP14": return GamePackID.SP14;
				case "SP15": return GamePackID.SP15;
				case "SP16": return GamePackID.SP16;
				case "SP17": return GamePackID.SP17;
				case "SP18": return GamePackID.SP18;
				case "SP19": return GamePackID.SP19;
				case "SP20": return GamePackID.SP20;
				case "SP21": return GamePackID.SP21;
				case "SP22": return GamePackID.SP22;
				case "SP23": return GamePackID.SP23;
				case "SP24": return GamePackID.SP24;
				case "SP25": return GamePackID.SP25;
				case "SP26": return GamePackID.SP26;
				case "FP01": return GamePackID.FP01;
				default: return GetValue(packId.ToUpperInvariant());
			}
        }

		/// <summary>
		/// Falls back to the enum's ToString, which yields the number as digits for a value with no
		/// member.
		/// </summary>
		public static string GetPackName(GamePackID packId)
		{
			string name;
			return _packNames.TryGetValue(packId, out name) ?
				name :
				packId.ToString();
		}

		public static string GetPackName(int packId)
		{
			return GetPackName((GamePackID)packId);
		}

		/// <summary>
		/// Tries the name dictionary first, then accepts a string made only of digits as a raw pack
		/// id; the cast result need not be a defined enum member.
		/// </summary>
		private static GamePackID GetValue(string name)
		{
			GamePackID result;
			if (_packIds.TryGetValue(name, out result))
			{
				return result;
			}

			int numberCharCounter = 0;
			// The counter is incremented only after a digit passes, so after the loop it holds the
			// count of leading digits: 2 for "12" and 1 for "1A".
			for (int i = 0; i < name.Length; numberCharCounter++, i++)
			{
				if (!char.IsDigit(name[i]))
				{
					break;
				}
			}

			int val;
			// Requires every character to be a digit and TryParse to succeed. "1A" fails the
			// length test, while a number beyond int range fails TryParse, and both give
			// NOTDEFINED. No sign is accepted, so a negative id never comes from here.
			if (numberCharCounter > 0 &&
			    numberCharCounter == name.Length &&
			    int.TryParse(name, out val))
			{
				return (GamePackID)val;
			}
			else
			{
				return GamePackID.NOTDEFINED;
			}
		}

		/// <summary>
		/// Uses the byte array when the id is in range and its slot is not 255, otherwise the
		/// dictionary, and returns -1 when neither knows the id. For example, id 1 gives 5 from the
		/// array.
		/// </summary>
		public static int GetReleaseOrder(GamePackID packId)
		{
			if (packId >= 0 &&
			    (int)packId < pack_releaseOrders.Length &&
			    pack_releaseOrders[(int)packId] != 0xFF)
			{
				return pack_releaseOrders[(int)packId];
			}
			else
			{
				int order;
				if (_releaseOrders.TryGetValue(packId, out order))
				{
					return order;
				}
			}

			return -1;
		}
        
		/// <summary>
		/// A positive Order carried on the value wins outright. An Order of 0 or less counts as
		/// unset and falls back to the same array-then-dictionary lookup on Value.
		/// </summary>
		public static int GetReleaseOrder(GamePackIDEx packId)
		{
			if (packId.Order > 0)
			{
				return packId.Order;
			}
			else if (packId.Value >= 0 && 
			    (int)packId.Value < pack_releaseOrders.Length &&
			    pack_releaseOrders[(int)packId.Value] != 0xFF)
			{
				return pack_releaseOrders[(int)packId.Value];
			}
			else
			{
				int order;
				if (_releaseOrders.TryGetValue(packId.Value, out order))
				{
					return order;
				}
			}

			return -1;
		}

		public static Dictionary<GamePackID, int> GetReleaseOrdersDictionary()
		{
			var ret = new Dictionary<GamePackID, int>(_releaseOrders.Count);
			foreach (var kvp in _releaseOrders.OrderBy(k => k.Value))
			{
				ret[kvp.Key] = kvp.Value;
			}
			return ret;
		}

		public static byte[] GetReleaseOrders()
		{
			// Returns a clone, so a caller's writes never reach the array that Update and
			// GetReleaseOrder share.
			return (byte[])pack_releaseOrders.Clone();
		}

		public static GamePackID[] Sort(params GamePackID[] packIds)
		{
			// Sorting a copy leaves the caller's array in its original order.
			var list = new List<GamePackID>(packIds);
			list.Sort(new PackComparer());
			return list.ToArray();
		}

		/// <summary>
		/// Only fills gaps and never replaces an existing entry. It writes an array slot only while
		/// it holds 255 and a dictionary key only if it is absent. It adds names only when
		/// IsNameValid accepts them and the map lacks that name or id. Returns true if anything was
		/// added, and false for a null or empty sequence.
		/// </summary>
		public static bool Update(IEnumerable<GamePackIDEx> packIds)
		{
			bool updated = false;
            if (packIds != null && packIds.Any())
			{
				foreach (var packId in packIds)
				{
					if (packId.Value >= 0 && 
						(int)packId.Value < pack_releaseOrders.Length &&
						pack_releaseOrders[(int)packId.Value] == 0xFF)
                    {
						// The cast keeps the low eight bits, so an Order of 300 is stored as 44,
						// and an Order of 255 leaves the slot reading as unknown.
						pack_releaseOrders[(int)packId.Value] = (byte)packId.Order;
						updated = true;
					}

					int order;
					if (!_releaseOrders.TryGetValue(packId.Value, out order))
					{
						_releaseOrders[packId.Value] = packId.Order;
						updated = true;
					}
					
					if (IsNameValid(packId.Name))
					{
						GamePackID checkPackId;
						if (!_packIds.TryGetValue(packId.Name, out checkPackId))
						{
							_packIds[packId.Name] = packId.Value;
							updated = true;
						}

						string name;
						if (!_packNames.TryGetValue(packId.Value, out name))
						{
							_packNames[packId.Value] = packId.Name;
							updated = true;
						}
					}
				}
			}
			return updated;
		}

		/// <summary>
		/// Accepts BASE, an E, F, G or S followed by P and two digits, or NOTDEFINED, in any case,
		/// either alone or followed by ':' and any text. "sp27" and "SP27:Name" pass, while
		/// "SP27x", "ep1" and null fail.
		/// </summary>
		private static bool IsNameValid(string name)
		{
			if ((name?.Length ?? 0) >= 4)
			{
				if (name.Length == 4 || IsValidSeparator(name[4]))
				{
					string prefix = (name.Length == 4 ? name : name.Substring(0, 4)).ToUpperInvariant();
					switch (prefix[0])
					{
						case 'B':
							if (prefix == "BASE")
							{
								return true;
							}
							break;

						case 'E':
						case 'F':
						case 'G':
						case 'S':
							if (prefix[1] == 'P' &&
							    name[2] >= '0' && name[2] <= '9' &&
							    name[3] >= '0' && name[3] <= '9')
							{
								return true;
							}
							break;
					}
				}
				// Reached whenever the short-prefix test did not return, so a ten-character name,
				// or one with ':' at index 10, can still pass as NOTDEFINED.
				if (name.Length == 10 || (name.Length > 10 && IsValidSeparator(name[10])))
				{
					switch ((name.Length == 10 ? name : name.Substring(0, 10)).ToUpperInvariant())
					{
						case "NOTDEFINED":
							return true;
					}
				}
			}
			return false;
		}

		private static bool IsValidSeparator(char c)
		{
			return c == ':';
		}

		#region Pack Utils

		private static readonly byte[][] pack_tables;
		private static readonly string[] pack_prefixes;
		private static readonly string[] pack_prefixes_upper;
		private static readonly string[] pack_prefixes_lower;

		/// <summary>
		/// PACK_TYPE_MAX is an inclusive bound on type indexes, and PACK_ID_MAX is an exclusive
		/// bound on ids that matches the 100 entries of the id map and the release-order array.
		/// </summary>
		private const int PACK_TYPE_MAX = 4;
		private const int PACK_ID_MAX = 100;

		private static readonly sbyte[] pack_ids_to_table_map;
		private static readonly byte[] pack_releaseOrders;

		public enum PackPrefixCasing
		{
			Default, // Base, EP, GP, SP, FP
			UpperCase, // BASE, EP, GP, SP, FP
			LowerCase // base, ep, gp, sp, fp
		}

		#region Helpers

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static bool IsValidId(int packId)
		{
			return packId >= 0 && packId < PACK_ID_MAX;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static bool IsValidType(int packType)
		{
			return packType >= 0 && packType <= PACK_TYPE_MAX;
		}

		#endregion // Helpers

		#region Pack Tables

		/// <summary>
		///		Returns a copy of table of pack IDs for pack type.
		/// </summary>
		/// <param name="packType">Pack type.</param>
		/// <returns>Pack table.</returns>
		public static byte[] GetPackTable(int packType)
		{
			// An invalid type gives an empty array, never null, and a valid type gives a clone so
			// callers cannot alter the shared table.
			if (!IsValidType(packType))
			{
				return Array.Empty<byte>();
			}

			return (byte[])pack_tables[packType].Clone();
		}

		/// <summary>
		///		Returns a copy of table of pack IDs by pack ID.
		/// </summary>
		/// <param name="packId">Pack ID.</param>
		/// <returns>Pack table.</returns>
		public static byte[] GetPackTableById(int packId)
		{
			if (!IsValidId(packId))
			{
				return Array.Empty<byte>();
			}

			// Ids 92 to 99 map to -1, which GetPackTable rejects, so they also give an empty
			// array.
			return GetPackTable(pack_ids_to_table_map[packId]);
		}

		#endregion // Pack Tables

		#region Prefixes

		/// <summary>
		///		Returns a pack prefix by pack type.
		/// </summary>
		/// <param name="packType">Pack type.</param>
		/// <param name="prefixCasing">Prefix casing.</param>
		/// <returns>Pack prefix.</returns>
		public static string GetPackPrefix(int packType, PackPrefixCasing prefixCasing = PackPrefixCasing.Default)
		{
			return IsValidType(packType) ? GetPackPrefixInternal(packType, prefixCasing) : null;
		}

		/// <summary>
		///		Get a pack prefix by pack ID.
		/// </summary>
		/// <param name="packId">Pack ID.</param>
		/// <param name="prefixCasing">Prefix casing.</param>
		/// <returns>Pack prefix.</returns>
		public static string GetPackPrefixById(int packId, PackPrefixCasing prefixCasing = PackPrefixCasing.Default)
		{
			// An id outside 0 to 99 and an id mapped to -1 both become -1 here, and both give
			// null.
			var type = IsValidId(packId) ? pack_ids_to_table_map[packId] : -1;
			return type != -1 ? GetPackPrefixInternal(type, prefixCasing) : null;
		}

		private static string GetPackPrefixInternal(int packType, PackPrefixCasing prefixCasing)
		{
			switch (prefixCasing)
			{
				default:
				case PackPrefixCasing.Default:
					return pack_prefixes[packType];
				case PackPrefixCasing.UpperCase:
					return pack_prefixes_upper[packType];
				case PackPrefixCasing.LowerCase:
					return pack_prefixes_lower[packType];
			}
		}

        #endregion // Prefixes

		/// <summary>
		///		Gets a pack number (not to be confused with <see cref="GamePackID" />pack ID).
		/// </summary>
		/// <param name="packId">Pack ID.</param>
		/// <returns>Pack number.</returns>
		public static int GetPackNumber(int packId)
		{
			// Base is answered before the lookup, so it gets 0 rather than a position-based
			// number.
			if (packId == (int)GamePackID.Base)
				return 0;

			if (IsValidId(packId) && pack_ids_to_table_map[packId] != -1)
			{
				// The number is the 1-based position in the pack's type table. Id 24 maps to type
				// 1, sits at index 2 of the expansion table, and gives 3, while id 5, the only
				// free pack, gives 1.
				var packList = pack_tables[pack_ids_to_table_map[packId]];
				int index = Array.IndexOf(packList, (byte)packId);
				return (index != -1) ? (index + 1) : index;
			}

			return -1;
		}

		#region Pack Utils Convenience Overloads

		/// <summary>
		///		Returns a copy of table of pack IDs for pack type.
		/// </summary>
		/// <param name="packType">Pack type.</param>
		/// <returns>Pack table.</returns>
		public static byte[] GetPackTable(GamePackType packType)
		{
			return GetPackTable((int)packType);
		}

		/// <summary>
		///		Returns a copy of table of pack IDs by pack ID.
		/// </summary>
		/// <param name="packId">Pack ID.</param>
		/// <returns>Pack table.</returns>
		public static byte[] GetPackTableById(GamePackID packId)
		{
			return GetPackTableById((int)packId);
		}

		/// <summary>
		///		Returns a pack prefix by pack type.
		/// </summary>
		/// <param name="packType">Pack type.</param>
		/// <param name="prefixCasing">Prefix casing.</param>
		/// <returns>Pack prefix.</returns>
		public static string GetPackPrefix(GamePackType packType, PackPrefixCasing prefixCasing = PackPrefixCasing.Default)
		{
			return GetPackPrefix((int)packType, prefixCasing);
		}

		/// <summary>
		///		Get a pack prefix by pack ID.
		/// </summary>
		/// <param name="packId">Pack ID.</param>
		/// <param name="prefixCasing">Prefix casing.</param>
		/// <returns>Pack prefix.</returns>
		public static string GetPackPrefixById(GamePackID packId, PackPrefixCasing prefixCasing = PackPrefixCasing.Default)
		{
			return GetPackPrefixById((int)packId, prefixCasing);
		}

		/// <summary>
		///		Gets a pack number (not to be confused with <see cref="GamePackID" />pack ID).
		/// </summary>
		/// <param name="packId">Pack ID.</param>
		/// <returns>Pack number.</returns>
		public static int GetPackNumber(GamePackID packId)
		{
			return GetPackNumber((int) packId);
		}

		#endregion // Pack Utils Convenience Overloads

		#region Pack Utils Package Types

		/// <summary>
		///		Gets a pack type by pack ID.
		/// </summary>
		/// <param name="packId">Pack ID.</param>
		/// <returns>Pack type.</returns>
		public static GamePackType GetPackType(int packId)
		{
			// The map value is cast directly, so ids 92 to 99 give -1 cast to GamePackType, while
			// ids outside 0 to 99 give GamePackType.Unknown.
			return IsValidId(packId) ? (GamePackType)pack_ids_to_table_map[packId] : GamePackType.Unknown;
		}

		/// <summary>
		///		Gets a pack type by pack ID.
		/// </summary>
		/// <param name="packId">Pack ID.</param>
		/// <returns>Pack type.</returns>
		public static GamePackType GetPackType(GamePackID packId)
		{
			return GetPackType((int) packId);
		}

		/// <summary>
		///		Gets a pack type by pack prefix.
		/// </summary>
		/// <param name="shortName">Pack prefix.</param>
		/// <returns>Pack type.</returns>
		public static GamePackType GetPackType(string shortName)
		{
			// A second character of P or p picks the type by the first letter, so "ep01" gives
			// ExpansionPack, but "BP" gives Unknown without trying the BASE test. Otherwise a
			// case-insensitive BASE start gives Base, as with "base01", and null or one-character
			// input gives Unknown.
			if ((shortName?.Length ?? 0) > 1 && (shortName[1] == 'P' || shortName[1] == 'p'))
			{
				switch (shortName[0])
				{
					case 'E':
					case 'e':
						return GamePackType.ExpansionPack;
					case 'F':
					case 'f':
						return GamePackType.FreePack;
					case 'G':
					case 'g':
						return GamePackType.GamePack;
					case 'S':
					case 's':
						return GamePackType.StuffPack;
				}
			}
            else if ((shortName?.Length ?? 0) >= 2 && shortName.StartsWith("BASE", StringComparison.OrdinalIgnoreCase))
            {
                return GamePackType.Base;
            }

			return GamePackType.Unknown;
        }

        #endregion // Pack Utils Package Types

        #endregion // Pack Utils
    }

	/// <summary>
	/// Sorts by release order, placing ids with no known order after every ordered one and treating
	/// two unordered ids as equal. For example, orders 3 and -1 give -1, so the ordered pack comes
	/// first.
	/// </summary>
	public class PackComparer : Comparer<GamePackID>
	{
		public override int Compare(GamePackID x, GamePackID y)
		{
			if (x == y)
			{
				return 0;
			}

			// Sorts packs corresponding to release order,
			// i.e. GamePackID.Base is first, etc.
			int orderX = Pack.GetReleaseOrder(x);
			int orderY = Pack.GetReleaseOrder(y);
			if (orderX == -1)
			{
				return orderY == -1 ? 0 : 1;
			}
			return orderY == -1 ? -1 : orderX.CompareTo(orderY);
		}
	}

	/// <summary>
	/// Applies the same ordering to GamePackIDEx through the overload that lets a positive Order on
	/// the value override the stored tables.
	/// </summary>
	public class PackComparerEx : Comparer<GamePackIDEx>
	{
		public override int Compare(GamePackIDEx x, GamePackIDEx y)
		{
			if (x == y)
			{
				return 0;
			}

			// Sorts packs corresponding to release order,
			// i.e. GamePackID.Base is first, etc.
			int orderX = Pack.GetReleaseOrder(x);
			int orderY = Pack.GetReleaseOrder(y);
			if (orderX == -1)
			{
				return orderY == -1 ? 0 : 1;
			}
			return orderY == -1 ? -1 : orderX.CompareTo(orderY);
		}
	}
}
