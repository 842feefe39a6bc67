using System;


namespace Sims4.GameInfo
{
    /// <summary>
    /// Detected platform where The Sims 4 is installed.
    /// </summary>
    public class GamePlatform
    {
        /// <summary>
        /// Detected once when the type is first used; every instance reports the same platform.
        /// </summary>
        private static readonly GamePlatformID _platform;
        private static readonly GamePlatform _current;

        /// <summary>
        /// Initializes static member(s) of <see cref="GamePlatform"/>.
        /// </summary>
        static GamePlatform()
        {
            _platform = PlatformDetect.Detect();
            _current = new GamePlatform();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GamePlatform"/> class.
        /// </summary>
        public GamePlatform()
        { }

        /// <summary>
        /// Gets the current platform the game is installed on.
        /// </summary>
        public static GamePlatform Current { get { return _current; } }

        /// <summary>
        /// Gets the platform ID of the current platform the game is installed on.
        /// </summary>
        public GamePlatformID PlatformID { get { return _platform; } }

        /// <summary>
        /// Gets a value indicating whether the current platform the game is installed on is Windows.
        /// </summary>
        public bool IsWindows { get { return _platform == GamePlatformID.Windows; } }

        /// <summary>
        /// Gets a value indicating whether the current platform the game is installed on is MacOS.
        /// </summary>
        public bool IsMacOS { get { return _platform == GamePlatformID.MacOS; } }

        /// <summary>
        /// Gets a value indicating whether the current platform the game is installed on is Xbox.
        /// </summary>
        public bool IsXbox { get { return _platform == GamePlatformID.Xbox; } }

        /// <summary>
        /// Gets a value indicating whether the current platform the game is installed on is PlayStation.
        /// </summary>
        public bool IsPlayStation { get { return _platform == GamePlatformID.PlayStation; } }

        /// <summary>
        /// Gets a value indicating whether the current platform the game is installed on is Linux.
        /// </summary>
        public bool IsLinux { get { return _platform == GamePlatformID.Linux; } }

        /// <summary>
        /// Returns the shared instance; no detection runs again after the static constructor.
        /// </summary>
        public static GamePlatform Detect()
        {
            return _current;
        }
    }
}
