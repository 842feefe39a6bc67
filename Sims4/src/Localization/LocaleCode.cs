/*
 * Numbers the game's languages in two parallel enums that have gaps and shared values, and marks
 * kinds of locale with combinable flags.
 */
using System;

namespace Sims4.Localization
{
	public enum LocaleCode
	{
		English,
		ChineseSimplified,
		Chinese,
		/// <summary>
		/// Shares 2 with Chinese, so both names denote the same value.
		/// </summary>
		ChineseTraditional = 2,
		Czech,
		Danish,
		Dutch,
		Finnish,
		French,
		German,
		Italian = 11,
		Japanese,
		Korean,
		Norwegian,
		Polish,
		Portuguese = 17,
		Russian,
		Spanish,
		Swedish = 21,
		/// <summary>
		/// MaxValue is Swedish's value, 21, the highest code; 9, 10, 16 and 20 have no name.
		/// </summary>
		MaxValue = 21,
		Unknown = -1
	}

	public enum LocaleName
	{
		/// <summary>
		/// Auto, Current, Default and Any all share 0, and each language sits one above its LocaleCode
		/// value.
		/// </summary>
		Auto,
		Current = 0,
		Default = 0,
		Any = 0,
		English = 1,
		ChineseSimplified,
		Chinese,
		ChineseTraditional = 3,
		Czech,
		Danish,
		Dutch,
		Finnish,
		French,
		German,
		Italian = 12,
		Japanese,
		Korean,
		Norwegian,
		Polish,
		Portuguese = 18,
		Russian,
		Spanish,
		Swedish = 22,
		MaxValue = 22,
		Unknown = -1
	}

	/// <summary>
	/// Each value is a single bit, so Installed | Active gives 24.
	/// </summary>
	[Flags]
	public enum LocaleTypes
	{
		None = 0,
		KnownLocale = 1,
		Installed = 8,
		Active = 16,
		System = 2,
		Neutral = 4,
		Custom = 64
	}
}
