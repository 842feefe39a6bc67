/*
 * Builds an MtxCatalog by scanning the game's package files for catalog resources and turning them
 * into items in three collections: CreateASim for CAS parts and featured looks, BuyMode for
 * objects, and BuildMode for every other accepted type. BuildCatalog and RebuildCatalog turn the
 * Categories bits into three flags and call BuildInternal. BuildInternal opens each package, takes
 * a pack from the package's folder, parses each accepted entry through one of the private wrapper
 * classes to get its catalog group, and merges entries that share a group into one MtxItem before
 * sorting. RemapCatalog fills missing remap ids from the fixed table in GetRemapList. MergeWith
 * folds a second catalog into the first by matching catalog group ids.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Sims4;
using Sims4.Common;
using Sims4.Common.Enums;
using Sims4.GameData;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.PackageHelper;
using Sims4.GameData.Resources;
using Sims4TrayImporter.PackData;

namespace Sims4TrayImporter.Helpers
{
    /// <summary>
    /// The class holds no instance fields. Each public call builds its own group lookups, item
    /// lists and remap table, so two builds on one instance share no data and need no call order.
    /// </summary>
    public sealed class MtxCatalogBuilder
    {
        /// <summary>
        /// A bit set of catalog categories to build. Default (0) is treated like All by the build
        /// methods.
        /// </summary>
        [Flags]
        public enum Categories
        {
            /// <summary>
            /// Zero can never be found by a bit test, because x &amp; 0 is always 0. That is why
            /// BuildCatalog and RebuildCatalog compare against Default explicitly before testing
            /// any bit.
            /// </summary>
            Default = 0x0,
            CAS = 0x1,
            Buy = 0x2,
            Build = 0x4,
            /// <summary>
            /// All is 0x1 | 0x2 | 0x4 = 0x7. The build methods mask with All before comparing, so a
            /// value such as 0xF, which has all three bits plus an extra one, still takes the
            /// build-everything branch.
            /// </summary>
            All = 0x7,
            /// <summary>
            /// An alias carrying the same value 0x7. Comparisons and bit tests cannot tell it apart
            /// from All, so either spelling gives the same build.
            /// </summary>
            ALL = All
        }

        /// <summary>
        /// Wraps the path of the package a resource was read from. One instance is created per
        /// opened package and shared by every IndexSource made from that package's entries.
        /// </summary>
        [DebuggerDisplay("{Source}")]
        private class PackageSource
        {
            public PackageSource(string source)
            {
                Source = source;
            }

            public string Source { get; }

            public override bool Equals(object obj)
            {
                return Source.Equals(obj);
            }

            /// <summary>
            /// The hash is the path string's hash, so two sources built from the same path string
            /// hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    return Source.GetHashCode();
                }
            }
        }

        /// <summary>
        /// Records where a parsed resource came from: the package, plus the type, group and 64-bit
        /// instance taken from the package index entry. Type and group default to 0 when a caller
        /// leaves them out, which the CAS part branch does for type.
        /// </summary>
        [DebuggerDisplay("{Type}-{Group}-{Id}")]
        private class IndexSource
        {
            public IndexSource(PackageSource packageSource, ulong id, uint group = 0, uint type = 0)
            {
                PackageSource = packageSource;
                Id = id;
                Group = group;
                Type = type;
            }

            public PackageSource PackageSource { get; }

            public uint Type { get; }

            public uint Group { get; }

            /// <summary>
            /// The full 64-bit instance of the resource. BuildPartEx returns it as the catalog
            /// group when no swatch grouping can be found, which makes such a piece its own
            /// single-variant item.
            /// </summary>
            public ulong Id { get; }

            /// <summary>
            /// Equality compares type, group and instance but ignores the package, so the same
            /// resource key found in two packages counts as equal. The hash XORs the three fields
            /// to stay consistent with that.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is IndexSource rhs)
                    return Type == rhs.Type && Id == rhs.Id && Group == rhs.Group;
                // Reached only when obj is not an IndexSource. obj then cannot be this same
                // instance, so the base reference comparison returns false, and it also returns
                // false for null.
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // ulong.GetHashCode folds the two 32-bit halves of Id together. XOR ignores
                    // order, so a key with group 5 and type 9 hashes like one with group 9 and
                    // type 5. That is allowed, because Equals still compares each field on its
                    // own.
                    return Id.GetHashCode() ^ Group.GetHashCode() ^ Type.GetHashCode();
                }
            }
        }

        /// <summary>
        /// Adds a source key to a parsed CAS part. BuildInternal reads PackID, PackFlags,
        /// CatalogGroup, Title and Description from the inherited part class, and only attaches
        /// IndexSource itself.
        /// </summary>
        [DebuggerDisplay("{Name}")]
        private class CASPartEx : PartDataResource
        {
            public CASPartEx(string filename) : base(filename)
            {
            }

            public CASPartEx(Stream stream) : base(stream)
            {
            }

            public IndexSource IndexSource { get; set; }
        }

        /// <summary>
        /// Wraps an object product parsed straight from the resource stream, with null as the
        /// second base argument. BuildPartEx's From* methods pass themselves in that position when
        /// they re-parse a stored payload.
        /// </summary>
        private class BuyPartEx : CTProductObjectResource
        {
            public BuyPartEx(string filename) : base(filename)
            {
            }

            public BuyPartEx(Stream stream) : base(stream, null)
            {
            }

            /// <summary>
            /// The pack stored in the product data. BuildInternal uses it only as the starting pack
            /// of a newly created item and then replaces it with the pack derived from the
            /// package's folder.
            /// </summary>
            public GamePackID PackID => Product.mPackID;

            /// <summary>
            /// Surfaces the product's pack flags. They are cast to short when handed to the MtxItem
            /// constructor, and unlike the pack id they are never overwritten afterwards.
            /// </summary>
            public PackFlags PackFlags => Product.mPackFlags;

            public IndexSource IndexSource { get; set; }
        }

        /// <summary>
        /// Has the same members as BuyPartEx and also implements IBuildPartEx. The interface's
        /// CatalogGroup member is supplied by the inherited object product class, since no
        /// CatalogGroup is declared here.
        /// </summary>
        private class BuildBuyPartEx : CTProductObjectResource, IBuildPartEx
        {
            public BuildBuyPartEx(string filename) : base(filename)
            {
            }

            public BuildBuyPartEx(Stream stream) : base(stream, null)
            {
            }

            public GamePackID PackID => Product.mPackID;

            public PackFlags PackFlags => Product.mPackFlags;

            public IndexSource IndexSource { get; set; }
        }

        /// <summary>
        /// The shared view of a build piece: pack, flags, catalog group and source key. These are
        /// the values an item is created and grouped from.
        /// </summary>
        private interface IBuildPartEx
        {
            GamePackID PackID { get; }
            PackFlags PackFlags { get; }
            ulong CatalogGroup { get; }
            IndexSource IndexSource { get; set; }
        }

        /// <summary>
        /// Parses only the shared product header through CTProductBaseResource and stores the
        /// unread remainder of the resource. It then works out the catalog group lazily by
        /// re-parsing that remainder as the concrete product class that the resource type selects.
        /// This lets one class stand for every build type the scan accepts, including types with no
        /// dedicated product class, which fall back to FromUnknown.
        /// </summary>
        private class BuildPartEx : CTProductBaseResource, IBuildPartEx
        {
            /// <summary>
            /// Filled once by the constructor and only read after that. Each From* call wraps it in
            /// a new MemoryStream, so every re-parse starts at offset 0 whatever earlier parses
            /// consumed.
            /// </summary>
            private byte[] extraData;
            /// <summary>
            /// Null until ReadSwatchGrouping succeeds. Once set, CatalogGroup returns it directly,
            /// so a type handled by the switch is parsed for its group at most once per instance.
            /// </summary>
            private ulong? swatchGrouping;

            /// <summary>
            /// IndexSource is assigned before anything reads CatalogGroup, because the grouping
            /// switch and the instance-id fallback both depend on it.
            /// </summary>
            public BuildPartEx(Stream stream, IndexSource indexSource) : base(stream, null)
            {
                IndexSource = indexSource;
                // The position left in the stream by the base constructor marks where the
                // type-specific payload begins. This read must come straight after the base call,
                // because reading from anywhere else would store the wrong bytes for the From*
                // methods.
                ReadExtraData(stream);
            }

            /// <summary>
            /// Returns the stored array itself, not a copy, so writing into it would change what
            /// every later From* re-parse reads.
            /// </summary>
            public byte[] ExtraData => extraData;

            public GamePackID PackID => Product.mPackID;

            public PackFlags PackFlags => Product.mPackFlags;

            public ulong CatalogGroup
            {
                get
                {
                    // Trace for a FENCE resource: the first read finds no cached value,
                    // ReadSwatchGrouping stores FromFence's result and returns true, and the
                    // return below hands it back. A second read finds HasValue true and skips the
                    // parse entirely.
                    if (!swatchGrouping.HasValue)
                    {
                        if (!ReadSwatchGrouping())
                        {
                            // With no swatch grouping, the group falls back to the resource's own
                            // instance id, so the item stands alone. The fallback is not cached:
                            // swatchGrouping stays null and every read calls ReadSwatchGrouping
                            // again and re-parses ExtraData.
                            return IndexSource.Id;
                        }
                    }
                    // Only reached with swatchGrouping set, either by an earlier read or by the
                    // call just made above.
                    return swatchGrouping.Value;
                }
            }

            public IndexSource IndexSource { get; set; }

            /// <summary>
            /// The base constructor has already read its part of the stream. Everything left after
            /// that is the type-specific payload, kept so it can be parsed again later by the
            /// concrete product class. It is read in 512-byte chunks and the array is regrown on
            /// every chunk, so a 1300-byte tail takes three reads and three allocations.
            /// </summary>
            private void ReadExtraData(Stream stream)
            {
                int bytesRead;
                var buffer = new byte[512];
                // The loop ends only when Read returns 0. A chunk shorter than 512 bytes in the
                // middle of the stream is appended and the loop keeps reading.
                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // The first chunk gets an array of exactly its own length, so a payload that
                    // fits in one read is stored without spare bytes.
                    if (extraData == null)
                    {
                        extraData = new byte[bytesRead];
                        Array.Copy(buffer, extraData, bytesRead);
                    }
                    else
                    {
                        // Each later chunk allocates an array of the old length plus the new
                        // bytes, copies the old bytes, then places the new ones after them. With
                        // chunks of 512, 512 and 276 bytes, the third chunk's bytes land at offset
                        // 1024 in a 1300-byte array.
                        var newExtraData = new byte[extraData.Length + bytesRead];
                        extraData.CopyTo(newExtraData, 0);
                        Array.Copy(buffer, 0, newExtraData, extraData.Length, bytesRead);
                        extraData = newExtraData;
                    }
                }

                // An exhausted stream still yields a zero-length array, never null, so the
                // MemoryStream constructors in the From* methods always receive an array.
                if (extraData == null)
                    extraData = new byte[0];
            }

            /// <summary>
            /// Returns true after caching a group, and false when none is found. On false,
            /// swatchGrouping stays null and CatalogGroup falls back to the instance id.
            /// </summary>
            private bool ReadSwatchGrouping()
            {
                // A type of 0 skips the switch and goes straight to FromUnknown below.
                if (IndexSource?.Type != 0u)
                {
                    // Every matching case returns true even when its From* method yields 0. For
                    // these types a 0 is cached and used as the catalog group, unlike FromUnknown,
                    // where 0 means fall back to the instance id.
                    switch ((MtxCatalogResourceType) IndexSource.Type)
                    {
                        case MtxCatalogResourceType.LOCATOR:
                            swatchGrouping = FromLocator();
                            return true;

                        case MtxCatalogResourceType.FENCE:
                            swatchGrouping = FromFence();
                            return true;

                        case MtxCatalogResourceType.FLOOR_PATTERN:
                            swatchGrouping = FromFloor();
                            return true;

                        case MtxCatalogResourceType.FOUNDATION:
                            swatchGrouping = FromFoundation();
                            return true;

                        case MtxCatalogResourceType.PLATFORM:
                            swatchGrouping = FromPlatform();
                            return true;

                        case MtxCatalogResourceType.RAILING:
                            swatchGrouping = FromStairRail();
                            return true;

                        case MtxCatalogResourceType.ROOF_PATTERN:
                            swatchGrouping = FromRoofPattern();
                            return true;

                        case MtxCatalogResourceType.CEILING_RAIL:
                            swatchGrouping = FromCeilingRail();
                            return true;

                        case MtxCatalogResourceType.LADDER:
                            swatchGrouping = FromLadder();
                            return true;

                        case MtxCatalogResourceType.STAIR:
                            swatchGrouping = FromStair();
                            return true;

                        case MtxCatalogResourceType.WALL_PATTERN:
                            swatchGrouping = FromWallPattern();
                            return true;

                        case MtxCatalogResourceType.STYLED_ROOM:
                            swatchGrouping = FromStyledRoom();
                            return true;

                        // Columns have no product class of their own in this switch and are
                        // re-parsed as a plain object product to read their group.
                        case MtxCatalogResourceType.COLUMN:
                            swatchGrouping = FromObject();
                            return true;

                        // All six trim types share one trim product layout, so they fall through
                        // to a single parse with the trim class.
                        case MtxCatalogResourceType.FRIEZE:
                        case MtxCatalogResourceType.FLOOR_TRIM:
                        case MtxCatalogResourceType.POOL_TRIM:
                        case MtxCatalogResourceType.FOUNTAIN_TRIM:
                        case MtxCatalogResourceType.ROOF_TRIM:
                        case MtxCatalogResourceType.DECO_TRIM:
                            swatchGrouping = FromTrim();
                            return true;
                    }
                }

                // This is reached for type 0 and for every type the switch above does not name. A
                // result of 0 means "no grouping", so such resources fall back to their instance
                // id.
                ulong productCategory = FromUnknown((MtxCatalogResourceType) IndexSource.Type);
                if (productCategory != 0U)
                {
                    swatchGrouping = productCategory;
                    return true;
                }
                return false;
            }

            private ulong FromObject()
            {
                // Each From* method parses the saved payload again as the concrete product type,
                // passing this instance as the already-read base. Only that type knows where its
                // catalog group is stored.
                using (var stream = new MemoryStream(extraData))
                    return new CTProductObjectResource(stream, this).CatalogGroup;
            }

            private ulong FromFence()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductFenceResource(stream, this).CatalogGroup;
            }

            private ulong FromFloor()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductFloorPatternResource(stream, this).CatalogGroup;
            }

            private ulong FromFoundation()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductFoundationResource(stream, this).CatalogGroup;
            }

            private ulong FromPlatform()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductPlatformResource(stream, this).CatalogGroup;
            }

            private ulong FromLocator()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductLocatorResource(stream, this).CatalogGroup;
            }

            private ulong FromStairRail()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductRailingResource(stream, this).CatalogGroup;
            }

            private ulong FromRoofPattern()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductRoofPatternResource(stream, this).CatalogGroup;
            }

            private ulong FromCeilingRail()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductCeilingResource(stream, this).CatalogGroup;
            }

            private ulong FromLadder()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductLadderResource(stream, this).CatalogGroup;
            }

            private ulong FromStair()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductStairResource(stream, this).CatalogGroup;
            }

            private ulong FromWallPattern()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductWallPatternResource(stream, this).CatalogGroup;
            }

            private ulong FromStyledRoom()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductStyledRoomResource(stream, this).CatalogGroup;
            }

            private ulong FromTrim()
            {
                using (var stream = new MemoryStream(extraData))
                    return new CTProductTrimResource(stream, this).CatalogGroup;
            }

            /// <summary>
            /// Covers types with no dedicated product class. Only WINDOW_SET can return a nonzero
            /// group here. BLOCK, WALL, STYLE and TERRAIN_PAINT break out, and types with no case
            /// at all, such as ROOF, MODULAR_PIECE or HALFWALL_TRIM, also return 0. Example: a roof
            /// resource gets 0 here, so CatalogGroup returns the roof's own instance id and every
            /// roof becomes its own item.
            /// </summary>
            private ulong FromUnknown(MtxCatalogResourceType type)
            {
                switch (type)
                {
                    // These named cases do nothing different from unnamed types. They break out to
                    // the final return of 0 just as any other unmatched type does.
                    case MtxCatalogResourceType.BLOCK:
                    case MtxCatalogResourceType.WALL:
                        break;

                    case MtxCatalogResourceType.STYLE:
                    case MtxCatalogResourceType.TERRAIN_PAINT:
                        break;

                    // Unlike the From* methods, this reads the style key set from the Product
                    // header that the constructor already parsed, so the payload is not re-parsed
                    // for window sets.
                    case MtxCatalogResourceType.WINDOW_SET:
                        // A window set is grouped by the instance of its first style key, so sets
                        // sharing that style collapse into one catalog item. Sets with an empty
                        // style key set get 0 and fall back to their own id.
                        if (Product.mStyleKeySet.count > 0)
                            return Product.mStyleKeySet.keys[0].Instance;
                        break;
                }
                return 0U;
            }
        }

        /// <summary>
        /// Adds a source key, a settable pack and a catalog group to a parsed featured look, so
        /// BuildInternal can merge looks into the same CAS lookup that parts use.
        /// </summary>
        [DebuggerDisplay("{Name}")]
        private class CASFeaturedLookEx : CASFeaturedLook
        {
            public CASFeaturedLookEx(Stream stream) : base(stream)
            {
            }

            public IndexSource IndexSource { get; set; }

            /// <summary>
            /// Featured looks are grouped by their prototype id, so looks built from one prototype
            /// form a single item.
            /// </summary>
            public ulong CatalogGroup => PrototypeId;

            /// <summary>
            /// Settable, unlike the wrappers whose pack is read from Product. BuildInternal assigns
            /// it from the package's folder before any item is created from the look.
            /// </summary>
            public GamePackID PackID { get; set; }
        }

        public const int CurrentVersion = 0;

        /// <summary>
        /// A literal null passed to a params parameter binds to the array itself. paths is
        /// therefore null, not an array holding one null, and BuildInternal then scans every known
        /// game directory.
        /// </summary>
        public MtxCatalog BuildCatalog(Categories categories = Categories.Default)
        {
            return BuildCatalog(categories, null);
        }

        public MtxCatalog BuildCatalog(Categories categories = Categories.Default, params string[] paths)
        {
            // Default is treated the same as All, so a caller asking for nothing still gets all
            // three categories built.
            if (categories == Categories.Default || (categories & Categories.All) == Categories.All)
                return BuildInternal(paths, true, true, true);

            // Each category is included only when its bit is set. For example, CAS | Build (0x5)
            // scans CAS parts, featured looks and build pieces, but no buy objects.
            return BuildInternal(paths, (categories & Categories.CAS) == Categories.CAS,
                (categories & Categories.Buy) == Categories.Buy, (categories & Categories.Build) == Categories.Build);
        }

        /// <summary>
        /// Passes null for paths the same way as the BuildCatalog overload, so the rebuild scans
        /// every known game directory. readable defaults to false, which selects the default output
        /// format.
        /// </summary>
        public void RebuildCatalog(string filename, bool readable = false, Categories categories = Categories.Default)
        {
            RebuildCatalog(filename, readable, categories, null);
        }

        /// <summary>
        /// Repeats BuildCatalog's category test rather than calling it, then writes the freshly
        /// built catalog to filename. Nothing already at that path is read or merged first.
        /// </summary>
        public void RebuildCatalog(string filename, bool readable = false, Categories categories = Categories.Default,
            params string[] paths)
        {
            MtxCatalog catalog;
            if (categories == Categories.Default || (categories & Categories.All) == Categories.All)
            {
                catalog = BuildInternal(paths, true, true, true);
            }
            else
            {
                catalog = BuildInternal(paths, (categories & Categories.CAS) == Categories.CAS,
                    (categories & Categories.Buy) == Categories.Buy, (categories & Categories.Build) == Categories.Build);
            }

            // The readable flag only selects the output format. The catalog contents are the same
            // either way.
            var writer = new MtxCatalogWriter();
            writer.Save(filename, catalog, readable ? MtxCatalogFormat.ReadableFormat : MtxCatalogFormat.DefaultFormat);
        }

        /// <summary>
        /// The three flags only decide which switch branches parse resources. Entries of a disabled
        /// category are still enumerated and type-checked, but their streams are never opened. The
        /// resulting catalog always has all three collections, with empty ones for disabled
        /// categories.
        /// </summary>
        private MtxCatalog BuildInternal(string[] paths, bool cas, bool buy, bool build)
        {
            // A null or empty path list means scanning every known game directory.
            var gamePaths = (paths == null || paths.Length == 0)
                ? ResourceFinder3.GetGameDirectories(GameDirectories.All)
                : paths;

            // Only the top level of each game directory is searched. The ? in the pattern matches
            // exactly one character after "Build".
            var packagePathsToSearch = ResourceFinder3.GetPackageFiles(gamePaths, SearchOption.TopDirectoryOnly,
                "Client*Build?.package");

            // Any type listed here that is not CASPART, OBJECT, FEATURED_LOOK or MTX_BUNDLE goes
            // to the build branch. This includes types such as BLOCK, ROOF, MODULAR_PIECE and
            // HALFWALL_TRIM that have no case of their own in the swatch grouping. Types not
            // listed are never opened.
            var resourceTypes = new List<MtxCatalogResourceType>
            {
                MtxCatalogResourceType.CASPART, MtxCatalogResourceType.FEATURED_LOOK,
                MtxCatalogResourceType.BLOCK,
                MtxCatalogResourceType.CEILING_RAIL, MtxCatalogResourceType.COLUMN, MtxCatalogResourceType.FENCE,
                MtxCatalogResourceType.FLOOR_PATTERN, MtxCatalogResourceType.FLOOR_TRIM,
                MtxCatalogResourceType.FOUNDATION, MtxCatalogResourceType.PLATFORM, MtxCatalogResourceType.FOUNTAIN_TRIM,
                MtxCatalogResourceType.FRIEZE, MtxCatalogResourceType.HALFWALL_TRIM,
                MtxCatalogResourceType.LOCATOR, MtxCatalogResourceType.STYLED_ROOM,
                MtxCatalogResourceType.MODULAR_PIECE, MtxCatalogResourceType.MTX_BUNDLE,
                MtxCatalogResourceType.OBJECT, MtxCatalogResourceType.POOL_TRIM, MtxCatalogResourceType.RAILING,
                MtxCatalogResourceType.ROOF, MtxCatalogResourceType.ROOF_PATTERN, MtxCatalogResourceType.ROOF_TRIM,
                MtxCatalogResourceType.LADDER, MtxCatalogResourceType.STAIR, MtxCatalogResourceType.STYLE,
                MtxCatalogResourceType.TERRAIN_PAINT, MtxCatalogResourceType.WALL, MtxCatalogResourceType.WALL_PATTERN,
                MtxCatalogResourceType.WINDOW_SET, MtxCatalogResourceType.DECO_TRIM
            };

            // These capacities are only preallocation; the lists grow past them if needed.
            var cases = new List<MtxItem>(10240);
            // Buy objects collect here and become the BuyMode collection.
            var deco = new List<MtxItem>(10240);
            // Items for every build type collect here and become the BuildMode collection.
            var build1 = new List<MtxItem>(10240);

            // One lookup per category maps a catalog group to its single MtxItem, so colour
            // variants sharing a group become one item that lists several object keys. CAS parts
            // and featured looks share casGroups, so a look whose prototype id equals a part's
            // group is merged into that part's item.
            var casGroups = new Dictionary<ulong, MtxItem>();
            // Buy and build use separate lookups from CAS, so a buy object and a build piece with
            // the same catalog group id still become two separate items.
            var buyGroups = new Dictionary<ulong, MtxItem>();
            var build1Groups = new Dictionary<ulong, MtxItem>();

            // One remap table serves the whole build. Each resource's item is looked up in it
            // right after grouping.
            var remapList = GetRemapList();
            // Keyed by pack name with the default case-sensitive string comparer. ToDictionary
            // throws ArgumentException if two pack infos share a name, which would stop the build
            // before any package is opened.
            var packIdDictionary = PackInfo.GetPackInfos()
                .ToDictionary(k => k.PackName, v =>
                    new GamePackIDEx(v.PackId, v.PackName, v.ReleaseOrder));

            // Packages are opened, scanned and disposed one at a time. The item lists and group
            // lookups live outside this loop, which is how colour variants found in different
            // packages merge into one item.
            foreach (var package in packagePathsToSearch)
            using (var file = Package.Open(package, false))
            {
                // Created once per package and shared by every IndexSource built from that
                // package's entries.
                var packageSource = new PackageSource(package);

                GamePackIDEx packID;
                try
                {
                    // The pack is named after the package's parent folder. Client and Simulation
                    // folders both count as the base game. For a folder missing from the pack
                    // table, TryGetValue leaves packID at its default value. If building the name
                    // throws, for example on a path with no parent, the pack is set to NOTDEFINED.
                    var packageName = Path.GetFileName(Path.GetDirectoryName(package));
                    // Only these two folder names are matched without regard to case. Example: a
                    // package in a folder named client gives the key BASE, while any other folder
                    // name is used exactly as written.
                    if (packageName.Equals("Client", StringComparison.InvariantCultureIgnoreCase) ||
                        packageName.Equals("Simulation", StringComparison.InvariantCultureIgnoreCase))
                        packageName = "BASE";
                    // Because the dictionary comparer is case-sensitive, a folder name other than
                    // Client or Simulation must match a pack name's case exactly to be found.
                    packIdDictionary.TryGetValue(packageName, out packID);
                }
                catch
                {
                    packID = GamePackIDEx.NOTDEFINED;
                }

                // Every index entry is visited, including entries that end up filtered out by the
                // checks below.
                foreach (var index in file.Entries)
                {
                    // Entries with this compression type are skipped before their type is even
                    // checked, so they never reach any category.
                    if (index.mnCompressionType == Package.CompressionType.DeletedRecord) continue;
                    // The raw index type is cast without any check that it is a defined enum
                    // value. Undefined values simply fail the list check on the next line.
                    var type = (MtxCatalogResourceType) index.mType;
                    // Contains is a linear scan of the type list for each entry. Types not in the
                    // list never reach the switch, so their resources are never opened.
                    if (!resourceTypes.Contains(type)) continue;

                    switch (type)
                    {
                        case MtxCatalogResourceType.CASPART:
                            // With CAS disabled the entry is skipped before its stream is opened.
                            if (!cas) break;
                            // The stream and the parsed part live only for this one entry. The
                            // item keeps only the keys built from them.
                            using (var stream = file.OpenResource(index, false))
                            {
                                var part = new CASPartEx(stream)
                                {
                                    IndexSource = new IndexSource(packageSource, index.FullInstance, index.mGroup)
                                };
                                MtxItem item;
                                // Name, description and the starting pack come from whichever
                                // variant creates the group first. Later variants only fill keys
                                // that are still empty.
                                if (!casGroups.TryGetValue(part.CatalogGroup, out item))
                                {
                                    // The first variant's flags are cast to short for the
                                    // constructor. The pack passed here is replaced by the folder
                                    // pack further down in this block, so only the flags and the
                                    // group survive from this call.
                                    item = new MtxItem((GamePackIDEx)part.PackID, (short) part.PackFlags, part.CatalogGroup);
                                    // The item is registered in the lookup before its keys are
                                    // filled, so every later variant with the same group finds
                                    // this same item.
                                    casGroups[part.CatalogGroup] = item;
                                    // The list and the lookup hold the same item object. Every
                                    // change made through the lookup by later variants therefore
                                    // shows up in the list that becomes CreateASim.
                                    cases.Add(item);

                                    item.NameKey = new LocalizationKey(part.Title);
                                    item.DescriptionKey = new LocalizationKey(part.Description);
                                }

                                // Only group ids that need more than 32 bits are looked up in the
                                // remap table, so ids up to uint.MaxValue keep RemapId 0 here.
                                // Because the check requires RemapId == 0, the first match sticks
                                // and later members of the same group never replace it.
                                if (item.RemapId == 0 && item.CatalogGroupId > uint.MaxValue &&
                                    remapList.TryGetValue(item.CatalogGroupId, out var newRemapId))
                                    item.RemapId = newRemapId;

                                // A zero key from the first variant leaves the item's key empty,
                                // so a later variant with a real title can still supply it.
                                if (item.NameKey.IsEmpty)
                                    if (part.Title != 0)
                                        item.NameKey = new LocalizationKey(part.Title);

                                // Example: variant A creates the group with description 0, which
                                // leaves the key empty. Variant B then supplies a nonzero
                                // description, which is stored. A variant C with a different
                                // nonzero description changes nothing, because the key is no
                                // longer empty.
                                if (item.DescriptionKey.IsEmpty)
                                    if (part.Description != 0)
                                        item.DescriptionKey = new LocalizationKey(part.Description);

                                // A new item starts with no object key list, and the list is
                                // created on first use.
                                if (item.ObjectKeys == null)
                                    item.ObjectKeys = new List<ResourceKeyInstanceFirst>();
                                // The object key is built from the index entry's instance, type
                                // and group, not from anything in the parsed part.
                                var objectKey = new ResourceKeyInstanceFirst(index.FullInstance, index.mType,
                                    index.mGroup);
                                // The object key is added once only, so the same resource seen
                                // again does not duplicate it. IndexOf is a linear scan, which
                                // costs more as a group grows.
                                if (item.ObjectKeys.IndexOf(objectKey) == -1)
                                    item.ObjectKeys.Add(objectKey);

                                // The pack id always comes from the folder the package sits in,
                                // not from the resource. Each later resource in the group
                                // overwrites it, so the package scanned last decides the item's
                                // pack.
                                if (item.PackId != packID)
                                    item.PackId = packID;
                            }
                            break;

                        case MtxCatalogResourceType.OBJECT:
                            // Buy objects are skipped without being opened when buy is false.
                            if (!buy) break;
                            using (var stream = file.OpenResource(index, false))
                            {
                                // Buy objects carry their type in IndexSource, while CAS parts
                                // above leave it at 0.
                                var part = new BuyPartEx(stream)
                                {
                                    IndexSource = new IndexSource(packageSource, index.FullInstance, index.mGroup,
                                        index.mType)
                                };
                                MtxItem item;
                                // Buy objects are grouped by the catalog group read from the
                                // object product, so variants sharing that value become one item
                                // in deco.
                                if (!buyGroups.TryGetValue(part.CatalogGroup, out item))
                                {
                                    item = new MtxItem((GamePackIDEx)part.PackID, (short) part.PackFlags, part.CatalogGroup);
                                    buyGroups[part.CatalogGroup] = item;
                                    deco.Add(item);

                                    // Buy items take their name and description from the product's
                                    // key fields, not from the Title and Description members used
                                    // for CAS parts.
                                    item.NameKey = new LocalizationKey(part.Product.mNameKey);
                                    item.DescriptionKey = new LocalizationKey(part.Product.mDescriptionKey);
                                }

                                // The same 32-bit rule as the CAS branch applies. A group id of
                                // 4294967296 or more is looked up in the remap table, and any id
                                // up to 4294967295 keeps RemapId 0 at this stage.
                                if (item.RemapId == 0 && item.CatalogGroupId > uint.MaxValue &&
                                    remapList.TryGetValue(item.CatalogGroupId, out var newRemapId))
                                    item.RemapId = newRemapId;

                                if (item.NameKey.IsEmpty)
                                    if (part.Product.mNameKey != 0)
                                        item.NameKey = new LocalizationKey(part.Product.mNameKey);

                                if (item.DescriptionKey.IsEmpty)
                                    if (part.Product.mDescriptionKey != 0)
                                        item.DescriptionKey = new LocalizationKey(part.Product.mDescriptionKey);

                                if (item.ObjectKeys == null)
                                    item.ObjectKeys = new List<ResourceKeyInstanceFirst>();
                                var objectKey = new ResourceKeyInstanceFirst(index.FullInstance, index.mType,
                                    index.mGroup);
                                if (item.ObjectKeys.IndexOf(objectKey) == -1)
                                    item.ObjectKeys.Add(objectKey);

                                // The buy item's pack is taken from this package's folder, with
                                // the same last-package-wins rule as the CAS branch.
                                if (item.PackId != packID)
                                    item.PackId = packID;
                            }
                            break;

                        // Bundles are accepted by the type filter but produce no catalog item.
                        case MtxCatalogResourceType.MTX_BUNDLE:
                            break;

                        case MtxCatalogResourceType.FEATURED_LOOK:
                            if (!cas) break;
                            using (var stream = file.OpenResource(index, false))
                            {
                                // The PackID set in the initializer is replaced straight away by
                                // the folder's pack, because the item's pack is taken from the
                                // package location.
                                var featuredLook = new CASFeaturedLookEx(stream)
                                {
                                    IndexSource = new IndexSource(packageSource, index.FullInstance, index.mGroup,
                                        index.mType),
                                    PackID = GamePackID.NOTDEFINED
                                };
                                // The look's pack is set to the folder pack before the item is
                                // created, so a new item starts from this package's pack rather
                                // than NOTDEFINED.
                                featuredLook.PackID = packID.Value;
                                MtxItem item;
                                if (!casGroups.TryGetValue(featuredLook.CatalogGroup, out item))
                                {
                                    // PackFlags comes from the inherited featured look class,
                                    // while the pack is the folder value assigned just above.
                                    item = new MtxItem((GamePackIDEx)featuredLook.PackID, (short) featuredLook.PackFlags,
                                        featuredLook.CatalogGroup);
                                    casGroups[featuredLook.CatalogGroup] = item;
                                    cases.Add(item);

                                    // Featured looks supply their name and description keys
                                    // directly from the look itself.
                                    item.NameKey = new LocalizationKey(featuredLook.NameKey);
                                    item.DescriptionKey = new LocalizationKey(featuredLook.DescriptionKey);
                                }

                                if (item.RemapId == 0 && item.CatalogGroupId > uint.MaxValue &&
                                    remapList.TryGetValue(item.CatalogGroupId, out var newRemapId))
                                    item.RemapId = newRemapId;

                                if (item.NameKey.IsEmpty)
                                    if (featuredLook.NameKey != 0)
                                        item.NameKey = new LocalizationKey(featuredLook.NameKey);

                                if (item.DescriptionKey.IsEmpty)
                                    if (featuredLook.DescriptionKey != 0)
                                        item.DescriptionKey = new LocalizationKey(featuredLook.DescriptionKey);

                                if (item.ObjectKeys == null)
                                    item.ObjectKeys = new List<ResourceKeyInstanceFirst>();
                                var objectKey = new ResourceKeyInstanceFirst(index.FullInstance, index.mType,
                                    index.mGroup);
                                if (item.ObjectKeys.IndexOf(objectKey) == -1)
                                    item.ObjectKeys.Add(objectKey);

                                // When the group was created earlier by a part or look from
                                // another folder, this replaces the item's pack with this
                                // package's folder pack.
                                if (item.PackId != packID)
                                    item.PackId = packID;
                            }
                            break;

                        default:
                            // Every listed type without its own case reaches here. With build
                            // false the entry is skipped without being opened.
                            if (build)
                                using (var stream = file.OpenResource(index, false))
                                {
                                    // Build pieces take their group from the type-specific payload
                                    // via CatalogGroup. Reading it here triggers that parse the
                                    // first time.
                                    var part = new BuildPartEx(stream,
                                        new IndexSource(packageSource, index.FullInstance, index.mGroup, index.mType));
                                    MtxItem item;
                                    // For a type with no grouping, each read of CatalogGroup in
                                    // this block runs ReadSwatchGrouping again and returns the
                                    // same instance id. The lookup key, the item's group and the
                                    // stored key therefore stay equal.
                                    if (!build1Groups.TryGetValue(part.CatalogGroup, out item))
                                    {
                                        item = new MtxItem((GamePackIDEx)part.PackID, (short) part.PackFlags, part.CatalogGroup);
                                        // Build pieces keep a lookup of their own, so a build
                                        // group id that matches a CAS or buy group id does not
                                        // merge across categories.
                                        build1Groups[part.CatalogGroup] = item;
                                        build1.Add(item);

                                        // Like buy objects, build pieces take their name and
                                        // description from the key fields of the parsed product
                                        // header.
                                        item.NameKey = new LocalizationKey(part.Product.mNameKey);
                                        item.DescriptionKey = new LocalizationKey(part.Product.mDescriptionKey);
                                    }

                                    if (item.RemapId == 0 && item.CatalogGroupId > uint.MaxValue &&
                                        remapList.TryGetValue(item.CatalogGroupId, out var newRemapId))
                                        item.RemapId = newRemapId;

                                    if (item.NameKey.IsEmpty)
                                        if (part.Product.mNameKey != 0)
                                            item.NameKey = new LocalizationKey(part.Product.mNameKey);

                                    if (item.DescriptionKey.IsEmpty)
                                        if (part.Product.mDescriptionKey != 0)
                                            item.DescriptionKey = new LocalizationKey(part.Product.mDescriptionKey);

                                    if (item.ObjectKeys == null)
                                        item.ObjectKeys = new List<ResourceKeyInstanceFirst>();
                                    var objectKey = new ResourceKeyInstanceFirst(index.FullInstance, index.mType,
                                        index.mGroup);
                                    if (item.ObjectKeys.IndexOf(objectKey) == -1)
                                        item.ObjectKeys.Add(objectKey);

                                    if (item.PackId != packID)
                                        item.PackId = packID;
                                }
                            break;
                    }
                }
            }

            // Items are sorted only after every package has been read, so the scan order of
            // packages does not affect the item order.
            var iComparer = new MtxItemComparer();
            // Each list is sorted on its own with the same comparer, which defines the order of
            // the items inside each output collection.
            cases.Sort(iComparer);
            deco.Sort(iComparer);
            build1.Sort(iComparer);

            if (!MtxCatalogUtilities.TryGetGameVersionFromDefaultINI(out var gameVersion))
                gameVersion = "0.0.0.0";

            // Categories that were not built still get an empty collection carrying the game
            // version, so all three collections are always non-null in a built catalog.
            var catalog = new MtxCatalog(0, 0, 0);

            // The cas flag picks between the sorted item list and an empty collection. Both carry
            // the same game version string.
            if (cas)
                catalog.CreateASim = new MtxItemCollection(0, cases, gameVersion);
            else
                catalog.CreateASim = new MtxItemCollection(0, 0, gameVersion);

            if (buy)
                catalog.BuyMode = new MtxItemCollection(0, deco, gameVersion);
            else
                catalog.BuyMode = new MtxItemCollection(0, 0, gameVersion);

            if (build)
                catalog.BuildMode = new MtxItemCollection(0, build1, gameVersion);
            else
                catalog.BuildMode = new MtxItemCollection(0, 0, gameVersion);

            return catalog;
        }

        private void RemoveDuplicates(List<MtxItem> items)
        {
        }

        /// <summary>
        /// This fills remap ids only where they are still 0 and returns how many items plus groups
        /// received one. A null item collection throws ArgumentNullException from RemapItems.
        /// </summary>
        public int RemapCatalog(MtxCatalog catalog)
        {
            int totalAssigned = 0;

            var remapList = GetRemapList();
            // Item collections are remapped before groups. RemapItems therefore sees groups still
            // at 0 and leaves them for RemapGroups, which assigns them from their own group id.
            totalAssigned += RemapItems(catalog.CreateASim, remapList);
            totalAssigned += RemapItems(catalog.BuyMode, remapList);
            totalAssigned += RemapItems(catalog.BuildMode, remapList);
            // Groups run last, so a group's remap id reaches only the member items that RemapItems
            // left at 0, such as items whose own group id has no table entry.
            totalAssigned += RemapGroups(catalog.CatalogGroups, remapList);

            return totalAssigned;
        }

        private int RemapItems(MtxItemCollection collectionToRemap, Dictionary<ulong, uint> remapList)
        {
            if (collectionToRemap == null) throw new ArgumentNullException(nameof(collectionToRemap));
            int amountRemapped = 0;

            // Unlike the build path, this lookup applies to any group id, including values that
            // fit in 32 bits.
            foreach (var item in collectionToRemap.Items)
                if (item.RemapId == 0)
                {
                    // Example: an item whose CatalogGroupId is 15822885974942625712 gets RemapId
                    // 65827 here. An item whose id has no entry keeps 0.
                    if (remapList.TryGetValue(item.CatalogGroupId, out var newId))
                    {
                        item.RemapId = newId;
                        // The item's group is overwritten only when it already holds a nonzero
                        // remap id. A group still at 0 keeps 0 here and is handled by RemapGroups.
                        if (item.Group != null && item.Group.RemapId != 0)
                            item.Group.RemapId = newId;
                        // The count is per item, so a group with three matching variants adds 3.
                        ++amountRemapped;
                    }
                }
            return amountRemapped;
        }

        /// <summary>
        /// Only groups still at RemapId 0 and present in the table are changed. Groups that already
        /// have an id, and their items, are left as they are.
        /// </summary>
        private int RemapGroups(MtxGroupCollection collection, Dictionary<ulong, uint> remapList)
        {
            int amountRemapped = 0;

            // Groups are counted once each, but the group's id is also copied into every member
            // item that still has RemapId 0. Those copies are not added to the count.
            foreach (var group in collection.Groups)
                if (group.RemapId == 0)
                    if (remapList.TryGetValue(group.CatalogGroupId, out var newId))
                    {
                        group.RemapId = newId;
                        ++amountRemapped;

                        // The count is read once before the loop. The loop only assigns ids and
                        // never adds or removes items, so the bound stays valid.
                        var count = group.Items.Items.Count;
                        for (var i = 0; i < count; i++)
                            if (group.Items.Items[i].RemapId == 0)
                                group.Items.Items[i].RemapId = newId;
                    }
            return amountRemapped;
        }

        /// <summary>
        /// A new dictionary is built on every call, so changing one returned table does not affect
        /// another. Several source ids share one remap id, for example four keys all map to 65827,
        /// so distinct groups can end up with the same remap id. A key repeated in this initializer
        /// would throw ArgumentException on the first call.
        /// </summary>
        private Dictionary<ulong, uint> GetRemapList()
        {
            // Keys are 64-bit catalog group ids and values are 32-bit remap ids. Many keys exceed
            // long.MaxValue, which the ulong key type can hold. Lookups need an exact group id
            // match, and an id that is not listed keeps the remap id it already has.
            return new Dictionary<ulong, uint>
            {
                {18174945866913649961, 65076},
                {4395281208392334954, 65078},
                {12245757211982367173, 65080},
                {4285629205532181831, 65081},
                {14642708866559943879, 65082},
                {10946902925003231448, 65083},
                {6022612934541231126, 65084},
                {9793507127028431698, 65085},
                {16961388424142589198, 65086},
                {1679581735644938174, 65087},
                {7363321237410022527, 65088},
                {12002253897023885542, 65089},
                {3949380029705127168, 65090},
                {10734023378259989171, 65091},
                {4910205048240080647, 65092},
                {10782864579693684047, 65093},
                {4466895900954393869, 65094},
                {2318237009886932093, 65095},
                {10099166048971729108, 65096},
                {10881945078232920547, 65097},
                {18216175688985633631, 65200},
                {1425767696313096065, 65202},
                {2398987168027566011, 65204},
                {2649604505461897331, 65205},
                {15019289570243216854, 65262},
                {7819568905855803729, 65304},
                {5533445545424476553, 65306},
                {1482768044504910479, 65351},
                {11815854254967113026, 65353},
                {17254649983535890210, 65484},
                {237381242142619515, 65486},
                {14342849185222587232, 65606},
                {8486729934221202998, 65606},
                {9251976803019330584, 65608},
                {13480933442959403094, 65608},
                {1502141903254090132, 65624},
                {7536666800345389170, 65624},
                {13472567992605400593, 65685},
                {6831484754915850626, 65794},
                {17267095175407526920, 65795},
                {1624310230969556852, 65797},
                {9183819925379139524, 65798},
                {15822885974942625712, 65827},
                {12464541221139462032, 65827},
                {7967043553384413432, 65827},
                {8885070034825861080, 65827},
                {6513834324634986664, 65832},
                {13460673858770090697, 65834},
                {1480832726547377077, 65836},
                {5501224629119129685, 65837},
                {1568504001105038293, 65838},
                {2537308862244908637, 65839},
                {3236787420998971215, 65853},
                {395801526158514341, 65855},
                {6533694767927324852, 66134},
                {12098039156334699325, 66139},
                {15873027621016797291, 66139},
                {8848368676074357210, 66142},
                {4809365760938490304, 66142},
                {11945944073678534194, 66144},
                {4174839774953242476, 66144},
                {9550519146983842055, 66146},
                {9657381032195736521, 66148},
                {2903537544379982620, 66150},
                {11795945742297641970, 66150},
                {5523278443936893786, 66150},
                {18302661351225518146, 66150},
                {532661207408166526, 66150},
                {14378174637199456725, 66150},
                {643878042078396919, 66150},
                {5573717252157105564, 66150},
                {7989770817555392193, 66150},
                {9366832622167910886, 66150},
                {800636236632204363, 66150},
                {13859976240194385691, 66150},
                {7136918461346867298, 66150},
                {6464666422014296489, 66150},
                {11283876455399626610, 66150},
                {1152528751395164623, 66154},
                {6452061677817227080, 66155},
                {2533840496079130982, 66156},
                {16822179452594267559, 66207},
                {6922215020688142163, 66207},
                {16623144613070006755, 66304},
                {236656229677171961, 66458},
                {2809229187847910473, 66460},
                {15807517831374852155, 66462},
                {2937340243872202008, 66464},
                {15310051531915596638, 66472},
                {1004071254876936097, 66480},
                {901089632627124493, 66488},
                {6827306354962606655, 66817},
                {6585908522249520018, 67234},
                {2130425054086597213, 67401},
                {2806198051092799649, 67401},
                {4065581540878141957, 67401},
                {4579303487074190701, 67401},
                {6087089109983128174, 67401},
                {7717696949601916906, 67401},
                {8765930472048614745, 67401},
                {8873149863839911701, 67401},
                {10029696542324500324, 67401},
                {11992854190479667030, 67401},
                {15842196746261220781, 67401},
                {16881471843116312199, 67401},
                {919027775496773243, 67555},
                {10124026772940477163, 67555},
                {17247589684338532552, 68305},
                {11928486066130093083, 69518},
                {3683446399305733253, 71058},
                {7926623156019340295, 71385},
                {4961301534720176435, 71409},
                {17772032483772690621, 71456},
                {14985948723470119787, 71518},
                {7578850786087671815, 71904},
                {6934020431591679655, 71906},
                {13410732043929111023, 71950},
                {9749730255388904094, 72185},
                {4334242530430183875, 72187},
                {5375817345943206559, 72189},
                {7891937680718010276, 72191},
                {4343300336196071258, 73532},
                {9267687399653224878, 73533},
                {5548034986610992604, 73534},
                {57237714311958290, 73751},
                {17823262654876775513, 73762},
                {7913629276522805254, 73764},
                {3557326640636548478, 73836},
                {5956973780260869422, 73836},
                {3563398618203864121, 74317},
                {620892490011781881, 74651},
                {670504744393779752, 74651},
                {956866622601128395, 74651},
                {2531628705531125140, 74651},
                {5399319521356792063, 74651},
                {6748846889626313459, 74651},
                {9659390166659677202, 74651},
                {10467750817805150777, 74651},
                {10485684844583972905, 74651},
                {12388675995035282777, 74651},
                {12616381081970168737, 74651},
                {12619278409853496115, 74651},
                {15020771304128892624, 74651},
                {15748705871848685764, 74651},
                {16136445909706506875, 74651},
                {16684801399500555392, 74651},
                {18043525989028385983, 74651},
                {18436160184220554755, 74651},
                {10712629545047472801, 75676},
                {11613342465290375416, 81856},
                {4512211924617807919, 81856},
                {13290118044131841294, 81856},
                {7788743769547900885, 81856},
                {386215734665880133, 81857},
                {3465061606927466846, 81857},
                {10752467336818846062, 81858},
                {13150792909463270792, 81858},
                {4429021144227938087, 81859},
                {10965793448348982321, 81859},
                {9382874297570915455, 83960},
                {6456127594686760692, 85167},
                {11592725948808459546, 85169},
                {3318044955752151026, 85171},
                {6733446825874760902, 85173},
                {4179608739055744310, 85175},
                {13030055612935868022, 85190},
                {8492928858407380308, 85894},
                {6805276507546033954, 85895},
                {13386767904433184761, 85896},
                {5852791420646013303, 85904},
                {13411726280967773074, 85904},
                {14142800944184545094, 85904},
                {6127543273837921357, 85904},
                {17558100910914178126, 86019},
                {11249542877431082194, 86026},
                {13656090905407577615, 86057},
                {10322859488858209240, 86057},
                {5246827980889859745, 86057},
                {1480193532235335634, 86057},
                {2758867776526612771, 86057},
                {17729131281729911607, 88387},
                {8296787283537213596, 88387},
                {16740814383146240714, 88889},
                {14308082794786306766, 88891},
                {11501580622978303750, 88893},
                {11851732468957331672, 89343},
                {16610810480702685851, 89343},
                {14231484106515150953, 89343},
                {2177581906941760228, 89343},
                {1267272674707250401, 89343},
                {10292168169710952930, 89343},
                {4011683005932456504, 89343},
                {13157083734555310536, 89402},
                {174747339542783394, 89427},
                {12262305343631439118, 89444},
                {18183484367670732307, 89453},
                {133089183574849093, 89454},
                {1172607134118592744, 89459},
                {776802983130523468, 89464},
                {5411905318105332588, 89472},
                {16046209329841747698, 89477},
                {1149428161130198421, 89507},
                {17810537737014719817, 89543},
                {1471676769918476172, 89545},
                {3961042404009665827, 89549},
                {17318581085492629601, 89557},
                {17493871254587553560, 91016},
                {15311805335089042506, 91330},
                {9943146598109512559, 91332},
                {9792797688279885281, 91363},
                {15625082835465494675, 91443},
                {11621141888322485880, 91544},
                {6000303680890794235, 91701},
                {6897205983227925079, 93387},
                {5360397778523974082, 93390},
                {13281174759774810881, 93391},
                {16957790118937832729, 93681},
                {4309091422836054750, 93738},
                {11460264974774377675, 93741},
                {16309379065136820651, 93747},
                {14946614384294344872, 93811},
                {3392358819497580089, 93964},
                {9080003964788189765, 94308},
                {8481676377163254535, 94406},
                {15455225042922959000, 94408},
                {6306424687875162345, 94410},
                {15876134762336291732, 94412},
                {10807132098089063851, 94414},
                {10635948968733579900, 94416},
                {17218672191103972850, 94424},
                {8902781777150603405, 94427},
                {3738086969938140958, 94428},
                {4682450365856799759, 94526},
                {6406784803505854283, 94538},
                {16886526953382327657, 94551},
                {16830594155164182342, 94639},
                {18019615214145301555, 94640},
                {5835127614863013400, 94641},
                {5009231714114719611, 94642},
                {8604290115796809915, 94643},
                {6511933438559777715, 94644},
                {10668456084956578798, 94645},
                {10944636803690126554, 94646},
                {14498304867927431026, 94647},
                {14387518809074680205, 95706},
                {7444680637611477055, 96553},
                {290325799325799228, 97200},
                {2967316171738916321, 97221},
                {3963677768581388027, 97221},
                {5127334889134442875, 97221},
                {7122050998724726707, 97221},
                {8402183552181667071, 97221},
                {9318386389412596139, 97221},
                {13386968667694540011, 97221},
                {13644436478028822267, 97221},
                {15144987389032941907, 97221},
                {17651690322126600371, 97221},
                {17811792058897736363, 97221},
                {18188814560379067651, 97221},
                {8953893571887745432, 97221},
                {9192300736896504128, 97221},
                {13202220370460922926, 97221},
                {4405464064803514534, 97221},
                {14067893215866325152, 97221},
                {519184348984147546, 97221},
                {16831544756532506340, 97221},
                {6997585377130180570, 97221},
                {8987326898547836677, 97222},
                {1568707933609846935, 97222},
                {14099594553172205719, 97222},
                {8441682618445016249, 97222},
                {8255971962490968280, 97313},
                {15128763913592198095, 97734},
                {10977154483632278391, 97756},
                {9904357246468912857, 98549},
                {8537218871182125706, 98822},
                {5515449647117285655, 98875},
                {584835676685599756, 100545},
                {3172172926776314899, 100545},
                {6374089424937734767, 100545},
                {7811001081578519179, 100545},
                {16788302713483807183, 100545},
                {17051996158904164815, 100545},
                {17107805059333973100, 100545},
                {18381956622589949523, 100545},
                {8309835236897547786, 101234},
                {6251541412110414589, 101287},
                {5535482520909491595, 101366},
                {5923927017000020520, 101375},
                {7078806444248762197, 101384},
                {13788523146487483320, 101521},
                {6428502688166896043, 101523},
                {6119642715412787829, 101527},
                {1187288451983889746, 101527},
                {15709072131672645601, 101527},
                {3398946786403235776, 101527},
                {11181789880513162927, 101527},
                {8717883326255543059, 101527},
                {15257934418089675354, 101527},
                {10495542700303501228, 101527},
                {2210699870662499884, 101527},
                {6593178179645504199, 101527},
                {4939675622713318503, 101527},
                {10774183917198374374, 101527},
                {8555657743876987837, 101527},
                {11017315984515996308, 101527},
                {11954345948267149647, 101527},
                {12326534693468432087, 101527},
                {2978242201367375663, 101527},
                {2570388839839301044, 101527},
                {13473629542466085050, 101527},
                {8698600962912331891, 101527},
                {870163547497559515, 101527},
                {7552187978387716059, 101527},
                {13763409921102314919, 101527},
                {2360046360685547823, 101527},
                {15650919569224061840, 101527},
                {10783111468776795801, 101527},
                {3384701617737148071, 101527},
                {12723239729442043374, 101527},
                {16281716443338401505, 101527},
                {3689644474811531104, 101527},
                {1513301805019826391, 101529},
                {5876121747400386390, 101531},
                {13100778931538457788, 101709},
                {6519079227560900783, 101712},
                {3096258168781280589, 101712},
                {10078374240078815397, 101742},
                {16611819478024508875, 101798},
                {14212987315051984929, 101909},
                {2720895760524595542, 101984},
                {13369543622418182315, 101987},
                {12060461267524979483, 101991},
                {17207837765721323947, 101993},
                {17648781726871494970, 101996},
                {13970390831623669131, 101997},
                {8573519113575539723, 102000},
                {8970079335321352362, 102001},
                {8746145627078825933, 102001},
                {14948743047957033218, 102001},
                {13301181956672915835, 102001},
                {2024805204616673640, 102001},
                {1889807170009522976, 102001},
                {13681054421532241640, 102001},
                {9934485003318288603, 102001},
                {4209967246047400677, 102001},
                {16625305162399625046, 102001},
                {3745454736448067824, 102001},
                {3507732465130157264, 102001},
                {81691715331307713, 102001},
                {4487642418740263900, 102001},
                {2882881284495530454, 102001},
                {7685024306136878583, 102001},
                {5476296300797463255, 102001},
                {6230439981549924904, 102001},
                {11434987480646688988, 102001},
                {10911611438266271045, 102001},
                {818843789150085475, 102001},
                {7560236915499868483, 102001},
                {9742148318655183892, 102001},
                {1671919374119610804, 102001},
                {9844644445669391504, 102001},
                {16936548959084368392, 102001},
                {5811016278914241799, 102001},
                {4742422658681853150, 102001},
                {9253141018209338864, 102001},
                {16036016243117648153, 102001},
                {15014470029831737083, 102004},
                {18350358666583242667, 102007},
                {7892505408725061275, 102009},
                {1777074281816987323, 102010},
                {2890057930846297451, 102013},
                {5843359941263891307, 102015},
                {14205013747222488843, 102017},
                {6915042651330821929, 102205},
                {6886608812121810201, 102208},
                {2763805112612840383, 102238},
                {17034072719378803586, 102251},
                {3192191724490246190, 102252},
                {3841297094127503850, 102268},
                {10985152307010649782, 102270},
                {4802271685289241888, 102467},
                {2998829214508717964, 102467},
                {6897569994503129542, 102467},
                {18051172080212733064, 102475},
                {14717751197157095641, 102475},
                {17300607638446826707, 102475},
                {4834517499661329323, 102475},
                {3065736296824949388, 102475},
                {6619420927859995832, 102477},
                {7984830129821906645, 102477},
                {15204898171282327331, 102477},
                {13130030610631545470, 102477},
                {1695291617963725798, 102477},
                {13992530801377513531, 102477},
                {9250459818170548751, 102477},
                {13042921005967054534, 102477},
                {16236046858016152908, 102477},
                {10372606415596828089, 102477},
                {7707794936057811363, 102477},
                {4280313419153325274, 102477},
                {14462548876678162500, 102477},
                {17996238828491237537, 102477},
                {14304659168466290675, 102477},
                {13056172153822441774, 102477},
                {3064453961031928924, 102518},
                {17448405658969942425, 102520},
                {17858154778508255013, 102562},
                {8550649463283948619, 102578},
                {8442267712530190458, 102591},
                {2683759590695202016, 102605},
                {12221873001603291837, 102608},
                {6181290620627923328, 102611},
                {10694849000632982677, 102820},
                {9841204873848843040, 102881},
                {2122623496871910205, 102930},
                {8056409891743145024, 102981},
                {3192428969291153336, 102994},
                {12224975752847518476, 103003},
                {10890725779697349894, 103263},
                {15936217644710466029, 103288},
                {1151660131774208144, 103294},
                {10837520727255737717, 103294},
                {3181928220557151155, 103294},
                {15160991976228736442, 103294},
                {12849461200329221313, 103294},
                {11663544186520525574, 103575},
                {14414588083162288616, 103575},
                {8163004419875305199, 103575},
                {15952821455249915991, 103575},
                {8908213526203126532, 103575},
                {9144960692463443309, 103575},
                {9982333583986856813, 103575},
                {6029319760108561925, 103575},
                {14641318139482027983, 103575},
                {17084150614902002022, 103575},
                {12096955955232340158, 103575},
                {2941414339369828431, 103575},
                {9615710872865786423, 103575},
                {15889323910966018878, 103575},
                {13467080471882671067, 103575},
                {16561808683324359571, 103575},
                {13895267839784291456, 103575},
                {17932578099754521459, 103575},
                {14748768480149508296, 103575},
                {12113470729877155511, 103575},
                {12316563745524593243, 103575},
                {8828987385477211449, 103575},
                {756965114635513599, 103575},
                {14122581074023727130, 103575},
                {8461104551851043201, 103575},
                {2897622154904225530, 103575},
                {11780819613993366543, 103575},
                {180704419636798903, 103575},
                {6925548546940570826, 103575},
                {13032262118111340956, 103575},
                {15837784761611791180, 103584},
                {15313694403599648156, 103646},
                {5451872592498521460, 103650},
                {8936478480721905804, 103736},
                {1104526827443110888, 103738},
                {2010917642515025632, 103991},
                {1666265305849589345, 104081},
                {15101707314407059524, 104156},
                {10585182031306332544, 104201},
                {16466718396761078232, 104423},
                {17723465847713809088, 104425},
                {9130107486697760611, 104427},
                {3313093517048144386, 104629},
                {1053093239377733673, 104716},
                {13863440744709810034, 104772},
                {3093260457531959549, 104784},
                {14688538483180118794, 104888},
                {16558722834300944579, 105136},
                {18142938274901594287, 105191},
                {18045527707877169420, 105191},
                {13199021713551087534, 105211},
                {6046395057286724999, 105223},
                {16273563755935423845, 105306},
                {10144808635878316045, 105375},
                {10949853038824597732, 105375},
                {14807843236972350426, 105375},
                {5187549848373907690, 105375},
                {4934742996521391790, 105375},
                {11746280440191788678, 105429},
                {1533201958438161502, 105450},
                {845630644715967436, 105654},
                {599865651669930567, 105669},
                {1916844522048474555, 105953},
                {14476380637228539658, 105956},
                {5748123394191235907, 105987},
                {3140568609259659016, 106074},
                {6737362918258782671, 106123},
                {1865865988569879889, 106133},
                {7643403844965647436, 106468},
                {12459015510591377565, 106492},
                {5620083455855923115, 106493},
                {8749117090680350615, 106495},
                {10950114601147563165, 106496},
                {1639665089735776853, 106497},
                {4649114937742051817, 106583},
                {10357077138541137167, 106636},
                {3474059531307352338, 106708},
                {14195042716128325856, 106922},
                {5123679861354308182, 106932},
                {996948602358431509, 106972},
                {7081697136622217448, 106984},
                {17340742833917555359, 107140},
                {18183070326401871115, 107144},
                {14278871670094173775, 107171},
                {7079067372352315833, 107172},
                {8151899291224755416, 107272},
                {12931500633494929078, 107274},
                {4054598498203528822, 107311},
                {11614180886317654565, 107353},
                {3688513251920473429, 107355},
                {258892202744147493, 107357},
                {11076369737919366546, 107389},
                {10212525895797851239, 107468},
                {11336591021833387225, 107469},
                {13757805925963945434, 107479},
                {16421350863943924055, 107502},
                {4243777895621857227, 107511},
                {16429588241899660565, 107532},
                {7956860544028851719, 107533},
                {13122508608481787942, 107534},
                {12049553086866943507, 107535},
                {13022440695542290711, 107536},
                {17467208510193996363, 107537},
                {18423977792032986974, 107538},
                {18064444633958718528, 107540},
                {6360763907577501872, 107553},
                {9302574560044770103, 107641},
                {14636701306601002109, 107642},
                {16987151792331558893, 107643},
                {4152301428346556351, 107644},
                {3369799032752583527, 107645},
                {459533154002702019, 107646},
                {14772728619568004270, 107734},
                {3456676309903685118, 107745},
                {13932501036116241958, 107752},
                {3628884764905596916, 107762},
                {9161571361230656448, 107763},
                {11889816201217721026, 107836},
                {10813797139275736074, 107848},
                {9112698795335001497, 107917},
                {17985220705929972217, 107918},
                {8154340813043418797, 107977},
                {5119730774275984415, 107979},
                {11835141102663932055, 107981},
                {12841948399208995599, 108110},
                {9834017445161208268, 108386},
                {5370952318284442168, 108508},
                {1370537074434055697, 108509},
                {8238587363293971495, 108519},
                {392790295156848233, 108520},
                {18359308031066201899, 108523},
                {12624748330125331529, 108524},
                {13658380782589191966, 108615},
                {16885005461300928452, 108755},
                {3046851856307053625, 108762},
                {1341157044553656121, 108913},
                {11609081576623560297, 108950},
                {9769280853892178518, 108953},
                {246716291230743595, 108965},
                {18269878471820095240, 109043},
                {11228717742299083065, 109056},
                {5596605872816458024, 109114},
                {15620170680793242133, 109114},
                {1573889072468375810, 109114},
                {18366793782452684039, 109114},
                {14591742244565033660, 109114},
                {15418232503472813833, 109114},
                {15798928398968047846, 109114},
                {5277982618648041019, 109114},
                {1045716672256140721, 109164},
                {1641942083703274320, 109169},
                {10346794935206450261, 109176},
                {16992646339787408661, 109215},
                {11604723704399981094, 109225},
                {18058441729277743970, 109936},
                {15461610494112458397, 109965},
                {12327942870680980361, 110042},
                {18215309232264124689, 110058},
                {18162659439965216988, 110059},
                {7960694167618683684, 110071},
                {2577466383917007907, 110277},
                {9982122815723470491, 110350},
                {2991622088768445589, 110352},
                {5184549058163144205, 110354},
                {3300374776599534385, 110356},
                {15290498724248270307, 110367},
                {14028245025839705504, 110442},
                {11317959977988890599, 110442},
                {12082756232930112182, 110442},
                {229743429749247316, 110442},
                {15868665977382180011, 110791},
                {3236379677561809001, 111008},
                {5008026157939596199, 111026},
                {8905132723074080193, 111300},
                {10386947819261836869, 111341},
                {3092348397844561183, 111369},
                {11106162428819427846, 114365},
                {16967202483899401532, 114370},
                {3110540555586515114, 114371},
                {13009187077535081368, 114372},
                {14298530876591256866, 114373},
                {16092744080938171880, 114661},
                {3186489053601893258, 114661},
                {16950522800593735963, 114661},
                {3726841326207938672, 117291},
                {13979467926424218157, 117291},
                {11058148513492311787, 117291},
                {14453529740979770317, 117291},
                {16349178171931372080, 117299},
                {13608358495631880940, 117299},
                {4717690143742700286, 117299},
                {1661027456624051486, 117299}
            };
        }

        /// <summary>
        /// catalog1 is updated in place. Matched items are removed from catalog2's collections and
        /// its leftover items are moved into catalog1, so catalog2 should not be reused afterwards.
        /// </summary>
        public void MergeWith(MtxCatalog catalog1, MtxCatalog catalog2)
        {
            int version = catalog1.Reserved0;
            int reserved = catalog1.Reserved1;

            // Each category pair is merged independently. The order CreateASim, BuildMode, BuyMode
            // has no effect on the result, and each call re-sorts only its own collection.
            MergeCollections(catalog1.CreateASim, catalog2.CreateASim);
            MergeCollections(catalog1.BuildMode, catalog2.BuildMode);
            MergeCollections(catalog1.BuyMode, catalog2.BuyMode);
        }

        private void MergeCollections(MtxItemCollection collection1, MtxItemCollection collection2)
        {
            if (collection1.Version != collection1.Version)
                throw new InvalidDataException();
            if (collection1.GameVersion != collection2.GameVersion)
            {
                Version.TryParse(collection1.GameVersion, out var curVersion);
                Version.TryParse(collection2.GameVersion, out var newVersion);

                if (newVersion > curVersion)
                    collection1.GameVersion = collection2.GameVersion;
            }

            // Every item in collection1 scans every remaining item in collection2, so the cost
            // grows with the product of the two sizes. Removing matches as they are found shrinks
            // the later scans.
            for (var i = 0; i < collection1.Items.Count; i++)
            {
                // The key is read once per outer item. Every collection2 item with this group id
                // folds into the same collection1 item.
                var key = collection1.Items[i].CatalogGroupId;
                for (var j = 0; j < collection2.Items.Count; j++)
                {
                    if (collection2.Items[j].CatalogGroupId != key) continue;

                    // item is the one kept in collection1, and item2 only donates values before it
                    // is removed.
                    var item = collection1.Items[i];
                    var item2 = collection2.Items[j];

                    // Keys are only filled in, never replaced. A nonempty description or name in
                    // item stays even when item2 holds a different nonempty one.
                    if (!item2.DescriptionKey.IsEmpty)
                        if (item.DescriptionKey.IsEmpty)
                            item.DescriptionKey = item2.DescriptionKey;
                    if (!item2.NameKey.IsEmpty)
                        if (item.NameKey.IsEmpty)
                            item.NameKey = item2.NameKey;

                    // On a pack conflict the numerically higher pack id wins.
                    if (item.PackId != item2.PackId)
                        if (item2.PackId > item.PackId)
                            item.PackId = item2.PackId;

                    // The remap id from collection2 always replaces the current one, even when
                    // collection2's value is 0.
                    if (item.RemapId != item2.RemapId)
                        item.RemapId = item2.RemapId;

                    // Except returns the keys of item2 not already present in item, without
                    // duplicates. FirstOrDefault yields the default key when there is nothing new,
                    // and the IsEmpty check then skips the AddRange.
                    // Lite and Json (Minimal) indexes load without object keys.
                    item.ObjectKeys ??= new List<ResourceKeyInstanceFirst>();
                    var exceptKeys =
                        (item2.ObjectKeys ?? item.ObjectKeys).Except(item.ObjectKeys);
                    if (!exceptKeys.FirstOrDefault().IsEmpty)
                        item.ObjectKeys.AddRange(exceptKeys);

                    // Removing the matched item marks it as merged, and j-- keeps the loop from
                    // skipping the item that shifts into slot j. Every collection2 item with this
                    // group id is merged into the same item.
                    collection2.Items.RemoveAt(j--);
                }
            }

            // Whatever remains in collection2 had no match and is appended as a new item.
            if (collection2.Count > 0)
                collection1.Items.AddRange(collection2.Items);

            // The list is sorted again because the appended items break the order the comparer
            // gives.
            collection1.Items.Sort(new MtxItemComparer());
        }
    }
}
