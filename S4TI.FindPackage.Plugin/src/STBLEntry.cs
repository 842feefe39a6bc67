/*
 * Plain holder for one entry: uint key, string value, locale number and table id.
 */
namespace FindPackage
{
	struct STBLEntry
	{
		public uint Key;
		public string Value;
		public int Locale;
		public ulong TableId;
	}
}
