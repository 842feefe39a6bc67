namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// Determines how to search for a resource when multiple instances of the same resource are present.
    /// </summary>
    public enum SearchForOverride
    {
        /// <summary> Default value. Not initialized. </summary>
        None = 0x0000,

        /// <summary> Search for first instance,
        /// with the concept that mod packages override the game. </summary>
        First,

        /// <summary> Search for multiple instances in user mod data packages. </summary>
        MultiInUserDataMods
    }
}
