/*
 * Holds the options and bit flags CCTracker4 uses to pick how paths are compared, which sources
 * get scanned and where a folder comes from.
 */
using System;

namespace Sims4TrayImporter.CCTracking
{
    internal partial class CCTracker4
    {
        internal enum PathComparerOptions
        {
            Default = 0,
            Name = 1,
            NameAndExtension = 2
        };
        [Flags]
        public enum ScanSources
        {
            Default = 0,
            None = Default,     // name of another version
            Game = 0x01,
            Mods = 0x02,
            Customs = 0x04,
            /// <summary>
            /// Combines the three source bits, so All is 0x07, while Default and None both select
            /// no source.
            /// </summary>
            All = Game | Mods | Customs
        }
        /// <summary>
        /// Start counts of PackageUsage/ResourceUsage: Found is the first use, None an unused package.
        /// </summary>
        internal static class MatchFlags
        {
            public const int None = 0;
            public const int Found = 1;
        }
        [Flags]
        enum FolderOriginFlags
        {
            None = 0,
            Custom = 0x01,
            UserMods = 0x02,
            Common = 0x04,
            Packs = 0x08,
            Deltas = 0x10,
            /// <summary>
            /// Every origin bit except Custom gives 0x1E, so All below is 0x1F.
            /// </summary>
            AllNonCustom = UserMods | Common | Packs | Deltas,
            All = Custom | AllNonCustom
        }
    }
}
