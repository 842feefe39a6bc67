namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// Determines the priority of user custom content above base game and official Expansion, Game, and Stuff
    /// packages when searching packages to find a particular resource.
    /// </summary>
    public enum SearchPriority
    {
        /// <summary> Uninitialized, normal, or base game resources remain above the search rules for other
        /// sets of resources. This is the game engine default priority. </summary>
        Default = 0x00,

        /// <summary> User custom resources found in User Mod Data packages are prioritized above base game
        /// or Expansion, Game, and Stuff Pack resources when found with the same instance identifier—Type,
        /// Group, and Instance fields. </summary>
        UserDataMods
    }
}
