/*
 * Describes a locale by its lowercased name, treating default, *, en and en- or en_ variants as
 * the English default, and caches instances by name.
 */
namespace S4TI_LocaleAssistant
{
	using System;
	using System.Collections.Concurrent;
	using System.Globalization;

	internal class LocaleInfo
	{
		public static LocaleInfo Default { get; } = new LocaleInfo("default");

		public LocaleInfo(string name)
		{
			name = name.ToLowerInvariant();
			// For example, en-GB becomes en-gb, is marked default and uses culture en, yet keeps
			// en-gb as its Name.
			bool isDefault = name == "default" || name == "*" || name == "en" || name.StartsWith("en-") || name.StartsWith("en_");
			// An unknown culture name makes GetCultureInfo throw CultureNotFoundException.
			var ci = CultureInfo.GetCultureInfo(isDefault ? "en" : name);
			this.Name = name;
			this.EnglishName = ci.EnglishName;
			this.DisplayName = ci.DisplayName;
			this.NativeName = ci.NativeName;
			// Gives NativeName|DisplayName [name], dropping the native part when it equals
			// DisplayName.
			this.FullName = (this.DisplayName != this.NativeName ? this.NativeName + "|" : "") + this.DisplayName + " [" + name + "]";
			this.Culture = ci;
			this.IsDefault = isDefault;
		}

		public string Name { get; }
		public string EnglishName { get; }
		public string DisplayName { get; }
		public string NativeName { get; }
		public string FullName { get; }
		public CultureInfo Culture { get; }
		public bool IsDefault { get; }

		static ConcurrentDictionary<string, LocaleInfo> _cache = new ConcurrentDictionary<string, LocaleInfo>();

		public static LocaleInfo GetLocaleInfo(string name)
		{
			LocaleInfo info;
			// The key is the name before lowercasing, so DE and de get separate cached objects
			// that still compare equal.
			if (!_cache.TryGetValue(name, out info))
			{
				_cache[name] = info = new LocaleInfo(name);
			}
			return info;
		}

		public override int GetHashCode()
		{
			return this.Name.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			LocaleInfo li = obj as LocaleInfo;
			if (li != null)
				return li.Name == this.Name;
			return base.Equals(obj);
		}

		public override string ToString()
		{
			return this.FullName;
		}
	}
}
