using System;

namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// Determine where to look for a resource in a package.
    /// </summary>
    [Flags()]
    public enum SearchPath
    {
        /// <summary> Default value. Uninitialized. </summary>
        Default = 0x0000,

        /// <summary> Client data packages. </summary>
        DataClient = 0x0001,

        /// <summary> Simulation data packages. </summary>
        DataSimulation = 0x0002,

        /// <summary> User data packages. </summary>
        UserData = 0x0004,

        /// <summary> User mod data packages. </summary>
        UserDataMods = 0x0008,

        /// <summary> Delta packages. </summary>
        Delta = 0x0010,

        /// <summary> Reserved. Expected a search folder value. </summary>
        Custom = 0x0020
    }
}
