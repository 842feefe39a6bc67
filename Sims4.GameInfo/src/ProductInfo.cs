/*
 * Locates an installed copy of the game on Windows or macOS and reports its name, localized title,
 * locale, version, paths, launcher and install status. The internal constructor first fixes the
 * casing of a known product name, then Init branches by platform. On Windows, InitWin reads both
 * registry views, reconciles them and picks one. For the base game, when the registry folder is
 * unusable, it recovers the folder from the compatibility-assistant launch history, then runs a
 * file-based integrity test. On macOS the app bundles and their Info.plist are probed instead.
 * Create builds an instance from setup parameters through a per-platform data store reader, and
 * like the macOS path it may set _launcherOverride, which Launcher returns ahead of any computed
 * path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using Sims4.GameInfo.Helpers;

using Microsoft.Win32;

namespace Sims4.GameInfo
{
	/// <summary>
	/// A utility class for reading information about the game or game demo and some of the contents of its registry entries.
	/// </summary>
	public sealed class ProductInfo
	{
		#region Extra
		private enum CreateSource { Auto, Custom, Xml }
		private CreateSource _createSource = CreateSource.Auto;

		/// <summary>
		/// Stays null on the Windows constructor path, so Launcher computes the executable from
		/// AppPath or AppDataPath there; InitMac, InitMacHardcoded and Create assign it, possibly
		/// to null when no executable name was found.
		/// </summary>
		private string _launcherOverride;

		/// <summary>
		/// Returns the first string value found under the product's key in HKLM, trying the 64-bit
		/// view before the 32-bit one on a 64-bit OS; a view that throws or lacks the value is
		/// skipped, and null results when no view has it.
		/// </summary>
		[Obsolete]
		private static string ReadValueWin(string productName, string propertyName)
		{
			string value = null;
			foreach (var view in (Environment.Is64BitOperatingSystem ? new[] { RegistryView.Registry64, RegistryView.Registry32 } : new[] { RegistryView.Registry32 }))
			{
				try
				{
					using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
					using (var key = machine?.OpenSubKey("SOFTWARE\\Maxis\\" + productName))
					{
						// The 'as string' cast turns a non-string value such as a DWORD into null,
						// so it is treated like a missing value and the next view is tried.
						value = key?.GetValue(propertyName, null) as string;
						if (value != null)
							break;
					}
				}
				catch { }
			}
			return value;
		}
		[Obsolete]
		private static string ReadLocaleWin(string productName) { return ReadValueWin(productName, "Locale"); }

		[Obsolete]
		private static string ReadLocaleMac(string path) { return MacHelper.ReadInstallerPLIST(path); }

		/// <summary>
		/// Gives the OS install UI culture name, e.g. "de-DE"; Create passes it through
		/// GetGameLocale, which keeps only the first two letters, so it ends up as "de_DE".
		/// </summary>
		private static string ReadLocaleOS() { return CultureInfo.InstalledUICulture.Name; }
		#endregion

		#region Constructors
		/// <summary>
		/// Used by Create's object initializer, which sets the properties directly and never runs
		/// Init.
		/// </summary>
		internal ProductInfo() { }

		/// <summary>
		/// hardcoded only matters on macOS, where it selects InitMacHardcoded; Windows ignores it.
		/// </summary>
		internal ProductInfo(string productName, string appPath = null, bool hardcoded = false)
			: this()
		{
			// A case-insensitive match on one of the four known names is replaced by its exact
			// spelling, because later code compares names with ordinal ==; e.g. an all-lowercase
			// spelling would otherwise miss every switch case and fail IntegrityTest. Unknown
			// names pass through unchanged.
			if ("The Sims 4".Equals(productName, StringComparison.InvariantCultureIgnoreCase))
			{
				if (!"The Sims 4".Equals(productName))
					productName = "The Sims 4";
			}
			else if ("The Sims 4 Create A Sim Demo".Equals(productName, StringComparison.InvariantCultureIgnoreCase))
			{
				if (!"The Sims 4 Create A Sim Demo".Equals(productName))
					productName = "The Sims 4 Create A Sim Demo";
			}
			else if ("The Sims 4 Legacy Edition".Equals(productName, StringComparison.InvariantCultureIgnoreCase))
			{
				if (!"The Sims 4 Legacy Edition".Equals(productName))
					productName = "The Sims 4 Legacy Edition";
			}
			else if ("The Sims 4 BETA".Equals(productName, StringComparison.InvariantCultureIgnoreCase))
			{
				if (!"The Sims 4 BETA".Equals(productName))
					productName = "The Sims 4 BETA";
			}
			// Init throws InvalidDataException on platforms other than Windows and macOS, so
			// construction itself fails there.
			Init(productName, appPath, hardcoded);
		}
		#endregion

		#region Properties

		/// <summary>the platform the game was installed for</summary>
		public GamePlatformID Platform => GameInstallation.Platform;
		/// <summary>the game or the default if the game is not found.</summary>
		public static ProductInfo Current => GameInstallation.BaseGame;

		/// <summary>the internal registry name of the game or game demo.<br /><i>Values: The Sims 4 | The Sims 4 Create A Sim Demo | The Sims 4 Legacy Edition | The Sims 4 BETA</i></summary>
		public string Name { get; private set; }
		/// <summary>the game title with the appropriate language translation</summary>
		public string DisplayName { get; private set; }

		// application version
		public Version Version { get; private set; }

		/// <summary>
		/// the game locale (not game language)
		/// </summary>
		public string Locale { get; private set; }
		/// <summary>the optional product guid of the game or game demo</summary>
		public string ProductGuid { get; private set; }

		/// <summary>true if the game or game demo is installed and the correct game or game demo was found</summary>
		public bool IsInstalled { get; private set; }

		/// <summary>
		/// The optional directory where the game is installed.
		/// For Macs, see AppDataPath.
		/// </summary>
		/// <value>The install dir.</value>
		[Obsolete("See AppDataPath")]
		public string InstallDir { get { return AppDataPath; } private set { AppDataPath = value; } }
		/// <summary>
		/// The directory where the game is installed.
		/// For Macs, see Path.
		/// </summary>
		[Obsolete("See AppPath")]
		public string InstallDirRoot { get { return AppPath; } private set { AppPath = value; } }

		/// <summary>
		/// InitWin sets only AppDataPath, leaving AppPath null; on macOS AppPath is the .app bundle
		/// and AppDataPath is its Contents folder or the mixed install directory reported by
		/// IntegrityTestMac.
		/// </summary>
		public string AppPath { get; private set; }
		public string AppDataPath { get; private set; }

		// Does not apply to Macs - this is a Windows-specific artifact
		public bool IsMixedMode { get; private set; }

		[Obsolete]
		public string ExePath => Launcher;
		/// <summary>
		/// Uses the override when set; otherwise builds the executable path from AppPath, or from
		/// AppDataPath when AppPath is null, in the layout chosen by platform.
		/// </summary>
		public string Launcher
		{
			get
			{
				// The override set by InitMac or Create wins over any computed path.
				if (_launcherOverride != null)
					return _launcherOverride;
				// Nothing is computed without AppDataPath, even though AppPath takes priority as
				// the base of the path.
				if (!string.IsNullOrWhiteSpace(AppDataPath))
				{
					// An AppPath ending in ".app" forces the macOS layout whatever Platform
					// reports; e.g. Platform Windows with AppPath "X.app" yields
					// "X.app/Contents/MacOS/" plus the fixed executable name.
					switch ((Platform != GamePlatformID.MacOS && (AppPath ?? "").EndsWith(".app")) ? GamePlatformID.MacOS : Platform)
					{
						case GamePlatformID.Windows:
							// Only the demo name gets TS4CAS.exe; every other name, including the
							// legacy and beta names, gets Game/Bin/TS4.exe.
							if (Name == "The Sims 4 Create A Sim Demo")
								return Path.Combine(AppPath ?? AppDataPath, "Game", "Bin", "TS4CAS.exe");
							else
								return Path.Combine(AppPath ?? AppDataPath, "Game", "Bin", "TS4.exe");
						case GamePlatformID.MacOS:
							return Path.Combine(AppPath ?? AppDataPath, "Contents", "MacOS", "The Sims 4");
					}
				}
				// Platforms outside the switch, or an empty AppDataPath, give null.
				return null;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Joins the documents folder, the publisher folder and the per-product, per-locale folder
		/// name from GameInstallation; an empty string from either lookup gives null instead of a
		/// partial path.
		/// </summary>
		public string GetUserDataDir()
		{
			string documents = GameInstallation.GetDocumentsDir();
			if (documents != "")
			{
				var userSubDir = GameInstallation.GetUserDataLocale(Name, Locale);
				if (userSubDir != "")
					return Path.Combine(documents, "Electronic Arts", userSubDir);
			}
			return null;
		}

		#region Init Steps
		/// <summary>
		/// Only one of the three init routines runs per instance, chosen from
		/// GameInstallation.Platform rather than from the product name.
		/// </summary>
		private void Init(string productName, string appPath, bool hardcoded = false)
		{
			switch (GameInstallation.Platform)
			{
				case GamePlatformID.Windows:
					InitWin(productName);
					break;
				case GamePlatformID.MacOS:
					if (hardcoded)
						InitMacHardcoded(productName, appPath);
					else
						InitMac(productName, appPath);
					break;
				default:
					throw new InvalidDataException("Platform not supported!");
			}
		}

		/// <summary>
		/// On a 64-bit OS, ReadProductData64 reads both registry views and allocates the chosen
		/// array itself; on a 32-bit OS the array is allocated here and filled from the default
		/// HKLM handle.
		/// </summary>
		private void InitWin(string productName)
		{
			Name = productName;

			string[] values = null;
			// values[0] // DisplayName
			// values[1] // Locale
			// values[2] // InstallDir
			// values[3] // ProductGuid
			// values[4] // Version

			if (Environment.Is64BitOperatingSystem)
				ReadProductData64(productName, ref values);
			else
			{
				values = new string[5];
				ReadProductData(productName, ref values, Registry.LocalMachine);
			}

			// The compatibility-store fallback applies only to the base game name; for other names
			// an unusable folder is kept and IntegrityTest then reports not installed.
			if (string.IsNullOrWhiteSpace(values[2]) || !Directory.Exists(values[2]))
			{
				if (productName == "The Sims 4")
				{
					values[2] = ImportFromAppCompat(values[2]);
				}
			}

			DisplayName = values[0];
			Locale = values[1];
			AppDataPath = values[2];
			ProductGuid = values[3];

			// A missing or unparsable version, including null when no uninstall entry was found,
			// falls back to 1.0.
			Version ver;
			if (Version.TryParse(values[4], out ver))
				Version = ver;
			else
				Version = new Version(1, 0);

			// IsInstalled depends on files on disk, not on the registry: a launcher executable and
			// a matching client package must both exist.
			IsInstalled = IntegrityTest(productName, values[2]);
		}

		/// <summary>
		/// A probe of one or two bundle locations; each candidate must carry a CFBundleIdentifier
		/// with the expected prefix and a CFBundleName starting with productname before its values
		/// are kept.
		/// </summary>
		private void InitMac(string productname, string appPath)
		{
			// With Mac, appPath is allowed to be null. If it's empty string, consider it null.
			if (appPath != null && string.IsNullOrWhiteSpace(appPath))
				appPath = null;

			#region Find App Path
			// A whitespace-only appPath is first turned into null, so the system and then the
			// per-user Applications bundle are searched; a given path is the only candidate.
			var appPaths = appPath == null
				? new[]
				{
					"/Applications/The Sims 4.app",
					MacHelper.ExpandPath("~/Applications/The Sims 4.app")
				}
				: new[] { appPath };

			if (string.IsNullOrWhiteSpace(productname))
				productname = "The Sims 4";

			string displayName = null;
			string guid = null;
			string realAppPath = appPath;
			string exePath = null;
			string bundlelocale = null;
			foreach (var ap in appPaths)
			{
				try
				{
					if (ap != null && Directory.Exists(ap))
					{
						// realAppPath takes every existing directory before its plist is checked,
						// so without a break it ends as the last existing candidate even if that
						// bundle was rejected.
						realAppPath = ap;
						var plist = MacHelper.OpenPLIST(Path.Combine(ap, "Contents/Info.plist"));
						guid = MacHelper.ReadSingleValuePLIST(plist, "CFBundleIdentifier");
						// If guid is null, StartsWith throws and the empty catch moves on to the
						// next candidate, as it does for any plist read failure.
						if (!guid.StartsWith("com.ea.thesims4"))
							continue;

						// only The Sims 4 is valid; The Sims 4 Demo does not exist for Mac due to its initial launch being later than Mac switched to dynamic game packages
						var name = MacHelper.ReadSingleValuePLIST(plist, "CFBundleName");
						// A prefix match accepts longer bundle names that start with productname;
						// the exact match is tested below as a separate exit condition.
						if (name.StartsWith(productname))
							displayName = name;
						else
							displayName = null;
						exePath = MacHelper.ReadSingleValuePLIST(plist, "CFBundleExecutable");

						if (displayName == null)
							continue;

						bundlelocale = MacHelper.ReadInstallerPLIST(ap);
						// The search stops at the first bundle supplying all four values, or at an
						// exact name match even when the installer locale is missing; a
						// prefix-only match without a locale lets the loop continue.
						if (realAppPath != null && displayName != null && exePath != null && bundlelocale != null)
							break;
						if (displayName == productname)
							break;
					}
				}
				catch { }
			}

			// With no existing candidate, the given path or the system Applications default is
			// still recorded so the path properties are populated.
			if (realAppPath == null)
				realAppPath = appPath ?? "/Applications/The Sims 4.app";

			Name = productname;
			DisplayName = displayName ?? productname;
			ProductGuid = guid;

			try
			{
				// Without a bundle locale, the OS UI language's two-letter code is mapped, e.g.
				// "fr" to "fr_FR"; any exception falls back to "en_US".
				Locale = bundlelocale ?? GetGameLocale(CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToLower());
			}
			catch
			{
				Locale = "en_US";
			}

			AppPath = realAppPath;
			if (!string.IsNullOrWhiteSpace(realAppPath))
				AppDataPath = Path.Combine(realAppPath, "Contents");
			// The launcher comes from CFBundleExecutable, giving <bundle>/Contents/MacOS/<name>;
			// when that key was not read, the override stays null and Launcher computes a path
			// instead.
			_launcherOverride = (exePath != null && realAppPath != null) ? Path.Combine(realAppPath, "Contents", "MacOS", exePath) : null;

			// macOS never reads a version, so the value is fixed.
			Version = new Version(1, 0, 0, 0);

			string mixedPath;
			// skipLauncher is passed as true, so only the package data test decides IsInstalled; a
			// mixed directory found there replaces the Contents path in AppDataPath.
			IsInstalled = IntegrityTestMac(productname, realAppPath, out mixedPath, true);
			if (mixedPath != null)
				AppDataPath = mixedPath;
			#endregion
		}

		/// <summary>
		/// Same bundle probing as InitMac, except the appPath argument never becomes a candidate;
		/// it is only the fallback when neither default bundle exists.
		/// </summary>
		private void InitMacHardcoded(string productname, string appPath)
		{
			#region Find App Path
			var appPaths = new[]
			{
				"/Applications/The Sims 4.app",
				MacHelper.ExpandPath("~/Applications/The Sims 4.app")
			};

			if (string.IsNullOrWhiteSpace(productname))
				productname = "The Sims 4";

			string displayName = null;
			string guid = null;
			string realAppPath = appPath;
			string exePath = null;
			string bundlelocale = null;
			foreach (var ap in appPaths)
			{
				try
				{
					if (ap != null && Directory.Exists(ap))
					{
						realAppPath = ap;
						var plist = MacHelper.OpenPLIST(Path.Combine(ap, "Contents/Info.plist"));
						guid = MacHelper.ReadSingleValuePLIST(plist, "CFBundleIdentifier");
						if (!guid.StartsWith("com.ea.thesims4"))
							continue;

						// only The Sims 4 is valid; The Sims 4 Demo does not exist for Mac due to its initial launch being later than Mac switched to dynamic game packages
						var name = MacHelper.ReadSingleValuePLIST(plist, "CFBundleName");
						if (name.StartsWith(productname))
							displayName = name;
						else
							displayName = null;
						exePath = MacHelper.ReadSingleValuePLIST(plist, "CFBundleExecutable");

						if (displayName == null)
							continue;

						bundlelocale = MacHelper.ReadInstallerPLIST(ap);
						if (realAppPath != null && displayName != null && exePath != null && bundlelocale != null)
							break;
						if (displayName == productname)
							break;
					}
				}
				catch { }
			}

			if (realAppPath == null)
				realAppPath = appPath ?? "/Applications/The Sims 4.app";

			Name = productname;
			DisplayName = displayName ?? productname;
			ProductGuid = guid;

			try
			{
				Locale = bundlelocale ?? GetGameLocale(CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToLower());
			}
			catch
			{
				Locale = "en_US";
			}

			AppPath = realAppPath;
			if (!string.IsNullOrWhiteSpace(realAppPath))
				AppDataPath = Path.Combine(realAppPath, "Contents");
			_launcherOverride = (exePath != null && realAppPath != null) ? Path.Combine(realAppPath, "Contents", "MacOS", exePath) : null;

			Version = new Version(1, 0, 0, 0);

			// No integrity test runs here, so this path reports installed even when no bundle was
			// found.
			IsInstalled = true;
			#endregion
		}

		/// <summary>
		/// Reads each registry view into its own five-slot array, fills gaps from the other view
		/// and chooses one array; values stays null until a choice is made, and the 64-bit array is
		/// the final default.
		/// </summary>
		private void ReadProductData64(string productName, ref string[] values)
		{
			string[] wow64 = new string[5];
			// The default HKLM handle already maps to the process's own view, so only the opposite
			// view needs an explicitly opened base key, which ReadProductData disposes because
			// true is passed.
			if (Environment.Is64BitProcess)
				ReadProductData(productName, ref wow64, Registry.LocalMachine);
			else
				ReadProductData(productName, ref wow64, RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64), true);

			string[] wow32 = new string[5];
			if (!Environment.Is64BitProcess)
				ReadProductData(productName, ref wow32, Registry.LocalMachine);
			else
				ReadProductData(productName, ref wow32, RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), true);

			// try to intelligently prioritize the bitness of the main reg items
			#region Prioritize
			for (int i = 0; i < wow64.Length; i++)
			{
				// Each blank slot is copied from the other view, so the arrays differ only where
				// both hold different values; e.g. a null 64-bit Locale and a 32-bit "de_DE" leave
				// both at "de_DE".
				if (string.IsNullOrWhiteSpace(wow64[i]) && !string.IsNullOrWhiteSpace(wow32[i]))
					wow64[i] = wow32[i];
				if (string.IsNullOrWhiteSpace(wow32[i]) && !string.IsNullOrWhiteSpace(wow64[i]))
					wow32[i] = wow64[i];
			}
			// Only differing locales trigger the choice: the view whose user-data folder exists
			// under Documents is preferred, and when the 64-bit folder exists its Config.log build
			// type decides, with the 32-bit folder's log read only if the first gives no answer.
			if (wow64[1] != wow32[1])
			{
				// select which bitness based on its language in its Documents folder's Config.log
				string documents = GameInstallation.GetDocumentsDir();
				string folderW64 = GameInstallation.GetUserDataLocale(productName, wow64[1]);
				string folderW32 = GameInstallation.GetUserDataLocale(productName, wow32[1]);
				bool hasProductInfoW64 = !string.IsNullOrWhiteSpace(folderW64) && Directory.Exists(Path.Combine(documents, "Electronic Arts", folderW64));
				bool hasProductInfoW32 = !string.IsNullOrWhiteSpace(folderW32) && Directory.Exists(Path.Combine(documents, "Electronic Arts", folderW32));
				if (hasProductInfoW32)
					values = wow32;
				// always prefer the reported w64 unless no w64 found...
				if (hasProductInfoW64)
				{
					int bits = ReadConfigLog(Path.Combine(documents, "Electronic Arts", folderW64, "Config.log"));
					if (bits == -1 && hasProductInfoW32 && folderW64 != folderW32)
						bits = ReadConfigLog(Path.Combine(documents, "Electronic Arts", folderW32, "Config.log"));
					// Result 0 picks the 64-bit array, 1 the 32-bit one, and -1 keeps the earlier
					// choice: the 32-bit array when its folder exists, otherwise null, which
					// becomes the 64-bit array below.
					switch (bits)
					{
						default:
							values = wow64;
							break;
						case -1:
							break;
						case 1:
							values = wow32;
							break;
					}
				}
			}
			// Reached with null when the locales match or neither user-data folder exists.
			if (values == null)
				values = wow64;
			#endregion
		}

		/// <summary>
		/// Fills slots 0 to 3 from the product key and slot 4 from the uninstall entry named by the
		/// GUID; returns true only when the product key opened, and any exception returns the flag
		/// as set so far.
		/// </summary>
		private bool ReadProductData(string productName, ref string[] values, RegistryKey localMachine, bool disposeLocalMachine = false)
		{
			bool retVal = false;
			try
			{
				// Every name except the demo, including the legacy and beta names, reads the base
				// game's key.
				string pnSub = productName == "The Sims 4 Create A Sim Demo" ? productName : "The Sims 4";

				// These values are aspects of the game and should be the same between all releases
				using (var reg = localMachine.OpenSubKey("SOFTWARE\\Maxis\\" + pnSub))
				{
					if (reg != null)
					{
						// Non-breaking spaces in the title become ordinary spaces; a missing
						// DisplayName falls back to the English title.
						values[0] = (reg.GetValue("DisplayName", "The Sims™ 4") as string).Replace('\u00A0', ' ');
						values[1] = reg.GetValue("Locale", "en_US") as string;
						// Install Dir has no default, so a missing value stays null and leads to
						// InitWin's fallback handling.
						values[2] = reg.GetValue("Install Dir") as string;
						values[3] = reg.GetValue("Product GUID", "") as string;
						retVal = true;
					}
				}
				// Only way to get the version is to read its GUID in the uninstall reg spot
				if (!string.IsNullOrWhiteSpace(values[3]))
				{
					// The uninstall entry is looked up in the same registry view as the product
					// key, with the GUID as the subkey name.
					using (var reg = localMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + values[3], false))
					{
						if (reg != null)
						{
							values[4] = reg.GetValue("DisplayVersion", "1.0.0.0") as string;
						}
					}
				}
			}
			catch { return retVal; }
			finally
			{
				// Runs on success, failure and early return, so an explicitly opened base key is
				// always released; the shared Registry.LocalMachine handle is passed with false
				// and left open.
				if (disposeLocalMachine)
					localMachine.Dispose();
			}

			return retVal;
		}

		// returns 1 for a 32-bit build, 0 for a 64-bit build and -1 if unknown
		private int ReadConfigLog(string filename)
		{
			// Scans for the "Application info" section, whose header line starts with "=== ",
			// collects its key/value lines and maps the Build value: "Release 32 Bit" gives 1,
			// "Release 64 Bit" gives 0, and a missing file, other build text or any read error
			// gives -1.
			try
			{
				if (File.Exists(filename))
				{
					// FileShare.ReadWrite allows reading while another process still has the log
					// open for writing.
					using (var arfs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					using (var stream = new StreamReader(arfs))
					{
						bool isRelAppInfo = false;
						var dict = new Dictionary<string, string>(4);
						while (true)
						{
							var line = stream.ReadLine();
							if (line == null)
								break;

							if (line.StartsWith("=== "))
							{
								line.Replace("===", "");
								// ensure this is the "Application info" section of the config
								if ("Application info".Equals(line.Replace("===", "").Trim(), StringComparison.OrdinalIgnoreCase))
									isRelAppInfo = true;
								else
								{
									// Reading stops at the first header after the section, so only
									// the first Application info section is used.
									if (isRelAppInfo)
										break;
									isRelAppInfo = false;
								}
							}
							else if (isRelAppInfo)
							{
								// (KeyName) : (Value)
								var parts = line.Split(new[] { ':' }, 2);
								if (parts.Length > 0)
								{
									// Splitting at the first colon only keeps later colons in the
									// value, e.g. "Build : Release 64 Bit" stores key "Build" with
									// value "Release 64 Bit"; a line without a colon maps to an
									// empty value, and a repeated key keeps its last value.
									dict[parts[0].Trim()] = parts.Length > 1 ? parts[1].Trim() : "";
								}
							}
						}

						string bldrel;
						if (dict.TryGetValue("Build", out bldrel))
						{
							// wow32 values
							if (bldrel == "Release 32 Bit")
								return 1;
							// wow64 values
							if (bldrel == "Release 64 Bit")
								return 0;
						}
					}
				}
			}
			catch { }
			return -1;
		}

		/// <summary>
		/// Returns an install folder derived from executable paths recorded in the current user's
		/// compatibility-assistant store, or installDir unchanged when none qualifies or any error
		/// occurs.
		/// </summary>
		private string ImportFromAppCompat(string installDir)
		{
			// if we're here, it's because what we've got readily available failed all integrity tests, 
			// and we still don't have the proper installation path, so open Windows AppCompatFlags
			// to attempt to get it from the last launcher that was actually executed
			//
			// HKCU\Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Compatibility Assistant\Store
			// Contains the launcher path used
			try
			{
				// It's important to have both 32-bit and 64-bit executables since it's difficult to tell what bitness we need.
				var executables = new List<string>(2);
				// Value names under this key are full executable paths; only those ending in
				// TS4.exe or TS4_x64.exe are collected, and both checks are needed because neither
				// suffix ends with the other.
				using (var regAC = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\AppCompatFlags\\Compatibility Assistant\\Store"))
				{
					if (regAC != null)
					{
						foreach (var curAC in regAC.GetValueNames())
						{
							if (curAC.EndsWith("TS4.exe", StringComparison.InvariantCultureIgnoreCase))
								executables.Add(curAC);
							else if (curAC.EndsWith("TS4_x64.exe", StringComparison.InvariantCultureIgnoreCase))
								executables.Add(curAC);
						}
					}
				}
				if (executables.Count > 0)
				{
					string bin = "";
					// Each entry is either replaced in place by its install folder or removed; i--
					// after RemoveAt keeps the index on the element that shifted into the current
					// slot.
					for (int i = 0; i < executables.Count; i++)
					{
						// E.g. "C:\X\Game\Bin\TS4_x64.exe" has folder "C:\X\Game\Bin", whose
						// parent "C:\X\Game" is named Game, so the entry becomes "C:\X".
						var binCur = Path.GetDirectoryName(executables[i]);
						// ensure there's no validation failures first (yes, AppCompat will keep old entries of uninstalled games!)
						if (!binCur.Equals(bin, StringComparison.InvariantCultureIgnoreCase) && File.Exists(executables[i]))
						{
							// An entry gets here only if its file exists and its folder differs
							// from the previous entry that passed this test; since bin changes
							// before the name checks, two executables in the same Bin folder
							// reduce to one.
							bin = binCur;
							// ensure entry is installation or another usecase that we might want later (for things such as demo, test server, etc.)
							if (Path.GetFileName(binCur).Equals("Bin", StringComparison.InvariantCultureIgnoreCase))
							{
								// ensure the parent folder is "Game", because we don't want to leech applications that merely start up TS4.exe
								var gameCur = Path.GetDirectoryName(binCur);
								if (Path.GetFileName(gameCur).Equals("Game", StringComparison.InvariantCultureIgnoreCase))
								{
									// put back in the list
									var installCur = Path.GetDirectoryName(gameCur);

									// only keep the installation directory if it isn't in the list yet
									if (executables.FindIndex(k => String.Equals(k, installCur, StringComparison.InvariantCultureIgnoreCase)) == -1)
									{
										// The list then mixes converted folders and raw paths, and
										// a folder already present makes the current entry fall
										// through to removal.
										executables[i] = installCur;
										continue;
									}
								}
							}
						}
						// excluding the entry from further handling
						executables.RemoveAt(i--);
					}
				}
				if (executables.Count > 0)
				{
					// With several installs, the folder with the newest last-write time wins; if
					// the timestamps cannot be read, the first surviving entry is returned.
					if (executables.Count > 1)
					{
						// pick the install on the most recent when more than one exists
						try
						{
							return executables
								.OrderByDescending(k => File.GetLastWriteTimeUtc(k))
								.FirstOrDefault();
						}
						catch
						{}
					}
					return executables[0];
				}
			}
			catch
			{ }
			return installDir;
		}

		/// <summary>
		/// Requires one of the product's executables under installDir, unless skipLauncher, and at
		/// least one Data\Client package matching the product pattern; a blank path, an unlisted
		/// name or an I/O error gives false.
		/// </summary>
		private bool IntegrityTest(string productName, string installDir, bool skipLauncher = false)
		{
			if (!string.IsNullOrWhiteSpace(installDir))
			{
				try
				{
					string[] exes;
					string pac;
					switch (productName)
					{
						// The legacy name shares the base game's checks; the beta name is not
						// listed and falls to the default, which returns false.
						case "The Sims 4 Legacy Edition":
						case "The Sims 4":
							// For Windows, test for both 64-bit and 32-bit executable
							exes = new[] { @"Game\Bin\TS4_x64.exe", @"Game\Bin_LE\TS4.exe", @"Game\Bin\TS4.exe" };
							// '*' matches any run and '?' exactly one character, so a file such as
							// ClientFullBuild0.package matches.
							pac = "Client*Build?.package";
							break;

						case "The Sims 4 Create A Sim Demo":
							exes = new[] { @"Game\Bin\TS4CAS.exe" };
							pac = "CASDemo????*Build.package";
							break;

						default:
							return false;
					}

					bool hasValidLauncher = false;
					if (!skipLauncher)
					{
						foreach (var exe in exes)
						{
							// The assignment inside the condition keeps the result, and the first
							// existing executable ends the search.
							if (hasValidLauncher = File.Exists(Path.Combine(installDir, exe)))
								break;
						}
					}

					if (skipLauncher || hasValidLauncher)
						return Directory.EnumerateFiles(Path.Combine(installDir, "Data\\Client"), pac).Any();
				}
				catch { }
			}
			return false;
		}

		/// <summary>
		/// Looks for package data under the bundle's Contents or under a mixed directory;
		/// mixedInstallDir reports that other directory, or null when the data is in Contents
		/// itself.
		/// </summary>
		private bool IntegrityTestMac(string productName, string installDir, out string mixedInstallDir, bool skipLauncher = false)
		{
			mixedInstallDir = null;
			if (!string.IsNullOrWhiteSpace(installDir))
			{
				try
				{
					// The app is supposed to have the executable key so it should be hardcoded
					var bndle = Path.Combine(installDir, "Contents");
					string[] appExes;
					string pac;
					switch (productName)
					{
						case "The Sims 4 Create A Sim Demo":
							appExes = new[] { "TS4CAS.exe" };
							pac = "CASDemo????*Build.package";
							break;
						default:
							appExes = new[] { "TS4.exe", "TS4_x64.exe" };
							pac = "Client*Build?.package";
							break;
					}

					// Checked only when skipLauncher is false; if it is missing, a Windows
					// executable anywhere in the bundle marks a mixed installation.
					var exe = "MacOS/The Sims 4";
					bool hasValidLauncher = false;
					bool hasValidMixed = false;
					if (!skipLauncher)
					{
						hasValidLauncher = File.Exists(Path.Combine(bndle, exe));
						if (!hasValidLauncher)
						{
							// This is allowed to be a mixed installation: look for a wrapped executable inside the bundle to find the mixed installation directory
							foreach (var appExe in appExes)
							{
								var launcher = Directory.EnumerateFiles(bndle, appExe, SearchOption.AllDirectories).FirstOrDefault();
								if (launcher != null)
								{
									hasValidMixed = true;
									// Three levels up from the executable, e.g.
									// Contents/X/Game/Bin/TS4.exe gives Contents/X, the folder
									// that holds Game and Data.
									mixedInstallDir = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(launcher)));
									break;
								}
							}
						}
					}

					if (skipLauncher || hasValidLauncher || hasValidMixed)
					{
						var pkg = Path.Combine(mixedInstallDir ?? bndle, "Data/Client");
						// pkg must be full path
						try
						{
							pkg = Path.GetFullPath(pkg);
						}
						catch
						{ }
						// The top-level search comes first; 'false == (any?.Any())' is true only
						// for an empty result, which triggers the recursive search.
						var any = Directory.EnumerateFiles(pkg, pac, SearchOption.TopDirectoryOnly);
						bool hasData = false;
						if (false == (any?.Any()))
						{
							any = Directory.EnumerateFiles(pkg, pac, SearchOption.AllDirectories);
						}
						hasData = any.Any();
						if (!hasData)
						{
							hasData = File.Exists(Path.Combine(pkg, "ClientDeltaBuild0.package"));
						}

						// When no mixed folder is known yet, the first package's directory three
						// levels up is the data root; e.g. a package at Contents/Other/Data/Client
						// gives Contents/Other, which differs from Contents and is reported as
						// mixed.
						if (hasData && mixedInstallDir == null)
						{
							// just to be safe: track the origin of the packages to ensure it's not the actual hardcoded, bundle install.
							var realIn = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(any.FirstOrDefault())));
							if (!bndle.TrimEnd('\\', '/').Equals(realIn.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
							{
								mixedInstallDir = realIn;
							}
						}

						return hasData;
					}
				}
				catch { }
			}
			return false;
		}

		/// <summary>
		/// Returns null instead of an instance whose IsInstalled is false.
		/// </summary>
		internal static ProductInfo Load(string productName, string appPath = null)
		{
			ProductInfo pi = new ProductInfo(productName, appPath);
			return pi.IsInstalled ? pi : null;
		}
		#endregion

		/// <summary>
		/// Keeps the first two letters of a culture or locale string, uppercases them and maps them
		/// to the game's locale code; null and unlisted languages give "en_US", e.g. "pt-PT"
		/// becomes "pt_BR" and "zh-CN" becomes "zh_TW".
		/// </summary>
		private static string GetGameLocale(string locale)
		{
			if (locale != null)
			{
				if (locale.Length > 2)
					locale = locale.Substring(0, 2);
				locale = locale?.ToUpperInvariant();
			}
			switch (locale)
			{
				case "EN":
					return "en_US";
				case "CS":
					return "cs_CZ";
				case "DA":
					return "da_DK";
				case "DE":
					return "de_DE";
				case "ES":
					return "es_ES";
				case "FI":
					return "fi_FI";
				case "FR":
					return "fr_FR";
				case "IT":
					return "it_IT";
				case "JA":
					return "ja_JP";
				case "KO":
					return "ko_KR";
				case "NL":
					return "nl_NL";
				case "NO":
					return "no_NO";
				case "PL":
					return "pl_PL";
				case "PT":
					return "pt_BR";
				case "RU":
					return "ru_RU";
				case "SV":
					return "sv_SE";
				case "ZH":
					return "zh_TW";
				default:
					return "en_US";
			}
		}

		/// <summary>
		/// Lists the localized string packages in Data/Client and returns the language wanted when
		/// several exist, else English if present, else the first one found; a missing folder, no
		/// packages or any error gives null.
		/// </summary>
		private static string MatchLocalizedStrings(string installDir, string desiredLocale)
		{
			if (!string.IsNullOrWhiteSpace(installDir))
			{
				try
				{
					var folder = Environment.ExpandEnvironmentVariables(installDir);
					if (Directory.Exists(folder))
					{
						var get = Directory.EnumerateFiles(Path.Combine(folder, "Data", "Client"), "Strings_???_??.package", SearchOption.TopDirectoryOnly);
						var defs = new List<string>(17);
						foreach (var f in get)
						{
							// Characters 8 to 10 of the file name are the three-letter code after
							// the "Strings_" prefix, e.g. "Strings_GER_de" gives "GER" and thus
							// "de"; unknown codes count as English.
							switch (Path.GetFileNameWithoutExtension(f).Substring(8, 3).ToUpper())
							{
								case "ENG": defs.Add("en"); break;
								case "CZE": defs.Add("cs"); break;
								case "DAN": defs.Add("da"); break;
								case "GER": defs.Add("de"); break;
								case "SPA": defs.Add("es"); break;
								case "FIN": defs.Add("fi"); break;
								case "FRE": defs.Add("fr"); break;
								case "ITA": defs.Add("it"); break;
								case "JPN": defs.Add("ja"); break;
								case "KOR": defs.Add("ko"); break;
								case "DUT": defs.Add("nl"); break;
								case "NOR": defs.Add("no"); break;
								case "POL": defs.Add("pl"); break;
								case "POR": defs.Add("pt"); break;
								case "RUS": defs.Add("ru"); break;
								case "SWE": defs.Add("sv"); break;
								case "CHT": defs.Add("zh"); break;
								default: defs.Add("en"); break;
							}
						}
						// With a single package its language is returned even when desiredLocale
						// differs.
						if (defs.Count > 0)
						{
							if (defs.Count > 1)
							{
								int i = defs.IndexOf(desiredLocale);
								if (i != -1)
									return desiredLocale;
								i = defs.IndexOf("en");
								if (i != -1)
									return defs[i];
							}
							return defs[0];
						}
					}
				}
				catch { }
			}
			return null;
		}
		#endregion

		public override string ToString()
		{
			return Name;
		}

		#region Factory and related
		/// <summary>
		/// Builds an instance without running Init. The edition comes from setup parameters, paths
		/// from the parameters or the data store reader, and the locale from parameters, the store
		/// or the OS culture. IsInstalled comes from a delta build package file, and the finally
		/// block disposes the reader on every exit.
		/// </summary>
		public static ProductInfo Create(GameInstallation.SetupParams setupParams)
		{
			var platfm = GameInstallation.Platform;

			string pn = "The Sims 4";
			string edition = "The Sims 4";

			string installDir;
			string sharedDir = null;

			IDataStoreReader data = null;
			try
			{
				// Any platform other than Windows gets the macOS reader; an unsupported platform
				// only reaches PlatformNotSupportedException when no game path was supplied.
				data = (platfm != GamePlatformID.Windows) ? new DataStoreReaderMac() as IDataStoreReader : new DataStoreReaderWin();
				data.Initialize();

				#region Populate Variables
				// Unrecognized editions keep the base name; only the demo also changes edition,
				// the name later registry reads use.
				if ((setupParams.ValidOptions & GameInstallation.SetupParamsOptions.GameEdition) == GameInstallation.SetupParamsOptions.GameEdition)
				{
					switch (setupParams.GameEdition)
					{
						case "Base":
							pn = "The Sims 4";
							break;

						case "Legacy":
							pn = "The Sims 4 Legacy Edition";
							break;

						case "Demo":
							pn = edition = "The Sims 4 Create A Sim Demo";
							break;

						case "Beta":
							pn = "The Sims 4 BETA";
							break;

						case null:
						case "":
						default:
							break;
					}
				}

				if ((setupParams.ValidOptions & GameInstallation.SetupParamsOptions.GamePath) == GameInstallation.SetupParamsOptions.GamePath)
				{
					// The data folder, or the install folder when it is absent, is then checked
					// for the demo's delta package, which switches pn to the demo but leaves
					// edition, so locale reads still use the base key.
					installDir = setupParams.GamePath;
					if ((setupParams.ValidOptions & GameInstallation.SetupParamsOptions.GameDataPath) == GameInstallation.SetupParamsOptions.GameDataPath)
					{
						sharedDir = string.IsNullOrWhiteSpace(setupParams.GameDataPath) ? null : setupParams.GameDataPath;
					}
					else
					{
						sharedDir = null;
					}
					// DEMO: quick dirty demo validation
					if (File.Exists(Path.Combine(sharedDir ?? installDir, "Data", "Client", "CASDemoDeltaBuild.package")))
						pn = "The Sims 4 Create A Sim Demo";

					if (installDir != null)
					{
						if (platfm == GamePlatformID.MacOS)
						{
							// On macOS the default reader is replaced by one rooted at the given
							// bundle and data folder, so Locale is read from that bundle.
							data?.Dispose();
							data = new DataStoreReaderMac();
							data.Initialize(new[] { installDir, sharedDir });
						}
					}
				}
				else
				{
					#region Find Values OOTB
					if (platfm == GamePlatformID.Windows)
					{
						if (pn == "The Sims 4 Create A Sim Demo")
						{
							// edition names the registry key; the legacy and beta editions keep
							// the base value, so they read the base game's Install Dir.
							installDir = data.ReadValue(edition, "Install Dir");
						}
						else
						{
							installDir = data.ReadValue(edition, "Install Dir");
							// Only when the base key has no folder is the demo key tried, and
							// failing that the default install folder under Program Files is
							// assumed without checking that it exists.
							if (installDir == null && pn == "The Sims 4")
							{
								// look for the demo
								installDir = data.ReadValue("The Sims 4 Create A Sim Demo", "Install Dir");
								if (installDir != null)
								{
									pn = edition = "The Sims 4 Create A Sim Demo";
								}
								else
								{
									// otherwise fall back to the default Origin location
									installDir = Path.Combine(Environment.GetFolderPath(Environment.Is64BitOperatingSystem ? Environment.SpecialFolder.ProgramFilesX86 : Environment.SpecialFolder.ProgramFiles), "Origin Games", "The Sims 4");
								}
							}
						}
					}
					else if (platfm == GamePlatformID.MacOS)
					{
						installDir = data.ReadValue(edition, "Install Dir");
						// The macOS reader's install dir is the bundle path, so the data folder is
						// its Contents.
						sharedDir = Path.Combine(installDir, "Contents");
					}
					else
						throw new PlatformNotSupportedException();
					#endregion
				}

				// A missing data folder defaults to the bundle's Contents on macOS or the install
				// folder on Windows; IsMixedMode is therefore false in that case on Windows and
				// true on macOS.
				if (sharedDir == null && installDir != null)
					sharedDir = platfm == GamePlatformID.MacOS ? Path.Combine(installDir, "Contents") : installDir;
				#endregion

				#region Get Locale from Values
				string locale;
				if ((setupParams.ValidOptions & GameInstallation.SetupParamsOptions.Language) == GameInstallation.SetupParamsOptions.Language)
				{
					locale = setupParams.Language;
				}
				else
				{
					locale = data.ReadValue(edition, "Locale");
				}
				// Whatever the source, the value is reduced to its first two letters, e.g. "fr_FR"
				// and "fr-CA" both become "fr_FR"; no value at all falls back to the OS UI
				// culture.
				locale = GetGameLocale(locale ?? ProductInfo.ReadLocaleOS());
				#endregion

				#region Get DisplayName from Values
				string dn;
				// Only four locales get a translated title; the French one joins its words with
				// non-breaking spaces.
				switch (locale)
				{
					case "de_DE":
						dn = "Die Sims™ 4";
						break;

					case "es_ES":
						dn = "Los Sims™ 4";
						break;

					case "fr_FR":
						dn = "Les" + Convert.ToChar(0xA0) + "Sims™" + Convert.ToChar(0xA0) + "4";
						break;

					case "nl_NL":
						dn = "De Sims™ 4";
						break;

					default:
						dn = "The Sims™ 4";
						break;
				}
				#endregion

				#region Create ProductInfo
				// ProductGuid is left null and Version fixed at 1.0, because no uninstall entry is
				// read on this path.
				var info = new ProductInfo
				{
					Name = pn as string,
					DisplayName = dn as string,
					Locale = locale as string,
					AppPath = installDir as string,
					AppDataPath = (sharedDir ?? installDir) as string,
					IsMixedMode = installDir != sharedDir,
					Version = new Version(1, 0)
				};
				try
				{
					// The Windows launcher is chosen by edition and OS bitness without checking
					// the file exists: Bin/TS4CAS.exe for the demo, Bin_LE/TS4.exe for the legacy
					// edition, otherwise Bin/TS4_x64.exe or Bin/TS4.exe.
					if (platfm == GamePlatformID.Windows)
					{
						if (pn == "The Sims 4 Create A Sim Demo")
						{
							info._launcherOverride = Path.Combine(sharedDir, "Game", "Bin", "TS4CAS.exe");
						}
						else if (pn == "The Sims 4 Legacy Edition")
						{
							info._launcherOverride = Path.Combine(sharedDir, "Game", "Bin_LE", "TS4.exe");
						}
						else
						{
							info._launcherOverride = Path.Combine(sharedDir, "Game", "Bin", Environment.Is64BitOperatingSystem ? "TS4_x64.exe" : "TS4.exe");
						}
					}
					else if (platfm == GamePlatformID.MacOS)
					{
						// The bundle's own executable is preferred; if it is missing, the data
						// folder's Bin/TS4_x64.exe and then Bin_LE/TS4.exe are tried, and exe can
						// remain a nonexistent bundle path or null.
						string exe = MacHelper.ReadSingleValuePLIST(Path.Combine(installDir, "Contents", "Info.plist"), "CFBundleExecutable");
						if (exe != null)
							exe = Path.Combine(installDir, "Contents", "MacOS", exe);
						if (exe == null || !File.Exists(exe))
						{
							var a = Path.Combine(sharedDir, "Game", "Bin", "TS4_x64.exe");
							if (File.Exists(a))
								exe = a;
							else
							{
								a = Path.Combine(sharedDir, "Game", "Bin_LE", "TS4.exe");
								if (File.Exists(a))
									exe = a;
							}
						}
						info._launcherOverride = exe;
					}
				}
				catch
				{ }
				#endregion

				#region Test for Game
				// An exception here, such as from a null sharedDir, leaves IsInstalled false
				// instead of failing Create.
				try
				{
					// The installation is detected by the presence of the delta build package
					info.IsInstalled = File.Exists(Path.Combine(sharedDir, "Data", "Client", (pn == "The Sims 4 Create A Sim Demo" ? "CASDemoDeltaBuild" : "ClientDeltaBuild0") + ".package"));
				}
				catch { }
				#endregion

				return info;
			}
			finally
			{
				data?.Dispose();
			}
		}

		#region DataReaders
		/// <summary>
		/// Abstracts where Create reads product values: the registry on Windows, the app bundle on
		/// macOS. Initialize must run before reads, and the named properties are shortcuts for the
		/// base game and the demo.
		/// </summary>
		private interface IDataStoreReader : IDisposable
		{
			void Initialize(params string[] args);
			bool KeyExists(string productName);
			string ReadValue(string productName, string propertyName);

			#region explicitly-named users
			string Locale { get; }
			string InstallDir { get; }

			string DemoLocale { get; }
			string DemoInstallDir { get; }
			#endregion
		}

		/// <summary>
		/// Keeps HKLM base keys for both registry views, opened in Initialize and released in
		/// Dispose.
		/// </summary>
		private class DataStoreReaderWin : IDataStoreReader
		{
			#region Storage
			private RegistryKey wow64base;
			private RegistryKey wow32base;
			#endregion

			#region Explicit Properties
			public string Locale => ReadValue("The Sims 4", "Locale");
			public string InstallDir => ReadValue("The Sims 4", "Install Dir");

			public string DemoLocale => ReadValue("The Sims 4 Create A Sim Demo", "Locale");
			public string DemoInstallDir => ReadValue("The Sims 4 Create A Sim Demo", "Install Dir");
			#endregion

			#region Methods
			/// <summary>
			/// A second call does nothing once a key is open; on a 32-bit OS only the 32-bit view
			/// is opened and wow64base stays null.
			/// </summary>
			public void Initialize()
			{
				// wow64 is allowed to be null - reading always checks both views
				if (wow64base == null && wow32base == null)
				{
					if (Environment.Is64BitOperatingSystem)
						wow64base = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
					wow32base = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
				}
			}

			public bool KeyExists(string productName)
			{
				if (productName == null)
					throw new ArgumentNullException(nameof(productName));

				var key = "SOFTWARE\\Maxis\\" + productName;

				// The 64-bit view is checked first; a null base key is skipped through the
				// null-conditional operator.
				RegistryKey kv = wow64base?.OpenSubKey(key);
				if (kv == null)
					kv = wow32base?.OpenSubKey(key);

				// using accepts a null variable, so a found subkey is disposed and a missing one
				// is simply ignored.
				using (kv)
				{
					if (kv != null)
						return true;
				}

				return false;
			}


			/// <summary>
			/// Returns the 64-bit view's string value when present, otherwise the 32-bit view's;
			/// non-string values count as missing, and null means neither view has it.
			/// </summary>
			public string ReadValue(string productName, string propertyName)
			{
				if (productName == null)
					throw new ArgumentNullException(nameof(productName));
				if (propertyName == null)
					throw new ArgumentNullException(nameof(propertyName));

				var key = "SOFTWARE\\Maxis\\" + productName;
				string value = null;
				using (var kv = wow64base?.OpenSubKey(key))
				{
					if (kv != null)
						value = kv.GetValue(propertyName, null) as string;
				}

				// If the value of the requested key was found, return early
				if (value != null)
					return value;

				using (var kv = wow32base?.OpenSubKey(key))
				{
					if (kv != null)
						value = kv.GetValue(propertyName, null) as string;
				}

				return value;
			}

			/// <summary>
			/// The interface's params form just forwards; any arguments are ignored.
			/// </summary>
			void IDataStoreReader.Initialize(params string[] args)
			{
				Initialize();
			}

			public void Dispose()
			{
				wow64base?.Dispose();
				wow32base?.Dispose();
			}
			#endregion
		}

		/// <summary>
		/// Treats the app bundle as the data store: Install Dir is the bundle path and Locale comes
		/// from the bundle's installer plist, with productName ignored by ReadValue.
		/// </summary>
		private class DataStoreReaderMac : IDataStoreReader
		{
			#region Storage
			/// <summary>
			/// The system Applications bundle comes first; the second entry sits under the user's
			/// Personal folder.
			/// </summary>
			private static readonly string[] defaultPaths =
				{
					"/Applications/The Sims 4.app",
					Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Applications", "The Sims 4.app")
				};
			private string appPath, appDataPath;
			#endregion

			#region Explicit Properties
			public string Locale => ReadValue(null, "Locale");
			public string InstallDir => ReadValue(null, "Install Dir");

			public string DemoLocale => Locale;
			public string DemoInstallDir => InstallDir;
			#endregion

			#region Methods
			/// <summary>
			/// Runs only while both paths are null. Without arguments the system bundle is used
			/// unless it is missing and the per-user one exists; args[0] sets the bundle, a
			/// non-blank args[1] the data folder, which otherwise defaults to Contents.
			/// </summary>
			public void Initialize(params string[] args)
			{
				if (appPath == null && appDataPath == null)
				{
					if (args == null || args.Length == 0)
					{
						appPath = defaultPaths[0];
						if (Directory.Exists(defaultPaths[0]) == false && Directory.Exists(defaultPaths[1]))
						{
							appPath = defaultPaths[1];
						}
					}
					else
					{
						appPath = args[0];
						// An appDataPath needs to be provided should this exist and not be just using Contents
						if (args.Length > 1 && !string.IsNullOrWhiteSpace(args[1]))
						{
							appDataPath = args[1];
						}
					}
					if (appDataPath == null)
					{
						appDataPath = Path.Combine(appPath, "Contents");
					}
				}
			}

			public bool KeyExists(string productName)
			{
				if (productName == null)
					throw new ArgumentNullException(nameof(productName));

				// Only the base game name is recognized; any other non-null name gives false.
				return productName == "The Sims 4";
			}

			public string ReadValue(string productName, string propertyName)
			{
				// A null property name throws ArgumentNullException through the throw expression,
				// and names other than these two throw NotSupportedException.
				switch (propertyName ?? throw new ArgumentNullException(nameof(propertyName)))
				{
					case "Install Dir":
						return appPath;
					case "Locale":
						return MacHelper.ReadInstallerPLIST(appPath);
					default:
						throw new NotSupportedException();
				}
			}

			/// <summary>
			/// Clearing both paths lets a later Initialize set them again; no native handle is
			/// held.
			/// </summary>
			public void Dispose()
			{
				appDataPath = null;
				appPath = null;
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
