/*
 * Wraps a 32-bit localization key, treats zero as empty, and converts implicitly to and from int
 * and uint.
 */
using System.ComponentModel;

namespace Sims4.GameData.Component.Keys
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public struct LocalizationKey
	{
		#region Attributes
		internal uint mKey;
		#endregion

		#region Constructors
		public LocalizationKey(uint key)
		{
			mKey = key;
		}
		#endregion

		#region Properties
		public uint Key { get { return mKey; } set { mKey = value; } }
		public bool IsEmpty { get { return mKey == 0u; } }
		#endregion

		#region Methods
		public override string ToString()
		{
			// Prints the type name and eight hex digits; for example, key 0xABCD gives
			// "LocalizationKey { 0x0000ABCD }".
			return this.GetType().Name + string.Format(" {{ 0x{0:X8} }}", Key);
		}

		public string ToString(string format)
		{
			return mKey.ToString(format);
		}
		#endregion

		#region Operators
		public static implicit operator int(LocalizationKey o)
		{
			// Reinterprets the 32 bits, so a key of 0xFFFFFFFF becomes -1.
			return (int)o.mKey;
		}
		public static implicit operator uint(LocalizationKey o)
		{
			return o.mKey;
		}
		public static implicit operator LocalizationKey(int o)
		{
			return new LocalizationKey((uint)o);
		}
		public static implicit operator LocalizationKey(uint o)
		{
			return new LocalizationKey(o);
		}
		#endregion
	}
}
