/*
 * Holds six string header fields and exposes them by numeric position, so callers can read or
 * write any field through an index.
 */
namespace S4TI_LocaleAssistant
{
	using System;

	internal class Header
	{
		public string Version;
		public string Author;
		public string Update;
		public string ReleaseDate;
		public string EnglishName;
		public string NativeName;

		/// <summary>
		/// Index order is 0 Version, 1 Author, 2 Update, 3 ReleaseDate, 4 EnglishName, 5
		/// NativeName; SetProperty uses the same mapping, and any other index throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public string GetProperty(int index)
		{
			switch (index)
			{
				case 0: return Version;
				case 1: return Author;
				case 2: return Update;
				case 3: return ReleaseDate;
				case 4: return EnglishName;
				case 5: return NativeName;
				default: throw new ArgumentOutOfRangeException("index");
			}
		}

		public void SetProperty(int index, string value)
		{
			switch (index)
			{
				case 0: Version = value; break;
				case 1: Author = value; break;
				case 2: Update = value; break;
				case 3: ReleaseDate = value; break;
				case 4: EnglishName = value; break;
				case 5: NativeName = value; break;
				default: throw new ArgumentOutOfRangeException("index");
			}
		}
	}
}
