/*
 * Defines resource type numbers as constants and converts between type numbers and names of the
 * CommonFileTypes enum. Several constants share one value under different names. GetName and
 * FromKnownName each build their lookup from the enum on their first call and keep it in a static
 * field for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sims4.GameData.PackageHelper
{
	public sealed class FileTypes
	{
		public const uint IMG_DDS = 0x00B2D882;

		public const uint IMG_RLE2 = 0x3453CF95;
		public const uint IMG_RLES = 0xBA856C78;
		[Obsolete]
		public const uint IMG_JPG = 0x00000000;
		public const uint IMG_PNG = 0x2F7D0004;
		public const uint IMG_PNG2 = 0xD7937D10;
		public const uint IMG_TGA = 0x2F7D0006;

		public const uint IMG_THUMBNAIL = 0x3C1AF1F2;

		public const uint IMG_CTTHMB = 0x3C2A8647;
		public const uint IMG_CPRETHMB = 0x5B282D45;

		public const uint CASPART = 0x034AEECB;
		public const uint SKINTONE = 0x0354796A;

		public const uint TRAIT_DATA = 0x545AC67A;
		public const uint BINRAY_TUNING = 0x545AC67A;

		public const uint SIM_DATA = 0x545AC67A;
		public const uint DATA = 0x545AC67A;

		public const uint ITUN = 0x03B33DDF;
		public const uint INTERACTION_TUNING = 0x03B33DDF;
		public const uint STBL = 0x220557DA;

		public const uint OBJCATALOG = 0x319E4F1D;

		/// <summary>
		/// Built on the first GetName call, mapping each enum value to its member name; the reverse
		/// map below is built on the first FromKnownName call.
		/// </summary>
		private static Dictionary<CommonFileTypes, string> _commonNames = null;
		private static Dictionary<string, CommonFileTypes> _commonNamesReverse = null;

		/// <summary>
		/// Returns the member name when typeId is the value of a CommonFileTypes member; otherwise
		/// it returns "0x" plus eight lowercase hex digits, so 0x1A gives "0x0000001a".
		/// </summary>
		public static string GetName(uint typeId)
		{
			if (_commonNames == null)
			{
				_commonNames = Enum.GetValues(typeof(CommonFileTypes)).Cast<CommonFileTypes>().ToDictionary(k => k, k => k.ToString());
			}

			string result;

			if (_commonNames.TryGetValue((CommonFileTypes)typeId, out result))
			{
				return result;
			}
			else
			{
				return "0x" + typeId.ToString("x8");
			}
		}

		/// <summary>
		/// Matches typeName exactly, case included, against member names, then falls back to
		/// reading it as a decimal number. Null, empty or unmatched text gives INVALID. A parsed
		/// number is cast without checking that a member has that value, so "7" gives
		/// (CommonFileTypes)7, while hex text such as "0x1A" does not parse and gives INVALID.
		/// </summary>
		public static CommonFileTypes FromKnownName(string typeName)
		{
			if (!string.IsNullOrEmpty(typeName))
			{
				if (_commonNamesReverse == null)
				{
					_commonNamesReverse = Enum.GetValues(typeof(CommonFileTypes)).Cast<CommonFileTypes>().ToDictionary(k => k.ToString(), k => k);
				}

				CommonFileTypes result;

				if (_commonNamesReverse.TryGetValue(typeName, out result))
				{
					return result;
				}
				else if (uint.TryParse(typeName, out uint number))
				{
					return (CommonFileTypes)number;
				}
			}

			return CommonFileTypes.INVALID;
		}

		// CAS Preset
		public const uint CASPRESET = 0xEAA32ADD;

		public const uint CPRE = CASPRESET;

		// Sculpt
		public const uint SCULPT = 0x9D1AB874;

		public const uint SCPT = SCULPT;

		// Slider modifier
		public const uint SLIDERMODIFIER = 0xC5F6763E;

		public const uint SMOD = SLIDERMODIFIER;
	}
}
