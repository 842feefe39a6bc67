/*
 * Adds GetValueOrDefault, which returns the stored value, or default(TValue) such as null or 0
 * when the key is missing.
 */
using System.Collections.Generic;

namespace System.Collections.Generic
{
	static class DictionaryExtensions
	{
		public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> _this, TKey key)
		{
			TValue value;
			if (_this.TryGetValue(key, out value))
				return value;
			return default(TValue);
		}
	}
}
