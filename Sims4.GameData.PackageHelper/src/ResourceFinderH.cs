/*
 * Holds the settings a resource search is built with, a comparable type/group/instance key that
 * converts to and from three other key layouts, and the static dictionaries that ResourceFinder
 * instances share when created with useDefaultCache. The option struct only stores values, and
 * ResourceFinder.Find reads its SearchPath and SearchPriority. ResourceFinderCache is filled by
 * those finders and emptied through its own ResetCache.
 */
using System;
using System.Collections.Generic;
using Sims4.GameData;
using Sims4.GameData.Resources;
using Sims4.GameInfo;

namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// Read-only once built. Paths are kept either as folders or as files, never both, and every
    /// member has only a getter.
    /// </summary>
    public struct ResourceFinderSearchOption
    {
        private string[] customFolders;
        private string[] customFiles;
        private SearchPath searchPath;
        private SearchPriority priority;
        private SearchForOverride searchForOverride;

        /// <summary>
        /// Equal to default(ResourceFinderSearchOption): no paths and every enum at its zero value.
        /// </summary>
        public static ResourceFinderSearchOption Default;

        /// <summary>
        /// Returns the file list when one was given, otherwise the folder list, which may be null.
        /// </summary>
        public string[] CustomPaths => customFiles != null ? customFiles : customFolders;

        /// <summary>
        /// False for a null or empty folder list, even when the struct was built with folders.
        /// </summary>
        public bool IsFolders => customFolders != null && customFolders.Length != 0 ? true : false;

        public SearchPath SearchPath => searchPath;

        public SearchPriority SearchPriority => priority;

        public SearchForOverride SearchForOverride => searchForOverride;

        /// <summary>
        /// Paths given this way are always treated as folders, and SearchPath is set to Custom
        /// alone.
        /// </summary>
        public ResourceFinderSearchOption(params string[] customPaths)
        {
            customFolders = customPaths;
            customFiles = null;
            searchPath = SearchPath.Custom;
            priority = SearchPriority.Default;
            searchForOverride = SearchForOverride.None;
        }

        public ResourceFinderSearchOption(string[] customPaths, bool isFolders, SearchPath searchPath) : this(customPaths, isFolders, searchPath, SearchPriority.Default, SearchForOverride.None)
        {
        }

        public ResourceFinderSearchOption(string[] customPaths, bool isFolders, SearchPath searchPath, SearchPriority priority, SearchForOverride searchForOverride)
        {
            if (isFolders)
            {
                this.customFolders = customPaths;
                this.customFiles = null;
            }
            else
            {
                this.customFolders = null;
                this.customFiles = customPaths;
            }

            this.searchPath = searchPath;
            // Adds the Custom flag when paths are supplied, so DataClient with two paths becomes
            // DataClient | Custom. With null or empty paths, the given flags stay as they are.
            if (customPaths != null && customPaths.Length != 0 && (searchPath & SearchPath.Custom) == 0)
                this.searchPath |= SearchPath.Custom;
            this.priority = priority;
            this.searchForOverride = searchForOverride;
        }

        public ResourceFinderSearchOption(SearchPath searchPath) : this(searchPath, SearchPriority.Default, SearchForOverride.None)
        {
        }

        public ResourceFinderSearchOption(SearchPath searchPath, SearchPriority priority, SearchForOverride searchForOverride)
        {
            customFolders = null;
            customFiles = null;
            this.searchPath = searchPath;
            this.priority = priority;
            this.searchForOverride = searchForOverride;
        }
    }

    public class ResourceKey : IComparable<ResourceKey>
    {
        internal uint mType;
        internal uint mGroup;
        internal ulong mInstance;

        /// <summary>
        /// Shared instance with all three parts zero; IsEmpty is true for it.
        /// </summary>
        public static ResourceKey Empty { get; } = new ResourceKey();

        public uint Type => mType;

        public uint Group => mGroup;

        public ulong Instance => mInstance;

        public ResourceKey()
        {
        }

        public ResourceKey(uint type, uint group, ulong id)
        {
            mType = type;
            mGroup = group;
            mInstance = id;
        }

        /// <summary>
        /// True only when type, group and instance are all zero, whether or not this is the Empty
        /// instance.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (mType == 0u && mGroup == 0u)
                {
                    return mInstance == 0uL;
                }
                return false;
            }
        }

        /// <summary>
        /// Mixes type, group and the high and low 32-bit halves of the instance, in line with
        /// Equals, which compares all three parts. unchecked lets the multiplications wrap instead
        /// of throwing in a checked context.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 385313670;
            hash = unchecked((hash * -1521134295) + mType.GetHashCode());
            hash = unchecked((hash * -1521134295) + mGroup.GetHashCode());
            hash = unchecked((hash * -1521134295) + ((uint)(mInstance >> 32)).GetHashCode());
            hash = unchecked((hash * -1521134295) + ((uint)mInstance).GetHashCode());
            return hash;
        }

        public override bool Equals(object obj)
        {
            if (obj is ResourceKey)
                return Equals((ResourceKey)obj);

            return false;
        }

        /// <summary>
        /// Private overload; the cast to object keeps the null test from calling the == operator,
        /// which itself calls Equals.
        /// </summary>
        private bool Equals(ResourceKey other)
        {
            if ((object)other != null && other.mType == mType && other.mInstance == mInstance)
            {
                return other.mGroup == mGroup;
            }
            return false;
        }

        /// <summary>
        /// Orders by type, then group, then instance, each compared as unsigned; other must not be
        /// null.
        /// </summary>
        public int CompareTo(ResourceKey other)
        {
            if (mType != other.mType)
            {
                if (mType >= other.mType)
                {
                    return 1;
                }
                return -1;
            }
            if (mGroup != other.mGroup)
            {
                if (mGroup >= other.mGroup)
                {
                    return 1;
                }
                return -1;
            }
            if (mInstance == other.mInstance)
            {
                return 0;
            }
            if (mInstance >= other.mInstance)
            {
                return 1;
            }
            return -1;
        }

        public override string ToString()
        {
            // Prints group, instance and then type, regardless of argument order: type 0xABCD,
            // group 1 and instance 2 give 0x00000001!0x0000000000000002.0x0000ABCD.
            return string.Format("0x{1:X8}!0x{2:X16}.0x{0:X8}", mType, mGroup, mInstance);
        }

        public static implicit operator ResourceKey(Component.Keys.ResourceKeyInverted other)
        {
            return new ResourceKey(other.Type, other.Group, other.Instance);
        }

        public static implicit operator Component.Keys.ResourceKeyInverted(ResourceKey other)
        {
            // The inverted key's constructor takes instance, group and type, so the parts are
            // passed in that order.
            return new Component.Keys.ResourceKeyInverted(other.mInstance, other.mGroup, other.mType);
        }

        public static implicit operator ResourceKey(Component.Keys.ResourceKey other)
        {
            return new ResourceKey(other.Type, other.Group, other.Instance);
        }

        public static implicit operator Component.Keys.ResourceKey(ResourceKey other)
        {
            return new Component.Keys.ResourceKey(other.mType, other.mGroup, other.mInstance);
        }

        public static implicit operator ResourceKey(Component.Keys.ResourceKeyInstanceFirst other)
        {
            return new ResourceKey(other.Type, other.Group, other.Instance);
        }

        public static implicit operator Component.Keys.ResourceKeyInstanceFirst(ResourceKey other)
        {
            // This layout's constructor takes instance, type and group.
            return new Component.Keys.ResourceKeyInstanceFirst(other.mInstance, other.mType, other.mGroup);
        }

        /// <summary>
        /// Both null, or the same object, gives true. A null a with a non-null b gives false
        /// through the second expression, and a non-null a defers to Equals, which rejects a null
        /// b.
        /// </summary>
        public static bool operator ==(ResourceKey a, ResourceKey b)
        {
            if ((object)a != (object)b && (object)a != null)
            {
                return a.Equals(b);
            }
            return (object)a == (object)b || (object)b == null;
        }

        public static bool operator !=(ResourceKey a, ResourceKey b)
        {
            return !(a == b);
        }
    }

    /// <summary>
    /// Process-wide dictionaries shared by every ResourceFinder created with useDefaultCache.
    /// </summary>
    internal static class ResourceFinderCache
    {
        internal static Dictionary<string, Package.IndexEntry[]> FileCache = new Dictionary<string, Package.IndexEntry[]>();
        internal static Dictionary<string, Dictionary<uint, Package.IndexEntry[]>> FileCacheByType = new Dictionary<string, Dictionary<uint, Package.IndexEntry[]>>();
        internal static Dictionary<string, string> BrokenFiles = new Dictionary<string, string>();

        /// <summary>
        /// Swaps in new dictionaries only when the old ones hold entries. Finders that copied the
        /// old references keep them, which is why ResourceFinder.ResetCache reloads its fields
        /// afterwards.
        /// </summary>
        internal static void ResetCache()
        {
            if (FileCache?.Count > 0)
                FileCache = new Dictionary<string, Package.IndexEntry[]>();

            if (FileCacheByType?.Count > 0)
                FileCacheByType = new Dictionary<string, Dictionary<uint, Package.IndexEntry[]>>();

            if (BrokenFiles?.Count > 0)
                BrokenFiles = new Dictionary<string, string>();
        }
    }
}
