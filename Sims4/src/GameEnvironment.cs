using System;
using System.IO;
using System.Reflection;
using Sims4.GameSetup;
using Sims4.Runtime.Handlers;

namespace Sims4
{
	/// <summary>Sims 4 game environment information (i.e. platform, file paths, etc.).</summary>
	public static class GameEnvironment
	{
		/// <summary>Represents configurable game environment properties.</summary>
		public struct SetupParams
		{
			/// <summary>Gets or sets the default file path for user-specific content (i.e. saves, settings, etc.).</summary>
			public string Documents { get; set; }

			/// <summary>Gets or sets a value specifying whether to consider a 64-bit operating system as a 64-bit environment.</summary>
			public bool? Is64Bit { get; set; }
		}


		/// <summary>
		/// Set once by the static constructor and never replaced; stays null when no platform
		/// handler assembly could be loaded, which sends GetDocumentsFolder to the built-in
		/// per-platform defaults.
		/// </summary>
		private static readonly IGameEnvironmentHandler _handler;

		/// <summary>
		/// Null means no override; Setup stores null instead of an empty or whitespace path, so a
		/// non-null value here always has visible content.
		/// </summary>
		private static string _docsOverride;
		private static bool? _is64bitOverride;

		/// <summary>Gets the operating system platform.</summary>
		public static GamePlatform OSPlatform => GamePlatform.OSPlatform;

		/// <summary>Gets the common platform identifier.</summary>
		public static GamePlatformID Platform => GamePlatform.OSPlatform.Platform;

		/// <summary>Gets a value indicating whether the game is running on a 64-bit environment.</summary>
		/// <remarks>64-bit environment does not necessarily mean the process itself is 64-bit.</remarks>
		public static bool Is64Bit => _is64bitOverride ?? Environment.Is64BitOperatingSystem;

		/// <summary>Gets a value indicating whether the game supports running a 64-bit process.</summary>
		public static bool Support64Bit => Environment.Is64BitOperatingSystem;

		/// <summary>Gets the path to the user documents folder.</summary>
		public static string GetDocumentsFolder()
		{
			// Precedence is override, then platform handler, then built-in defaults, so a path
			// passed to Setup wins even when a handler is loaded.
			if (_docsOverride != null)
				return _docsOverride;

			if (_handler != null)
				return _handler.GetDocumentsFolder();

			// Windows maps the Personal special folder straight to the user's documents folder.
			if (Platform == GamePlatformID.Windows)
				return Environment.GetFolderPath(Environment.SpecialFolder.Personal);

			// On macOS the Personal special folder is the home directory, so "Documents" is
			// appended to reach the user's documents folder.
			if (Platform == GamePlatformID.MacOS)
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Documents");

			// Any other platform with no handler gets an empty string, not null, so callers must
			// check for emptiness rather than null.
			return "";
		}

		/// <summary>Configures environment-specific settings.</summary>
		public static void Setup(SetupParams setupParams)
		{
			// Blank or whitespace-only paths are treated as "no override" so that
			// GetDocumentsFolder falls back instead of returning an unusable path.
			if (string.IsNullOrWhiteSpace(setupParams.Documents))
				setupParams.Documents = null;

			// Both overrides are replaced together, so a Setup call that leaves Is64Bit null also
			// clears any earlier 64-bit override.
			_docsOverride = setupParams.Documents;
			_is64bitOverride = setupParams.Is64Bit;
		}

		/// <summary>Resets the environment configuration.</summary>
		public static void Reset()
		{
			_docsOverride = null;
			_is64bitOverride = null;
		}

		/// <summary>
		/// The returned name forms both the assembly name and the namespace segment, so changing a
		/// string here changes which handler file is looked for.
		/// </summary>
		private static string GetPlatformName(GamePlatformID platform, bool noArchitecture = false)
		{
			// Values outside Windows..Linux are rejected before the switch so the default branch only
			// formats known identifiers.
			if (platform < GamePlatformID.Windows || platform > GamePlatformID.Linux)
				throw new ArgumentOutOfRangeException(nameof(platform), platform, "Unsupported platform identifier.");

			switch (platform)
			{
				case GamePlatformID.Windows:
					return "Win";

				case GamePlatformID.MacOS:
					// The architecture suffix depends on the current process, not the OS, so a
					// 32-bit process on 64-bit macOS looks for "MacOS", while a 64-bit process
					// looks for "MacOS64".
					return noArchitecture || !Environment.Is64BitProcess ? "MacOS" : "MacOS64";

				default:
					return platform.ToString();
			}
		}

		/// <summary>
		/// Returns null rather than throwing on any failure, since it runs from the static
		/// constructor where an exception would make the whole type unusable.
		/// </summary>
		private static IGameEnvironmentHandler GetHandler()
		{
			try
			{
				// To avoid including handler assemblies for other platforms in managed executables, we need
				// a way to conditionally retrieve and instantiate a platform-specific handler object. We use
				// Reflection to load and instantiate a platform-specific assembly class that implements the
				// handler interface (IGameEnvironmentHandler).
				const string nsBase       = "Sims4.Common";                           // everything must be within this namespace!
				// The architecture-qualified name picks the assembly file; the bare name picks the
				// namespace, so "Sims4.Common.MacOS64.dll" can still hold
				// "Sims4.Common.MacOS.GameEnvironmentHandler".
				string       platformStr  = GetPlatformName(GamePlatform.OSPlatform.Platform);
				string       noArchStr    = GetPlatformName(GamePlatform.OSPlatform.Platform, noArchitecture: true);
				string       fmtClassName = nsBase + ".{0}.{1}";
				string       asmName      = nsBase + "." + platformStr;

				// build and require assembly version to match our version
				AssemblyName asmFmt = new AssemblyName
				{
					Name    = asmName,
					Version = Assembly.GetExecutingAssembly().GetName().Version
				};

				// Utilize NameSpace + Platform + class name to locate class that implements the handler interface for
				// the current platform. Example: 'Sims4.Common.Win.GameEnvironmentHandler' (Sims4.Common.Win.dll)

				// NOTE: Handler assembly should be named after platform as well (i.e. 'Sims4.Common.Win.dll')
				Assembly asm = Assembly.Load(asmFmt);
				// Assembly.Load throws rather than returning null when the assembly is missing or
				// its version differs; the catch below turns that into a null handler.
				if (asm != null) // includes assembly version match
				{
					// throwOnError is false so a missing class gives null and falls to the default
					// behaviour instead of the catch.
					Type handlerType = asm.GetType(string.Format(fmtClassName, noArchStr, "GameEnvironmentHandler"),
												   throwOnError: false);
					if (handlerType != null)
						return (IGameEnvironmentHandler)Activator.CreateInstance(handlerType, nonPublic: true);
				}
			}
			catch
			{
				// fall through...
			}
			// Reached on any failure, including a missing assembly, a version mismatch, a missing
			// type or a failed cast.
			return null;
		}

		// Statically initialized to environment handler instance.
		static GameEnvironment()
		{
			// The static field starts as null, so this check always passes; the handler is
			// resolved once per app domain.
			if (_handler == null)
				_handler = GetHandler();
		}
	}
}
