using System;

namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// Folders, by convention, in a collection of TS4 Package files (DBPF).
    /// </summary>
    [Flags]
    public enum GameDirectories
    {
        /// <summary> Uninitialized value. Usage is unknown. </summary>
        Default = 0,

        /// <summary> "Data\Client" maybe. </summary>
        Common = 0x0001,

        /// <summary> "Data\Client" maybe. </summary>
        CommonClient = Common,

        /// <summary> "Data\Simulation" maybe. </summary>
        CommonSimulation = 0x0002,

        /// <summary> "Delta" maybe. </summary>
        Deltas = 0x0004,

        /// <summary> "Packs\{content pack}" maybe. </summary>
        Packs = 0x0008,

        /// <summary> Purchased content packs. </summary>
        Purchased = 0x0009,

        /// <summary> Only include user data package files into the package collection. </summary>
        UserData = 0x0010,

        /// <summary> Only include user mod data package files into the package collection. </summary>
        UserMods = 0x0020,

        // Names callers use for the members above.
        EP = Common,
        ClientDeltaBuild = Common,
        GameInstallationDirectory = Common,
        GP = Packs,
        ClientFullBuild = Packs,
        Data = Packs,
        GameSdk = Packs,
        GameRoot = Packs,
        Mods = UserMods,
        CustomContent = UserMods,
        Events = UserMods,
        All = Common | CommonSimulation | Deltas | Packs | UserData | UserMods
    }
}
