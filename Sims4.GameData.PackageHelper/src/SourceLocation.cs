namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// Determine the end of a package list for searching and additions
    /// or where in the package list to add a package.
    /// </summary>
    public enum SourceLocation
    {
        /// <summary> Flag value. Unknown source location within a local disk folder structure. </summary>
        Unknown = 0,

        /// <summary> Client data folder. </summary>
        DataClient,

        /// <summary> Simulation data folder. </summary>
        DataSimulation,

        /// <summary> User data package. </summary>
        UserData,

        /// <summary> User added mods. </summary>
        UserDataMods,

        /// <summary> User added content neither data or mods. </summary>
        UserDataOthers,

        /// <summary> Specific package added by the user. </summary>
        Custom,

        // Names callers use for the members above.
        SimModsDirectory = UserDataMods,
        PackagesDirectory = UserDataOthers,
        Mods = UserDataMods,
        Downloads = UserDataOthers,
        Thumbnails = UserData,
        DLCCache = UserDataOthers
    }
}
