using System;

namespace Sims4TrayImporter.CCTracking
{
    /// <summary>
    /// CCItemFlags, CCItemInfoFlags [ always initialized to zero [ none ] ]
    /// </summary>
    [Flags]
    internal enum CCItemFlags
    {
        /// <summary>
        /// Flags combine; for example Duplicate | DLC is 0x11.
        /// </summary>
        None = 0x0,
        Duplicate = 0x1,
        Override = 0x2,
        NotFound = 0x4,
        External = 0x8,
        DLC = 0x10,
        Original = 0x20,
        Internal = 0x40,    // game client [ not required, but by rule it may be set, but it will propagate to its children to EDCDataItemInfo ]
    }

    /// <summary>
    /// FileOrigin [ Do not change ]
    /// </summary>
    internal enum FileOrigin
    {
        /// <summary>
        /// The numbers are persisted, so existing values must not be renumbered.
        /// </summary>
        None        = 0,
        Custom      = 1,        // user mods files
        UserMods    = 2,        // user mods files
        Common      = 3,        // game content files
        Packs       = 4,        // game dlc files
        Deltas      = 5,        // update files

        // Names of another version, same values (callers compare with them)
        Unknown         = None,
        CommonFolder    = None,     // grouped with Unknown as "Custom Paths"
        Mods            = UserMods,
        CoreMod         = Common,
        User            = Common,
        Game            = Common,
        Premade         = Common,
        Candidates3     = Common,
        FileImport      = Common,   // export takes mod files only
        HighPriority    = Common,
        DataClient      = Common,
        LowPriority     = Packs,
        DataSimulation  = Packs,
    }

    /// <summary>
    /// FileSourceType
    /// </summary>
    internal enum FileSourceType
    {
        File,           // file
        Folder,         // folder
    }

    [Flags]
    internal enum FileStates
    {
        /// <summary>
        /// Values are bit flags so several states can apply to one file at once.
        /// </summary>
        None        = 0x0,

        Unknown     = 0x1,
        Disabled    = 0x2,
        Skip        = 0x4,
        LongPath    = 0x8,
        Broken      = 0x10,
        Unsupported = 0x20,
        External    = 0x40,
        /// <summary>
        /// Marks a file whose content was folded into its parent entry.
        /// </summary>
        Merged      = 0x80,     // merged into parent
        
    }

    /// <summary>
    /// CCTrackerItemChildLocation
    /// </summary>
    internal enum CCTrackerItemChildLocation
    {
        None = 0,
        Internal,       // file inside package
        External        // file external to package
    }

    /// <summary>
    /// CCFilterTool > ckbOriginFilter
    /// </summary>
    internal enum CCGroupCategory
    {
        None,
        Default = None,     // name of another version

        /// <summary>
        /// These three share one filter row, in the order listed.
        /// </summary>
        ModsMatched, ModsOverrides, ModsNotFound,
        
        Externals,      // non-package and package files from user Documents folder (custom content, mods recommended)
        DLCsNotFound,   // missing dlc files
        DLCs,           // dlc packs
        Originals,      // game content
        Internals,      // identified by game client
    }

    internal interface ICCFilterOptionItem
    {
        string Name { get; }
        string DisplayText { get; set; }
        object Value { get; }
        bool IsDefault { get; }
        bool IsSelected { get; set; }
    }

    internal interface ICCFilterOptionList
    {
        string Name { get; set; }
        ICCFilterOptionItem[] Items { get; set; }
        ICCFilterOptionItem SelectedItem { get; set; }
        int SelectedIndex { get; set; }
        bool IsEnabled { get; set; }
        object Tag { get; set; }
    }

    internal interface IFileSource
    {
        /// <summary>
        /// IsNull marks a placeholder source whose other members carry no real file.
        /// </summary>
        int Index { get; }
        FileSourceType FileType { get; }
        string Name { get; }
        FileOrigin Origin { get; }
        IFileSource Root { get; }
        IFileSource Parent { get; }
        string FullName { get; }
        string RelativeName { get; }
        DateTime TimestampUtc { get; }
        long Length { get; }

        bool IsNull { get; }
        FileStates FileStates { get; }
        UInt32 Crc { get; }
        int GetHashCode();
    }
}
