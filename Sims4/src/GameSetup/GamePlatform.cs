using System;

namespace Sims4.GameSetup {
	/// <summary>
	/// Contains information about the executable platform.
	/// </summary>
	public sealed class GamePlatform {
		/// <summary>
		/// An instance that represents this platform.
		/// </summary>
		public static GamePlatform OSPlatform { get; } = new GamePlatform();

		private readonly GamePlatformID _platform;

		/// <summary>
		/// Creates a new instance of the GamePlatform class.
		/// </summary>
		internal GamePlatform() {
			// Detection runs once, when OSPlatform is first initialised, and the result is then
			// fixed for the process.
			_platform = PlatformDetect.Detect();
		}

		/// <summary>
		/// The GamePlatformID for this instance.
		/// </summary>
		public GamePlatformID Platform => _platform;

		/// <summary>
		/// True when the platform is Windows, otherwise False.
		/// </summary>
		public bool IsWindows => _platform == GamePlatformID.Windows;

		/// <summary>
		/// True when the platform is Macintosh, otherwise False.
		/// </summary>
		public bool IsMacOS => _platform == GamePlatformID.MacOS;

		/// <summary>
		/// True when the platform is Xbox, otherwise False.
		/// </summary>
		public bool IsXbox => _platform == GamePlatformID.Xbox;

		/// <summary>
		/// True when the platform is PlayStation, otherwise False.
		/// </summary>
		public bool IsPlayStation => _platform == GamePlatformID.PlayStation;

		/// <summary>
		/// Retrieves a string that represents the name of the platform.
		/// </summary>
		/// <returns>String with the name of the platform, empty for unknown.</returns>
		public string GetName() {
			switch (_platform) {
				case GamePlatformID.Windows:
					return "Win";
				case GamePlatformID.MacOS:
					return "MacOS";
				case GamePlatformID.PlayStation:
					return "PlayStation";
				case GamePlatformID.Xbox:
					return "Xbox";
				case GamePlatformID.Linux:
					return "Linux";
			}
			// Unknown and any unlisted platform produce an empty string.
			return "";
		}

		/// <summary>
		/// Queries the native platform for the current GamePlatformID.
		/// </summary>
		/// <returns>An appropriate GamePlatformID value for the detected platform, if not matched will be set to Unknown.</returns>
		public static GamePlatformID Detect() {
			// Queries the platform again on every call instead of using the cached OSPlatform
			// value.
			return PlatformDetect.Detect();
		}

	}
}
