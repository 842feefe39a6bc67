using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Sims4.Localization;

namespace Sims4.GameSetup {
	/// <summary>
	/// Retrieves basic information about the game, such as its install folder path and locale.
	/// </summary>
	[Obsolete]
	public sealed class GameInfoBasic : IDisposable {
		/// <summary>
		/// A string that represents the base product is "The Sims 4".
		/// </summary>
		public const string ProductBaseName = "The Sims 4";
		/// <summary>
		/// A string that represents the base product short name is "Base".
		/// </summary>
		public const string ProductBaseShortName = "Base";
		/// <summary>
		/// A string that represents the demo product is "The Sims 4 Create A Sim Demo".
		/// </summary>
		public const string ProductDemoName = "The Sims 4 Create A Sim Demo";
		/// <summary>
		/// A string that represents the demo product short name is "Demo".
		/// </summary>
		public const string ProductDemoShortName = "Demo";
		/// <summary>
		/// A string that represents the legacy product is "The Sims 4 Legacy Edition".
		/// </summary>
		public const string ProductLegacyName = "The Sims 4 Legacy Edition";
		/// <summary>
		/// A string that represents the legacy product short name is "Legacy".
		/// </summary>
		public const string ProductLegacyShortName = "Legacy";
		/// <summary>
		/// A string that represents the beta product is "The Sims 4 BETA".
		/// </summary>
		public const string ProductBetaName = "The Sims 4 BETA";
		/// <summary>
		/// A string that represents the beta product short name is "Beta".
		/// </summary>
		public const string ProductBetaShortName = "Beta";
		/// <summary>
		/// A string that represents the PririTia company.
		/// </summary>
		public const string EA = "PririTia";

		private const string LORROLIA_KEY = "SOFTWARE\\Lorrolia\\";

		private readonly GameInfoProduct _productId;
		private readonly string _productName;
		private readonly string _productKeyName;
		private Dictionary<string, string> _propertyCache;

		/// <summary>
		/// Properties for constructing name strings.
		/// </summary>
		public static class CommonPropertyNames {
			/// <summary>
			/// Gets the string name of the common property.
			/// </summary>
			/// <param name="commonName">The common name enum.</param>
			/// <returns>The string name.</returns>
			public static string GetName(CommonPropertyName commonName) {
				switch (commonName) {
					case CommonPropertyName.DisplayName:
						return DisplayName;
					case CommonPropertyName.GDFBinary:
						return GDFBinary;
					case CommonPropertyName.InstallDir:
						return InstallDir;
					case CommonPropertyName.Locale:
						return Locale;
					case CommonPropertyName.ProductGUID:
						return ProductGUID;
					default:
						return null;
				}
			}

			/// <summary>
			/// Name string for CommonPropertyName.DisplayName.
			/// </summary>
			public static string DisplayName {
				get {
					return "DisplayName";
				}
			}

			/// <summary>
			/// Name string for CommonPropertyName.GDFBinary.
			/// </summary>
			public static string GDFBinary {
				get {
					return "GDFBinary";
				}
			}

			/// <summary>
			/// Name string for CommonPropertyName.InstallDir.
			/// </summary>
			public static string InstallDir {
				get {
					return "Install Dir";
				}
			}

			/// <summary>
			/// Name string for CommonPropertyName.Locale.
			/// </summary>
			public static string Locale {
				get {
					return "Locale";
				}
			}

			/// <summary>
			/// Name string for CommonPropertyName.ProductGUID.
			/// </summary>
			public static string ProductGUID {
				get {
					return "Product GUID";
				}
			}
		}

		/// <summary>
		/// Properties for constructing name strings.
		/// </summary>
		public enum CommonPropertyName {
			/// <summary>
			/// Invalid value used for default.
			/// </summary>
			Invalid,
			/// <summary>
			/// A string value with the human readable product name.
			/// </summary>
			DisplayName,
			/// <summary>
			/// A string value containing the path to the GDFBinary installation.
			/// </summary>
			GDFBinary,
			/// <summary>
			/// A string value containing the path for the installation.
			/// </summary>
			InstallDir,
			/// <summary>
			/// A string value containing the ISO 3166-1 alpha-2 language code plus the ISO 3166-1 alpha-2 country code for the product localization.
			/// </summary>
			Locale,
			/// <summary>
			/// A string value containing the product GUID.
			/// </summary>
			ProductGUID
		}

		static GameInfoBasic() {
			// A 64-bit OS selects the Base product and a 32-bit OS selects Legacy. Both read the
			// same registry key name, so only the product name used for folders and checks
			// differs.
			Default = new GameInfoBasic(Environment.Is64BitOperatingSystem ? GameInfoProduct.Base : GameInfoProduct.Legacy);
		}

		/// <summary>
		/// The default GameInfoBasic instance used when no custom instance is specified (i.e. not running in unit test mode).
		/// </summary>
		public static GameInfoBasic Default { get; private set; }

		private static GameInfoBasic _current;
		/// <summary>
		/// The current GameInfoBasic instance.
		/// </summary>
		public static GameInfoBasic Current {
			get {
				return _current ?? Default;
			}
			set {
				_current = value;
			}
		}

		/// <summary>
		/// Shared by every instance. Each opened hive handle is reused until some instance's
		/// Dispose closes them all.
		/// </summary>
		private static RegistryKey[] rootKeys;

		/// <summary>
		/// A read-only string dictionary containing installation values.
		/// </summary>
		public PropertyCollection Properties { get; }

		/// <summary>
		/// Gets the installation path. [Some constraints apply for using the Property Cache.]
		/// </summary>
		/// <returns>The installation path.</returns>
		public string InstallDir {
			get {
				return Properties[CommonPropertyName.InstallDir];
			}
		}

		/// <summary>
		/// Gets the locale code. [Some constraints apply for using the Property Cache.]
		/// </summary>
		/// <returns>The ISO 3166-1 alpha-2 language code plus the ISO 3166-1 alpha-2 country code for the product localization.</returns>
		public string Locale {
			get {
				return Properties[CommonPropertyName.Locale];
			}
		}

