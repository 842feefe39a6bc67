using Sims4.GameData.Component.Keys;
using Sims4.GameData.Resources;
using System;
using System.IO.Compression;

namespace Sims4TrayImporter.Helpers
{
    /// <summary>
    /// Flag values combine bitwise. Default is zero, meaning no flag is set.
    /// </summary>
    [Flags]
    public enum MtxCatalogWriterOptions
    {
        Default = 0x0,

        /// <summary>
        /// None equals EmptyValues combined with NoCompactNames, so it is not an empty set.
        /// Checking it with HasFlag is also true for either of those two flags.
        /// </summary>
        None = 0x03,

        // Includes empty values
        EmptyValues = 0x01,

        NoCompactNames = 0x02,

        CompactValues = 0x08,

        NoDescription = 0x10,

        // Removes the 0x prefix on hex specifier
        NoHexSpecifier = 0x20,

        LightWeight = 0x40,

        // Names callers use for the members above
        Compress = CompactValues,
        PreferLongForm = NoCompactNames,
        WriteLessMetadata = LightWeight,
    }

    /// <summary>
    /// Default is zero, so an unset format reads as Default rather than as any concrete format.
    /// </summary>
    public enum MtxCatalogFormat
    {
        Default = 0,
        Binary,
        Text,

        BinaryProto,

        Json,

        JsonMinimal,

        // Names callers use for the members above; an .mtxCatalog file is the readable (text) form
        MTXCatalog = Text,
        ReadableFormat = Text,
        DefaultFormat = Default,
    }
}