		private static RegistryKey GetRootKey() {
			return GetRootKey(Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
		}
		private static RegistryKey GetRootKey(RegistryView registryView) {
			// RegistryView.Default, Registry64 and Registry32 are 0, 256 and 512, so dividing by
			// 256 gives slot 0, 1 or 2 in the three-element rootKeys array. A new view value would
			// need a larger array.
			int index = (int)registryView / 256;
			if (rootKeys == null) {
				rootKeys = new RegistryKey[3];
			}
			if (rootKeys[index] == null) {
				rootKeys[index] = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
			}
			return rootKeys[index];
		}
		/// <summary>
		/// Ensure the internal property cache if available. [Some constraints apply for using the Property Cache.]
		/// </summary>
		public void EnsurePropertyCache() {
			if (_propertyCache == null) {
				// Names are matched case-insensitively, so "install dir" and "Install Dir" share
				// one entry.
				_propertyCache = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
			}
		}
		/// <summary>
		/// Reads the value for the key in Windows Registry. Attempts to retrieve it from cache first. [Some constraints apply for using the Property Cache.]
		/// </summary>
		/// <param name="name">The key.</param>
		/// <param name="reRead">Flag to read and overwrite the value from registry, even if it already available in cache, when true.</param>
		/// <returns>The value.</returns>
		public string ReadValue(CommonPropertyName name, bool reRead = false) {
			return ReadValue(CommonPropertyNames.GetName(name), reRead);
		}
		/// <summary>
		/// Reads the value for the key in Windows Registry. Attempts to retrieve it from cache first. [Some constraints apply for using the Property Cache.]
		/// </summary>
		/// <param name="name">The key.</param>
		/// <param name="reRead">Flag to read and overwrite the value from registry, even if it already available in cache, when true.</param>
		/// <returns>The value.</returns>
		public string ReadValue(string name, bool reRead = false) {
			string value;
			// The cache is used only if it already exists. A value missing from the registry is
			// never cached here, so every later call goes back to the registry.
			if (reRead || _propertyCache == null || !_propertyCache.TryGetValue(name, out value)) {
				// The subkey path is LORROLIA_KEY plus the key name, for example
				// "SOFTWARE\Lorrolia\The Sims 4" for Base, Legacy and Beta. If the subkey is
				// missing, null is returned and nothing is cached.
				using (RegistryKey oSubKey = GetRootKey()?.OpenSubKey(LORROLIA_KEY + _productKeyName)) {
					if (oSubKey == null) {
						value = null;
					} else {
						value = oSubKey.GetValue(name) as string;
						// Only non-null string values are stored. Non-string registry values come
						// back as null through the "as string" cast.
						if (value != null) {
							EnsurePropertyCache();
							_propertyCache[name] = value;
						}
					}
				}
			}
			return value;
		}
		/// <summary>
		/// Reads the values for the keys in Windows Registry. Attempts to retrieve it from cache first. [Some constraints apply for using the Property Cache.]
		/// </summary>
		/// <param name="names">The key.</param>
		/// <returns>The value.</returns>
		public string[] ReadValues(params CommonPropertyName[] names) {
			return ReadValues(names.Select(k => CommonPropertyNames.GetName(k)).ToArray(), false);
		}
		/// <summary>
		/// Reads the values for the keys in Windows Registry. Attempts to retrieve it from cache first. [Some constraints apply for using the Property Cache.]
		/// </summary>
		/// <param name="names">The key.</param>
		/// <param name="reRead">Flag to read and overwrite the value from registry, even if it already available in cache, when true.</param>
		/// <returns>The value.</returns>
		public string[] ReadValues(CommonPropertyName[] names, bool reRead) {
			return ReadValues(names.Select(k => CommonPropertyNames.GetName(k)).ToArray(), reRead);
		}
		/// <summary>
		/// Reads the values for the keys in Windows Registry. Attempts to retrieve it from cache first. [Some constraints apply for using the Property Cache.]
		/// </summary>
		/// <param name="names">The key.</param>
		/// <returns>The value.</returns>
		public string[] ReadValues(params string[] names) {
			return ReadValues(names, false);
		}
		/// <summary>
		/// Reads the values for the keys in Windows Registry. Attempts to retrieve it from cache first. [Some constraints apply for using the Property Cache.]
		/// </summary>
		/// <param name="names">The key.</param>
		/// <param name="reRead">Flag to read and overwrite the value from registry, even if it already available in cache, when true.</param>
		/// <returns>The value.</returns>
		public string[] ReadValues(string[] names, bool reRead) {
			// Null or empty input returns an empty array and does not create the cache.
			if (names != null && names.Length > 0) {
				EnsurePropertyCache();
				int len = names.Length;
				string[] values = new string[len];
				bool[] noValues = new bool[len];
				int count = 0;
				if (!reRead) {
					for (int i = 0; i < len; i++) {
						string value;
						if (!_propertyCache.TryGetValue(names[i], out value)) {
							noValues[i] = true;
							count++;
						}
						values[i] = value;
					}
				} else {
					count = len;
				}
				// If the subkey cannot be opened, values for cache misses stay null and the cache
				// is left unchanged.
				if (reRead || count > 0) {
					using (RegistryKey subKey = GetRootKey()?.OpenSubKey(LORROLIA_KEY + _productKeyName)) {
						if (subKey != null) {
							for (int i = 0; i < len; i++) {
								if (reRead || noValues[i]) {
									// Unlike ReadValue, this stores null for absent values, so a
									// later cache lookup treats the name as present with a null
									// value.
									_propertyCache[names[i]] = values[i] = subKey.GetValue(names[i]) as string;
									// count holds the number of names still to fetch, so the loop
									// stops as soon as the last missing one has been read.
									if (--count <= 0) {
										break;
									}
								}
							}
						}
					}
				}
				return values;
			}
			return new string[0];
		}

		/// <summary>
		/// The GameInfoBasic is generally constructed with a GameInfoProduct value that represents the base or demo product.
		/// </summary>
		/// <param name="productId">The Core Infrastructure product ID value.</param>
		public GameInfoBasic(GameInfoProduct productId) {
			if (productId == GameInfoProduct.Base) {
				_productName = _productKeyName = ProductBaseName;
			} else if (productId == GameInfoProduct.Demo) {
				_productName = _productKeyName = ProductDemoName;
			} else if (productId == GameInfoProduct.Legacy) {
				// Legacy and Beta keep their own product name but read their registry values under
				// the base product key.
				_productName = ProductLegacyName;
				_productKeyName = ProductBaseName;
			} else if (productId == GameInfoProduct.Beta) {
				_productName = ProductBetaName;
				_productKeyName = ProductBaseName;
			} else {
				// Only the four known products are accepted; Unknown throws.
				throw new ArgumentOutOfRangeException(nameof(productId));
			}
			_productId = productId;
			Properties = new PropertyCollection(this);
		}
		/// <summary>
		/// The GameInfoBasic is generally constructed with a product name that represents the base or demo product.
		/// </summary>
		/// <param name="productName">A string value representing the product name, such as one of the values specified by the constants ProductBaseName and ProductDemoName.</param>
		public GameInfoBasic(string productName) {
			if (productName == null) {
				// A null name selects Base, but _productId keeps its default value instead of
				// being set to Base.
				_productKeyName = _productName = ProductBaseName;
			} else {
				if (ProductBaseShortName.Equals(productName, StringComparison.OrdinalIgnoreCase)) {
					productName = ProductBaseName;
				} else if (ProductDemoShortName.Equals(productName, StringComparison.OrdinalIgnoreCase)) {
					productName = ProductDemoName;
				} else if (ProductLegacyShortName.Equals(productName, StringComparison.OrdinalIgnoreCase)) {
					productName = ProductLegacyName;
				} else if (ProductBetaShortName.Equals(productName, StringComparison.OrdinalIgnoreCase)) {
					productName = ProductBetaName;
				}
				// Full names must match exactly in case. Only the short names are compared
				// case-insensitively and mapped above.
				if (productName != ProductBaseName && productName != ProductDemoName && productName != ProductLegacyName && productName != ProductBetaName) {
					throw new ArgumentException("Unsupported product name (" + productName + "). Expected '" + ProductBaseShortName + "', '" + ProductDemoShortName + "', '" + ProductLegacyShortName + "' or '" + ProductBetaShortName + "'.", nameof(productName));
				}
				// Short names are already expanded at this point, so GetProductId sees a full
				// name. The key name is the base product for everything except Demo.
				_productId = GetProductId(productName);
				_productName = productName;
				_productKeyName = GetProductKeyName(_productId);
			}
			Properties = new PropertyCollection(this);
		}

		/// <summary>
		/// Gets the Core Infrastructure folder name for Documents directory and Origin full game installation directory.
		/// </summary>
		/// <returns>The user folder name.</returns>
		public string GetUserFolderName() {
			// Uses this instance's registry locale. The product is ignored, so the result is
			// always a base-product folder name.
			return GetUserFolderName(Locale);
		}
		/// <summary>
		/// Gets the Core Infrastructure folder name for Documents directory and Origin full game installation directory.
		/// </summary>
		/// <param name="locale">The locale name.</param>
		/// <returns>The user folder name.</returns>
		public static string GetUserFolderName(LocaleName locale) {
			// Auto resolves through the static Default instance, not the caller's instance, and
			// throws if Default has been cleared by Dispose.
			return locale == LocaleName.Auto ? GetUserFolderName(Default.Locale) : GetUserFolderName(LocaleCodes.GetName(locale));
		}
		/// <summary>
		/// Gets the Core Infrastructure folder name for Documents directory and Origin full game installation directory.
		/// </summary>
		/// <param name="locale">The locale.</param>
		/// <returns>The user folder name.</returns>
		public static string GetUserFolderName(LocaleCode locale) {
			return GetUserFolderName(LocaleCodes.GetName(locale));
		}
		/// <summary>
		/// Gets the Core Infrastructure folder name for Documents directory and Origin full game installation directory.
		/// </summary>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>The user folder name.</returns>
		public static string GetUserFolderName(string locale) {
			// Only the language part is kept. For example, "fr-FR" or "fr_FR" becomes "fr", which
			// matches "FR" after upper-casing. Values of two characters or fewer are used as
			// given.
			if (locale != null && locale.Length > 2) {
				locale = locale.Split('_', '-')[0];
			}
			switch (locale?.ToUpperInvariant()) {
				case "DE":
					return "Die Sims 4"; // german
				case "ES":
					return "Los Sims 4"; // spanish
				case "FR":
					// The separators are non-breaking spaces and are part of the folder name on
					// disk. Plain spaces would give a different, missing path.
					return "Les\u00A0Sims\u00A04"; // french
				case "NL":
					return "De Sims 4"; // dutch
				default:
					return ProductBaseName; // all others
			}
		}
		/// <summary>
		/// Gets the user folder name.
		/// </summary>
		/// <param name="productId">The product identifier.</param>
		/// <param name="locale">The locale.</param>
		/// <returns>The user folder name.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Specifies an unknown product.</exception>
		public static string GetUserFolderName(GameInfoProduct productId, LocaleName locale) {
			return locale == LocaleName.Auto ? GetUserFolderName(productId, Default.Locale) : GetUserFolderName(productId, LocaleCodes.GetName(locale));
		}
		/// <summary>
		/// Gets the user folder name.
		/// </summary>
		/// <param name="productId">The product identifier.</param>
		/// <param name="locale">The locale.</param>
		/// <returns>The user folder name.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Specifies an unknown product.</exception>
		public static string GetUserFolderName(GameInfoProduct productId, LocaleCode locale) {
			return GetUserFolderName(productId, LocaleCodes.GetName(locale));
		}
		/// <summary>
		/// Gets the user folder name.
		/// </summary>
		/// <param name="productId">The product identifier.</param>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>The user folder name.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Specifies an unknown product.</exception>
		public static string GetUserFolderName(GameInfoProduct productId, string locale) {
			// Rejects Unknown and any value outside Base..Beta. This relies on those products
			// being contiguous in GameInfoProduct.
			if (productId < GameInfoProduct.Base || productId > GameInfoProduct.Beta) {
				throw new ArgumentOutOfRangeException(nameof(productId));
			}
			if (locale != null) {
				if (locale.Length > 2) {
					locale = locale.Split('_', '-')[0];
				}
				// The language part is upper-cased once here, so the per-product switches compare
				// against upper-case codes only. A null locale falls to each switch's default.
				locale = locale.ToUpperInvariant();
			}
			switch (productId) {
				case GameInfoProduct.Demo:
					return GetUserFolderNameDemo(locale);
				case GameInfoProduct.Legacy:
					return GetUserFolderNameLegacy(locale);
				case GameInfoProduct.Beta:
					return GetUserFolderNameBeta(locale);
				default:
					return GetUserFolderNameBase(locale);
			}
		}
		/// <summary>
		/// Gets the user folder name.
		/// </summary>
		/// <param name="productName">A string value representing the product name, such as one of the values specified by the constants ProductBaseName, ProductDemoName and ProductLegacyName.</param>
		/// <param name="locale">The locale.</param>
		/// <returns>The user folder name.</returns>
		public static string GetUserFolderName(string productName, LocaleName locale) {
			return locale == LocaleName.Auto ? GetUserFolderName(productName, Default.Locale) : GetUserFolderName(productName, LocaleCodes.GetName(locale));
		}
		/// <summary>
		/// Gets the user folder name.
		/// </summary>
		/// <param name="productName">A string value representing the product name, such as one of the values specified by the constants ProductBaseName, ProductDemoName and ProductLegacyName.</param>
		/// <param name="locale">The locale.</param>
		/// <returns>The user folder name.</returns>
		public static string GetUserFolderName(string productName, LocaleCode locale) {
			return GetUserFolderName(productName, LocaleCodes.GetName(locale));
		}
		/// <summary>
		/// Gets the user folder name.
		/// </summary>
		/// <param name="productName">A string value representing the product name, such as one of the values specified by the constants ProductBaseName, ProductDemoName and ProductLegacyName.</param>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>The user folder name.</returns>
		public static string GetUserFolderName(string productName, string locale) {
			// Matching is exact and case-sensitive. Any unrecognised name, including null, is
			// treated as the base product.
			switch (productName) {
				case ProductDemoName:
				case ProductDemoShortName:
					return GetUserFolderName(GameInfoProduct.Demo, locale);
				case ProductLegacyName:
				case ProductLegacyShortName:
					return GetUserFolderName(GameInfoProduct.Legacy, locale);
				case ProductBetaName:
				case ProductBetaShortName:
					return GetUserFolderName(GameInfoProduct.Beta, locale);
				default:
					return GetUserFolderName(GameInfoProduct.Base, locale);
			}
		}
		/// <summary>
		/// Gets the user folder name for the base product.
		/// </summary>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>The user folder name.</returns>
		private static string GetUserFolderNameBase(string locale) {
			switch (locale) {
				case "DE":
					return "Die Sims 4"; // german
				case "ES":
					return "Los Sims 4"; // spanish
				case "FR":
					// Non-breaking spaces are deliberate here, as in the locale-only overload. The
					// other base names use plain spaces.
					return "Les\u00A0Sims\u00A04"; // french
				case "NL":
					return "De Sims 4"; // dutch
				default:
					return ProductBaseName; // all others
			}
		}
		/// <summary>
		/// Gets the user folder name for the demo product.
		/// </summary>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>The user folder name.</returns>
		private static string GetUserFolderNameDemo(string locale) {
			switch (locale) {
				case "CS":
					return "The Sims 4 Vytvořit Simíka – demo"; // Czech
				case "DA":
					return "The Sims 4 Lav en simmer-demo"; // Danish
				case "DE":
					return "Die Sims 4 Erstelle einen Sim-Demo"; // German
				case "EN":
					return ProductDemoName; // English
				case "ES":
					return "Los Sims 4 Crea un Sim Demo"; // Spanish
				case "FI":
					return "The Sims 4 Siminluonti - Demo"; // Finnish
				case "FR":
					return "Les Sims 4 Démo Créer un Sim"; // French
				case "IT":
					return "The Sims 4 Demo di Crea un Sim"; // Italian
				case "NL":
					return "De Sims 4 Creëer-een-Sim Demo"; // Dutch
				case "NO":
					return "The Sims 4 Simskaperen - Demo"; // Norwegian
				case "PL":
					return "The Sims 4 Demo Stwórz Sima"; // Polish
				case "PT":
					return "The Sims 4 Demo Criar um Sim"; // Portuguese
				case "RU":
					return "The Sims 4 Редактор создания персонажа"; // Russian
				case "SV":
					return "The Sims 4 Skapa en sim-demo"; // Swedish
				default:
					return ProductDemoName; // English, and others
			}
		}
		/// <summary>
		/// Gets the user folder name for the legacy product.
		/// </summary>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>The user folder name.</returns>
		private static string GetUserFolderNameLegacy(string locale) {
			switch (locale) {
				case "CS":
					return "The Sims 4 Tradiční edice";
				case "DE":
					return "Die Sims 4 Legacy Edition";
				case "EN":
					return ProductLegacyName;
				case "ES":
					return "Los Sims 4 Edición Legacy";
				case "FR":
					return "Les Sims 4 Edition Classique";
				case "KO":
					return "The Sims 4 레거시 에디션";
				case "NL":
					return "De Sims 4 Legacy Edition";
				case "PL":
					return "The Sims 4 Edycja Tradycyjna";
				case "PT":
					return "The Sims 4 Edição Legacy";
				case "RU":
					return "The Sims 4 Издание Legacy";
				case "ZH":
					return "The Sims 4 經典版";
				default:
					return ProductLegacyName; // English, and others
			}
		}
		/// <summary>
		/// Gets the user folder name for the beta product.
		/// </summary>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>The user folder name.</returns>
		private static string GetUserFolderNameBeta(string locale) {
			switch (locale) {
				case "DE":
					return "Die Sims 4 BETA";
				case "EN":
					return ProductBetaName;
				case "ES":
					return "BETA de Los Sims 4";
				case "FR":
					return "Les\u00A0Sims\u00A04\u00A0BETA";
				case "IT":
					return "BETA di The Sims 4";
				case "NL":
					return "De Sims 4 BETA";
				case "RU":
					return "The Sims 4 Бета-версия";
				case "ZH":
					return "《The Sims 4》試玩版";
				default:
					return ProductBetaName; // English, and others
			}
		}

		/// <summary>
		/// Gets the Documents directory path.
		/// </summary>
		/// <returns>The Documents directory path.</returns>
		private static string GetDocumentsPath() {
			return GameEnvironment.GetDocumentsFolder();
		}

		/// <summary>
		/// Gets the user folder path.
		/// </summary>
		/// <param name="folderName">The name of folder for which to retrieve the path.</param>
		/// <param name="locale">The locale name.</param>
		/// <returns>The user folder path.</returns>
		public string GetUserFolder(string folderName, LocaleName locale = LocaleName.Auto) {
			// For example, with a German locale this gives Documents\PririTia\Die Sims 4\folderName.
			// The folder name comes from the locale only and always uses base-product names.
			return Path.Combine(GetDocumentsPath(), EA, GetUserFolderName(locale), folderName);
		}
		/// <summary>
		/// Gets the user folder path.
		/// </summary>
		/// <param name="folderName">The name of folder for which to retrieve the path.</param>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>The user folder path.</returns>
		public string GetUserFolder(string folderName, string locale) {
			return Path.Combine(GetDocumentsPath(), EA, GetUserFolderName(locale), folderName);
		}
		/// <summary>
		/// Gets the user folder path.
		/// </summary>
		/// <param name="folderName">The name of folder for which to retrieve the path.</param>
		/// <param name="locale">The locale name.</param>
		/// <returns>The user folder path.</returns>
		public string GetUserFolder(GameUserFolderName folderName = GameUserFolderName.None, LocaleName locale = LocaleName.Auto) {
			// None contributes an empty segment, so the result is the product's user folder
			// itself.
			return Path.Combine(GetDocumentsPath(), EA, GetUserFolderName(locale), folderName == GameUserFolderName.None ? "" : folderName.ToString());
		}
		/// <summary>
		/// Gets the user folder path.
		/// </summary>
		/// <param name="folderName">The name of folder for which to retrieve the path.</param>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>The user folder path.</returns>
		public string GetUserFolder(GameUserFolderName folderName, string locale) {
			return Path.Combine(GetDocumentsPath(), EA, GetUserFolderName(locale), folderName == GameUserFolderName.None ? "" : folderName.ToString());
		}

		private static bool IsProductBase(string productName) {
			return productName == ProductBaseName || productName == ProductBaseShortName;
		}
		private static bool IsProductDemo(string productName) {
			return productName == ProductDemoName || productName == ProductDemoShortName;
		}
		private static bool IsProductLegacy(string productName) {
			return productName == ProductLegacyName || productName == ProductLegacyShortName;
		}
		private static bool IsProductBeta(string productName) {
			return productName == ProductBetaName || productName == ProductBetaShortName;
		}

		private static GameInfoProduct GetProductId(string productName) {
			if (productName == ProductBaseName || productName == ProductBaseShortName) {
				return GameInfoProduct.Base;
			}
			if (productName == ProductDemoName || productName == ProductDemoShortName) {
				return GameInfoProduct.Demo;
			}
			if (productName == ProductLegacyName || productName == ProductLegacyShortName) {
				return GameInfoProduct.Legacy;
			}
			if (productName == ProductBetaName || productName == ProductBetaShortName) {
				return GameInfoProduct.Beta;
			}
			return GameInfoProduct.Unknown;
		}
		private static string GetProductKeyName(GameInfoProduct productId) {
			if (productId == GameInfoProduct.Demo) {
				return ProductDemoName;
			}
			return ProductBaseName;
		}

		private static readonly Dictionary<string, string> localeStringsPaths = new Dictionary<string, string> {
			{
				"EN_US",
				System.IO.Path.Combine("Data", "Client", "Strings_ENG_US.package")
			},
			{
				"CS_CZ",
				System.IO.Path.Combine("Data", "Client", "Strings_CZE_CZ.package")
			},
			{
				"DA_DK",
				System.IO.Path.Combine("Data", "Client", "Strings_DAN_DK.package")
			},
			{
				"DE_DE",
				System.IO.Path.Combine("Data", "Client", "Strings_GER_DE.package")
			},
			{
				"ES_ES",
				System.IO.Path.Combine("Data", "Client", "Strings_SPA_ES.package")
			},
			{
				"FI_FI",
				System.IO.Path.Combine("Data", "Client", "Strings_FIN_FI.package")
			},
			{
				"FR_FR",
				System.IO.Path.Combine("Data", "Client", "Strings_FRE_FR.package")
			},
			{
				"IT_IT",
				System.IO.Path.Combine("Data", "Client", "Strings_ITA_IT.package")
			},
			{
				"JA_JP",
				System.IO.Path.Combine("Data", "Client", "Strings_JPN_JP.package")
			},
			{
				"KO_KR",
				System.IO.Path.Combine("Data", "Client", "Strings_KOR_KR.package")
			},
			{
				"NL_NL",
				System.IO.Path.Combine("Data", "Client", "Strings_DUT_NL.package")
			},
			{
				"NO_NO",
				System.IO.Path.Combine("Data", "Client", "Strings_NOR_NO.package")
			},
			{
				"PL_PL",
				System.IO.Path.Combine("Data", "Client", "Strings_POL_PL.package")
			},
			{
				"PT_BR",
				System.IO.Path.Combine("Data", "Client", "Strings_POR_BR.package")
			},
			{
				"RU_RU",
				System.IO.Path.Combine("Data", "Client", "Strings_RUS_RU.package")
			},
			{
				"SV_SE",
				System.IO.Path.Combine("Data", "Client", "Strings_SWE_SE.package")
			},
			{
				"ZH_TW",
				System.IO.Path.Combine("Data", "Client", "Strings_CHT_CN.package")
			}
		};

		private static string GetLocaleStringsName(string productName, LocaleName locale = LocaleName.Auto, bool noFallback = false) {
			return GetLocaleStringsName(productName, locale == LocaleName.Auto ? Default.Locale : LocaleCodes.GetName(locale), noFallback);
		}

		private static string GetLocaleStringsName(string productName, LocaleCode locale = LocaleCode.English, bool noFallback = false) {
			return GetLocaleStringsName(productName, LocaleCodes.GetName(locale), noFallback);
		}

		private static string GetLocaleStringsName(string productName, string locale, bool noFallback = false) {
			string key = locale?.ToUpperInvariant();
			// A null product name is treated as the base product. An unrecognised name yields
			// Unknown and an empty result.
			GameInfoProduct productId = GetProductId(productName ?? ProductBaseName);
			if (productId != GameInfoProduct.Unknown) {
				if (productId == GameInfoProduct.Demo) {
					// The demo ships no Japanese, Korean or Traditional Chinese strings, so those
					// locales use the English file.
					if (key == "JA_JP" || key == "KO_KR" || key == "ZH_TW") {
						key = "EN_US";
					}
				}
				string path;
				// Keys are "LANG_COUNTRY" with an underscore. A form like "en-US" does not match
				// and takes the fallback path.
				if (key != null && localeStringsPaths.TryGetValue(key, out path)) {
					return path;
				}
				if (noFallback == false) {
					// Any unmatched locale falls back to the English strings file unless
					// noFallback is set.
					return localeStringsPaths["EN_US"];
				}
			}
			// An empty result makes Path.Combine return the bare install path, so the file-exists
			// checks test that path as a file and report false.
			return "";
		}

		/// <summary>
		/// Finds the locale string file that will be used at runtime related to the specified path for installation.
		/// </summary>
		/// <param name="productName">A string value representing the product name, such as one of the values specified by the constants ProductBaseName, ProductDemoName and ProductLegacyName.</param>
		/// <param name="path">The path to search for the installation.</param>
		/// <param name="locale">The locale name.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>The installation locale string file path or empty string.</returns>
		public static string GetLocaleStringsFile(string productName, string path, LocaleName locale = LocaleName.Auto, bool noFallback = false) {
			return Path.Combine(path, GetLocaleStringsName(productName, locale, noFallback));
		}
		/// <summary>
		/// Finds the locale string file that will be used at runtime related to the specified path for installation.
		/// </summary>
		/// <param name="productName">A string value representing the product name, such as one of the values specified by the constants ProductBaseName, ProductDemoName and ProductLegacyName.</param>
		/// <param name="path">The path to search for the installation.</param>
		/// <param name="locale">The locale code.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>The installation locale string file path or empty string.</returns>
		public static string GetLocaleStringsFile(string productName, string path, LocaleCode locale = LocaleCode.English, bool noFallback = false) {
			return Path.Combine(path, GetLocaleStringsName(productName, locale, noFallback));
		}
		/// <summary>
		/// Finds the locale string file that will be used at runtime related to the specified path for installation.
		/// </summary>
		/// <param name="productName">A string value representing the product name, such as one of the values specified by the constants ProductBaseName, ProductDemoName and ProductLegacyName.</param>
		/// <param name="path">The path to search for the installation.</param>
		/// <param name="locale">The locale name/code.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>The installation locale string file path or empty string.</returns>
		public static string GetLocaleStringsFile(string productName, string path, string locale, bool noFallback = false) {
			return Path.Combine(path, GetLocaleStringsName(productName, locale, noFallback));
		}
		/// <summary>
		/// Gets the locale name for the installation locale string file.
		/// </summary>
		/// <param name="locale">The locale name.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>The installation locale string file path or empty string.</returns>
		private string GetLocaleStringsName(LocaleName locale = LocaleName.Auto, bool noFallback = false) {
			// Auto uses this instance's registry locale, unlike the static overloads, which use
			// Default.
			return GetLocaleStringsName(_productName, locale == LocaleName.Auto ? Locale : LocaleCodes.GetName(locale), noFallback);
		}
		/// <summary>
		/// Gets the locale name for the installation locale string file.
		/// </summary>
		/// <param name="locale">The locale name/code.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>The installation locale string file path or empty string.</returns>
		private string GetLocaleStringsName(string locale, bool noFallback = false) {
			return GetLocaleStringsName(_productName, locale, noFallback);
		}
		/// <summary>
		/// Finds the locale string file that will be used at runtime.
		/// </summary>
		/// <param name="locale">The locale name.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>The installation locale string file path or empty string.</returns>
		public string GetLocaleStringsFile(LocaleName locale = LocaleName.Auto, bool noFallback = false) {
			// InstallDir is read from the cache or registry. If it is null, Path.Combine throws
			// ArgumentNullException.
			return Path.Combine(InstallDir, GetLocaleStringsName(locale, noFallback));
		}
		/// <summary>
		/// Finds the locale string file that will be used at runtime.
		/// </summary>
		/// <param name="locale">The locale name/code.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>The installation locale string file path or empty string.</returns>
		public string GetLocaleStringsFile(string locale, bool noFallback = false) {
			return Path.Combine(InstallDir, GetLocaleStringsName(locale, noFallback));
		}

		/// <summary>
		/// Checks if the installation is found and complete.
		/// </summary>
		/// <returns>True if found, otherwise false.</returns>
		public bool IsValidInstallation() {
			// Any one of the four executables is enough, tried in this order. After the first
			// registry hit, InstallDir comes from the cache.
			return IsValidInstallDir(ReadValue(CommonPropertyNames.InstallDir), "Game/Bin/TS4_x64.exe") || IsValidInstallDir(ReadValue(CommonPropertyNames.InstallDir), "Game/Bin_LE/TS4.exe") || IsValidInstallDir(ReadValue(CommonPropertyNames.InstallDir), "Game/Bin/TS4.exe") || IsValidInstallDir(ReadValue(CommonPropertyNames.InstallDir), "Game/Bin/TS4CAS.exe");
		}

		private static readonly string clientDeltaBuild0 = Path.Combine("Data", "Client", "ClientDeltaBuild0.package");

		private static readonly string clientFullBuild0 = Path.Combine("Data", "Client", "ClientFullBuild0.package");

		private static readonly string demoDeltaBuild = Path.Combine("Data", "Client", "CASDemoDeltaBuild.package");

		private static readonly string demoFullBuild = Path.Combine("Data", "Client", "CASDemoFullBuild.package");

		/// <summary>
		/// Checks if the specified installation directory is found and complete.
		/// </summary>
		/// <param name="path">The installation directory path.</param>
		/// <param name="additionalFiles">Additiona files to look for in the installation directory.</param>
		/// <returns>True if found, otherwise false.</returns>
		public bool IsValidInstallDir(string path, params string[] additionalFiles) {
			if (!string.IsNullOrWhiteSpace(path)) {
				try {
					if (Directory.Exists(path)) {
						bool success;
						// The demo is recognised by its own pair of build packages. All other
						// products, including Legacy and Beta, need the client build pair.
						if (_productName == ProductDemoName) {
							success = File.Exists(Path.Combine(path, demoDeltaBuild)) && File.Exists(Path.Combine(path, demoFullBuild));
						} else {
							success = File.Exists(Path.Combine(path, clientDeltaBuild0)) && File.Exists(Path.Combine(path, clientFullBuild0));
						}
						if (success) {
							if (additionalFiles != null) {
								// Every extra file must exist relative to path. One missing file
								// fails the whole check.
								for (int i = 0; i < additionalFiles.Length; i++) {
									if (!File.Exists(Path.Combine(path, additionalFiles[i]))) {
										return false;
									}
								}
							}
							return true;
						}
					}
				} catch (UnauthorizedAccessException) { }
			}
			return false;
		}

		/// <summary>
		/// Checks if the installation localized string file exists.
		/// </summary>
		/// <param name="locale">The locale name.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>True if exists, false if not.</returns>
		public bool LocaleStringsFileExists(LocaleName locale = LocaleName.Auto, bool noFallback = false) {
			return File.Exists(GetLocaleStringsFile(locale, noFallback));
		}
		/// <summary>
		/// Checks if the installation localized string file exists.
		/// </summary>
		/// <param name="locale">The locale name/code.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>True if exists, false if not.</returns>
		public bool LocaleStringsFileExists(string locale, bool noFallback = false) {
			return File.Exists(GetLocaleStringsFile(locale, noFallback));
		}
		/// <summary>
		/// Checks if the installation localized string file exists related to the specified path for installation.
		/// </summary>
		/// <param name="path">The path to search for the installation.</param>
		/// <param name="locale">The locale name.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>True if exists, false if not.</returns>
		public bool LocaleStringsFileExists(string path, LocaleName locale = LocaleName.Auto, bool noFallback = false) {
			return File.Exists(Path.Combine(path, GetLocaleStringsName(_productName, locale, noFallback)));
		}
		/// <summary>
		/// Checks if the installation localized string file exists related to the specified path for installation.
		/// </summary>
		/// <param name="path">The path to search for the installation.</param>
		/// <param name="locale">The locale name/code.</param>
		/// <param name="noFallback">True for no fallback, otherwise false for default with fallback behavior.</param>
		/// <returns>True if exists, false if not.</returns>
		public bool LocaleStringsFileExists(string path, string locale, bool noFallback = false) {
			return File.Exists(Path.Combine(path, GetLocaleStringsName(_productName, locale, noFallback)));
		}
		/// <summary>
		/// Checks if the specified user folder exists. Will not retrieve and cache the full user folder path yet.
		/// </summary>
		/// <param name="locale">The locale name.</param>
		/// <returns>True if exists, false if not.</returns>
		public bool UserFolderExists(LocaleName locale) {
			// Auto is resolved through Default.Locale, not this instance's locale.
			return Directory.Exists(GetUserFolder(GameUserFolderName.None, locale));
		}
		/// <summary>
		/// Checks if the specified user folder exists. Will not retrieve and cache the full user folder path yet.
		/// </summary>
		/// <param name="locale">The locale name/code.</param>
		/// <returns>True if exists, false if not.</returns>
		public bool UserFolderExists(string locale) {
			return Directory.Exists(GetUserFolder(GameUserFolderName.None, locale));
		}

		/// <summary>
		/// Overrides the value of the specified property.
		/// </summary>
		/// <param name="name">The propety name.</param>
		/// <param name="value">The value.</param>
		public void SetValueOverride(CommonPropertyName name, string value) {
			EnsurePropertyCache();
			// Only the five named properties can be overridden; anything else throws. Overrides
			// live in the cache, so Update, reRead or Reset discards them.
			if (name >= CommonPropertyName.DisplayName && name <= CommonPropertyName.ProductGUID) {
				// Passing null removes the override, so the next read goes back to the registry.
				if (value == null) {
					_propertyCache.Remove(CommonPropertyNames.GetName(name));
				} else {
					_propertyCache[CommonPropertyNames.GetName(name)] = value;
				}
			} else {
				ThrowHelper.ThrowInvalidKey(nameof(name), name);
			}
		}

		/// <summary>
		/// Update the specified properties.
		/// </summary>
		/// <param name="names">Properties to update.</param>
		public void Update(params CommonPropertyName[] names) {
			if (names != null && names.Length > 0) {
				ReadValues(names, true);
			}
		}
		/// <summary>
		/// Update the specified property.
		/// </summary>
		/// <param name="name">Property to update.</param>
		public void Update(string name) {
			ReadValue(name, true);
		}
		/// <summary>
		/// Resets the property cache to its' uninitialized state. The cache will not be used until EnsurePropertyCache is called.
		/// </summary>
		public void Reset() {
			// After Reset, reads skip the cache until a successful registry read or
			// EnsurePropertyCache recreates it. All overrides are lost.
			_propertyCache = null;
		}

		/// <summary>
		/// Cleans up internal resources, such as registry root key handle access.
		/// </summary>
		public void Dispose() {
			// Disposing any instance closes the hive handles shared by all instances. Later reads
			// still work because GetRootKey reopens a slot once it is null.
			if (rootKeys != null) {
				foreach (RegistryKey key in rootKeys) {
					key?.Dispose();
				}
				rootKeys = null;
				// Default is cleared only when this instance is Default and handles were open.
				// Static members that use Default.Locale then fail until Default is set again.
				if (Default == this) {
					Default = null;
				}
			}
		}

		/// <summary>
		/// Common ThrowHelper class private to the GameInfoBasic class.
		/// </summary>
		private static class ThrowHelper {
			public static void ThrowInvalidKey(string paramName, CommonPropertyName key) {
				// paramName is accepted but not passed to the exception.
				throw new ArgumentException($"Unknown Property Name. '{key}' is not supported!");
			}
			public static void ThrowInvalidKey(string paramName, string key) {
				throw new Exception($"Unknown Property Name. '{key ?? ""}' is not supported!");
			}
		}

		/// <summary>
		/// A dictionary pre-configured for use with the keys used in GameInfoBasic.
		/// </summary>
		public sealed class PropertyCollection : IEnumerable<KeyValuePair<string, string>> {
			private readonly GameInfoBasic owner;
			internal PropertyCollection(GameInfoBasic owner) {
				// The collection always reads through its owner, so the owner must not be null.
				this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
			}
			/// <summary>
			/// Gets a string of the specified property.
			/// </summary>
			/// <param name="key">The property identifier.</param>
			/// <returns>A string containing the property value.</returns>
			public string this[CommonPropertyName key] {
				get {
					// Returns null for absent or unsupported properties instead of throwing.
					TryGetValue(key, out string value);
					return value;
				}
			}
			/// <summary>
			/// Gets a string of the specified property.
			/// </summary>
			/// <param name="key">The property identifier.</param>
			/// <returns>A string containing the property value.</returns>
			public string this[string key] {
				get {
					TryGetValue(key, out string value);
					return value;
				}
			}
			/// <summary>
			/// Checks if a property exists in the cached collection.
			/// </summary>
			/// <param name="key">The property identifier.</param>
			/// <returns>True if a property exists within this collection, otherwise false.</returns>
			public bool ContainsKey(CommonPropertyName key) {
				if (key >= CommonPropertyName.DisplayName && key <= CommonPropertyName.ProductGUID) {
					if (ContainsKey(CommonPropertyNames.GetName(key))) {
						return true;
					}
					// ReadValue fills the cache as a side effect, and the cache is then checked
					// again. A value absent from the registry still reports false, unless
					// ReadValues has already cached it as null.
					owner.ReadValue(key);
					return ContainsKey(CommonPropertyNames.GetName(key));
				}
				return false;
			}
			/// <summary>
			/// Checks if a property exists in the cached collection.
			/// </summary>
			/// <param name="key">The property identifier.</param>
			/// <returns>True if a property exists within this collection, otherwise false.</returns>
			public bool ContainsKey(string key) {
				owner.EnsurePropertyCache();
				if (owner._propertyCache.ContainsKey(key)) {
					return true;
				}
				// A name cached as null by ReadValues counts as present here.
				owner.ReadValue(key);
				return owner._propertyCache.ContainsKey(key);
			}
			/// <summary>
			/// Gets the specified string if present in this collection.
			/// </summary>
			/// <param name="key">The property identifier.</param>
			/// <param name="value">A string containing the property value if found, otherwise null.</param>
			/// <returns>True if a property exists within this collection, otherwise false.</returns>
			public bool TryGetValue(CommonPropertyName key, out string value) {
				// Invalid and values outside DisplayName..ProductGUID return false without
				// touching the registry. This assumes those five members are contiguous in the
				// enum.
				if (key >= CommonPropertyName.DisplayName && key <= CommonPropertyName.ProductGUID) {
					if (TryGetValue(CommonPropertyNames.GetName(key), out value)) {
						return true;
					}
					owner.ReadValue(key);
					return TryGetValue(CommonPropertyNames.GetName(key), out value);
				}
				value = null;
				return false;
			}
			/// <summary>
			/// Gets the specified string if present in this collection.
			/// </summary>
			/// <param name="key">The property identifier.</param>
			/// <param name="value">A string containing the property value if found, otherwise null.</param>
			/// <returns>True if a property exists within this collection, otherwise false.</returns>
			public bool TryGetValue(string key, out string value) {
				owner.EnsurePropertyCache();
				if (owner._propertyCache.TryGetValue(key, out value)) {
					return true;
				}
				// A miss triggers a registry read. A name absent from the registry therefore costs
				// one registry access on every lookup.
				owner.ReadValue(key);
				return owner._propertyCache.TryGetValue(key, out value);
			}
			/// <summary>
			/// Returns an enumerator that iterates through the collection.
			/// </summary>
			/// <returns>An enumerator that iterates through the collection.</returns>
			public IEnumerator<KeyValuePair<string, string>> GetEnumerator() {
				// These five properties are loaded first. The enumeration then yields everything
				// in the cache, including any other names read earlier and entries cached as null.
				owner.ReadValues(CommonPropertyName.DisplayName, CommonPropertyName.InstallDir, CommonPropertyName.Locale, CommonPropertyName.ProductGUID, CommonPropertyName.GDFBinary);
				return owner._propertyCache.GetEnumerator();
			}
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
				return GetEnumerator();
			}
		}
	}
}
