/*
 * Parses binary catalog product records of several kinds, each class reading one kind. Every class
 * overrides Parse: it first calls base.Parse, which supplies base.version, then passes that
 * version to VersionCheck with the type's bounds, then reads its own fields in a fixed order. Some
 * fields are read only for certain version values. AuralMaterials and AuralProperties, nested in
 * CTProductObjectResource, are reused by the ladder, modular piece, stair and terrain paint
 * records. The trim record's version-7 tail decides between its two nested extra classes from a
 * single four-byte value.
 */
namespace Sims4.GameData.Resources
{
    using Sims4.GameData.Component.Keys;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Ladder record: aural materials, five resource keys, a material variant, a catalog group and
    /// a swatch color set, read in that order.
    /// </summary>
    public class CTProductLadderResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        /// <summary>
        /// AuralMaterials is a struct held in a field, so calling materials.Load in Parse fills
        /// this field in place and needs no assignment first.
        /// </summary>
        public Sims4.GameData.Resources.CTProductObjectResource.AuralMaterials materials;
        /// <summary>
        /// Filled by Parse with exactly five keys, in the order they are stored.
        /// </summary>
        public ResourceKeyInstanceFirst[] references;
        public uint mMaterialVariant;
        private ulong mCatalogGroup;
        private Sims4.GameData.Resources.SwatchColorSet mSwatchColors;

        /// <summary>
        /// Passes the stream and the optional common record on to the base constructor unchanged;
        /// the common record also reaches Parse as its second argument.
        /// </summary>
        public CTProductLadderResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductLadderResource(string filename) : base(filename)
        {
        }

        /// <summary>
        /// Returns the value Parse read after the material variant. The setter changes only this
        /// object; nothing in this class writes the value back to a stream.
        /// </summary>
        public ulong CatalogGroup
        {
            get
            {
                return this.mCatalogGroup;
            }
            set
            {
                this.mCatalogGroup = value;
            }
        }

        public Sims4.GameData.Resources.SwatchColorSet SwatchColors
        {
            get
            {
                return this.mSwatchColors;
            }
            set
            {
                this.mSwatchColors = value;
            }
        }

        /// <summary>
        /// Reads the ladder tail in stream order. Each read starts where the previous one ended, so
        /// moving, adding or dropping a read shifts every later field.
        /// </summary>
        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            // Runs first because base.version, which the check below tests, is available only
            // after the base fields have been read.
            base.Parse(r, common);
            // The same number is passed as both bounds, and no field below depends on the version.
            CTProductBaseResource.VersionCheck("CTProductLadderResource", base.version, (uint) 2, (uint) 2);
            this.materials.Load(r);
            // The count of five is fixed by the layout and is not read from the data.
            this.references = new ResourceKeyInstanceFirst[5];
            for (int i = 0; i < 5; i++)
            {
                this.references[i] = CTProductBaseResource.ReadKey(r);
            }
            this.mMaterialVariant = r.ReadUInt32();
            this.mCatalogGroup = r.ReadUInt64();
            // Passed by ref so the helper can fill this object's own field and not a copy.
            CTProductBaseResource.ReadSwatchColors(r, ref this.mSwatchColors);
        }
    }

    /// <summary>
    /// Object record with one extra uint after the full object layout.
    /// </summary>
    public class CTProductLocatorResource : CTProductObjectResource
    {
        public uint unk1;

        public CTProductLocatorResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductLocatorResource(string filename) : base(filename)
        {
        }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            // Runs CTProductObjectResource.Parse, including its version check and its
            // version-gated fallback keys, so unk1 is read only after that layout ends.
            base.Parse(r, common);
            this.unk1 = r.ReadUInt32();
        }
    }

    /// <summary>
    /// Modular piece record: aural materials followed by two resource keys.
    /// </summary>
    public class CTProductModularPieceResource : CTProductBaseResource
    {
        public Sims4.GameData.Resources.CTProductObjectResource.AuralMaterials materials;
        public ResourceKeyInstanceFirst[] references;

        public CTProductModularPieceResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductModularPieceResource(string filename) : base(filename)
        {
        }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            // Only one version value is passed here, and the reads below do not branch on it.
            CTProductBaseResource.VersionCheck("CTProductModularPieceResource", base.version, (uint) 4, (uint) 4);
            this.materials.Load(r);
            // Exactly two keys follow the aural materials.
            this.references = new ResourceKeyInstanceFirst[2];
            for (int i = 0; i < 2; i++)
            {
                this.references[i] = CTProductBaseResource.ReadKey(r);
            }
        }
    }

    /// <summary>
    /// Record that has no fields of its own beyond the base fields; Parse only checks the version.
    /// </summary>
    public class CTProductMtxBundleResource : CTProductBaseResource
    {
        public CTProductMtxBundleResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductMtxBundleResource(string filename) : base(filename)
        {
        }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            // After this check the record is complete, and no bytes past the base layout are read.
            CTProductBaseResource.VersionCheck("CTProductMtxBundleResource", base.version, (uint) 1, (uint) 1);
        }
    }

    /// <summary>
    /// Full object record. It starts with nested aural properties, then placement and slot data,
    /// catalog group, swatches, two flag bytes and, in later versions, fallback keys. Locator
    /// records extend this layout.
    /// </summary>
    public class CTProductObjectResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public AuralProperties auralProperties;
        /// <summary>
        /// The three unused fields are still read so that the later fields line up with their
        /// stored positions.
        /// </summary>
        public uint unused0;
        public uint unused1_BuyCategoryData;
        public uint unused2_RoomCategory;
        public uint mPlacementFlagsHigh;
        public uint mPlacementFlagsLow;
        public ulong mSlotTypeSet;
        public byte mSlotDecoSize;
        /// <summary>
        /// Public here, while the ladder and several other records keep the catalog group private
        /// behind a property with a setter.
        /// </summary>
        public ulong mCatalogGroup;
        public byte mStateUsage;
        public Sims4.GameData.Resources.SwatchColorSet mSwatchColors;
        public uint mFenceHeight;
        public bool mIsStackable;
        public bool mCanItemDepreciate;
        public ResourceKeyInstanceFirst mFallBackObjectKey;
        public ResourceKeyInstanceFirst mFallBackObjectKey2;

        public CTProductObjectResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductObjectResource(string filename) : base(filename)
        {
        }

        /// <summary>
        /// Getter only; code that needs to change the value writes the public field mCatalogGroup
        /// directly.
        /// </summary>
        public ulong CatalogGroup
        {
            get
            {
                return this.mCatalogGroup;
            }
        }

        public Sims4.GameData.Resources.SwatchColorSet SwatchColors
        {
            get
            {
                return this.mSwatchColors;
            }
        }

        /// <summary>
        /// Reads the object layout. Fields after the flag bytes depend on the version: 0x18 stops
        /// after mCanItemDepreciate, 0x19 adds one fallback key and 0x1a adds a second.
        /// </summary>
        protected override void Parse(BinaryReader r, CTProductBaseResource common)
        {
            base.Parse(r, common);
            // Bounds 0x18 and 0x1a. The branches below tell 0x19 and later apart from 0x18.
            CTProductBaseResource.VersionCheck("CTProductObjectResource", base.version, (uint) 0x18, (uint) 0x1a);
            // A fresh struct is assigned before Load, so no value left over from an earlier parse
            // can remain in it.
            this.auralProperties = new AuralProperties();
            this.auralProperties.Load(r);
            this.unused0 = r.ReadUInt32();
            this.unused1_BuyCategoryData = r.ReadUInt32();
            this.unused2_RoomCategory = r.ReadUInt32();
            this.mPlacementFlagsHigh = r.ReadUInt32();
            this.mPlacementFlagsLow = r.ReadUInt32();
            this.mSlotTypeSet = r.ReadUInt64();
            this.mSlotDecoSize = r.ReadByte();
            this.mCatalogGroup = r.ReadUInt64();
            this.mStateUsage = r.ReadByte();
            CTProductBaseResource.ReadSwatchColors(r, ref this.mSwatchColors);
            this.mFenceHeight = r.ReadUInt32();
            // Each flag is one byte, and any nonzero value counts as true, so both 1 and 255 give
            // true.
            byte flagByte = r.ReadByte();
            this.mIsStackable = flagByte > 0;
            flagByte = r.ReadByte();
            this.mCanItemDepreciate = flagByte > 0;
            // For version 0x18 both fallback keys are left at their default values.
            if (base.version >= 0x19)
            {
                // C# evaluates arguments left to right, so the stream gives the ulong first and
                // then two uints, 16 bytes per key, in constructor argument order.
                this.mFallBackObjectKey = new ResourceKeyInstanceFirst(r.ReadUInt64(), r.ReadUInt32(), r.ReadUInt32());
                // Only a version above 0x19 (0x1a under the check above) holds the second fallback
                // key.
                if (base.version > 0x19)
                {
                    this.mFallBackObjectKey2 = new ResourceKeyInstanceFirst(r.ReadUInt64(), r.ReadUInt32(), r.ReadUInt32());
                }
            }
        }

        /// <summary>
        /// Versioned block: a uint version and then always three uint material values, 16 bytes in
        /// total.
        /// </summary>
        public struct AuralMaterials
        {
            public uint version;
            public uint[] mAuralMaterials;
            /// <summary>
            /// Opens a reader with leaveOpen set to true, so disposing the reader leaves the
            /// caller's stream open at the position just after the block. None of the reads use the
            /// text encoding.
            /// </summary>
            public void Load(Stream stream)
            {
                using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
                {
                    this.Load(reader);
                }
            }

            /// <summary>
            /// Overload used by the Parse methods in this file, which already hold a reader placed
            /// at the block.
            /// </summary>
            internal void Load(BinaryReader r)
            {
                this.version = r.ReadUInt32();
                // Versions 0 and 1 are accepted and read the same way; any higher value throws
                // before the material values are read.
                if (this.version > 1)
                {
                    throw new Exception("Unknown version of AuralMaterials detected. Please update the template.");
                }
                // Array initializer elements are evaluated in order, so index 0 holds the first
                // uint in the stream.
                this.mAuralMaterials = new uint[] { r.ReadUInt32(), r.ReadUInt32(), r.ReadUInt32() };
            }
        }

        /// <summary>
        /// Aural block nested at the start of the object record: an AuralMaterials block, its own
        /// version, and then fields whose presence depends on that version.
        /// </summary>
        public struct AuralProperties
        {
            public Sims4.GameData.Resources.CTProductObjectResource.AuralMaterials materials;
            public uint version;
            public uint mAuralQuality;
            public uint mAuralAmbientObject;
            public ulong mAmbienceFileInstanceId;
            public bool isOverrideAmbience;
            public byte auralAmbientObjectCount;
            public uint[] secondaryAuralAmbientObject;
            public byte unknown;
            public void Load(Stream stream)
            {
                using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
                {
                    this.Load(reader);
                }
            }

            /// <summary>
            /// Layout by version: 0 and 1 read quality only. 2 adds the ambient object. 3 adds a
            /// ulong instance id and a bool. 4 adds a count byte and that many uints, and 5 adds
            /// one more byte. Example: version 4 with count 2 reads 4+4+4+1+8 = 21 bytes after the
            /// 16-byte materials block.
            /// </summary>
            internal void Load(BinaryReader reader)
            {
                // The materials block comes before this block's own version, so it is read first.
                this.materials = new Sims4.GameData.Resources.CTProductObjectResource.AuralMaterials();
                this.materials.Load(reader);
                this.version = reader.ReadUInt32();
                // Versions above 5 throw, and the message includes the value that was read.
                if (this.version > 5)
                {
                    throw new Exception("Unknown version (" + this.version.ToString() + ") of AuralProperties detected. Please update the template.");
                }
                this.mAuralQuality = reader.ReadUInt32();
                // Each nested test adds fields on top of the lower versions, except that version 3
                // and versions 4 and 5 take different branches.
                if (this.version > 1)
                {
                    this.mAuralAmbientObject = reader.ReadUInt32();
                    if (this.version > 2)
                    {
                        // Only version 3 stores the ambience instance id and override flag;
                        // versions 4 and 5 leave them at their default values.
                        if (this.version == 3)
                        {
                            this.mAmbienceFileInstanceId = reader.ReadUInt64();
                            this.isOverrideAmbience = reader.ReadBoolean();
                        }
                        else
                        {
                            // ReadByte gives 0 to 255, so the mask keeps the value unchanged and
                            // the array can hold at most 255 entries.
                            int count = reader.ReadByte();
                            this.auralAmbientObjectCount = (byte)(count & 0xff);
                            // With a count of zero no array is created, and
                            // secondaryAuralAmbientObject stays null on a freshly constructed
                            // struct.
                            if (count > 0)
                            {
                                this.secondaryAuralAmbientObject = new uint[this.auralAmbientObjectCount];
                                for (int i = 0; i < this.auralAmbientObjectCount; i++)
                                {
                                    this.secondaryAuralAmbientObject[i] = reader.ReadUInt32();
                                }
                            }
                            // Version 5 only; this trailing byte follows the secondary ambient
                            // list.
                            if (this.version > 4)
                            {
                                this.unknown = reader.ReadByte();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Platform record: trim key, material variant, model key, catalog group, swatch colors and a
    /// trailing uint.
    /// </summary>
    public class CTProductPlatformResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public ResourceKeyInstanceFirst trim;
        public uint mMaterialVariant;
        public ResourceKeyInstanceFirst model;
        private ulong mCatalogGroup;
        private Sims4.GameData.Resources.SwatchColorSet mSwatchColors;
        public uint unk6;

        public CTProductPlatformResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductPlatformResource(string filename) : base(filename)
        {
        }

        public ulong CatalogGroup
        {
            get
            {
                return this.mCatalogGroup;
            }
            set
            {
                this.mCatalogGroup = value;
            }
        }

        public Sims4.GameData.Resources.SwatchColorSet SwatchColors
        {
            get
            {
                return this.mSwatchColors;
            }
            set
            {
                this.mSwatchColors = value;
            }
        }

        /// <summary>
        /// Reads the platform tail in stream order, with a key on each side of the material
        /// variant.
        /// </summary>
        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            // Only one version value is passed, and no read below branches on it.
            CTProductBaseResource.VersionCheck("CTProductStairResource", base.version, (uint) 7, (uint) 7);
            this.trim = CTProductBaseResource.ReadKey(r);
            this.mMaterialVariant = r.ReadUInt32();
            this.model = CTProductBaseResource.ReadKey(r);
            this.mCatalogGroup = r.ReadUInt64();
            CTProductBaseResource.ReadSwatchColors(r, ref this.mSwatchColors);
            // unk6 is the last field, read after the variable-size swatch data.
            this.unk6 = r.ReadUInt32();
        }
    }

    /// <summary>
    /// Railing record: eight model keys, material variant, catalog group, a uint and then the
    /// swatch colors.
    /// </summary>
    public class CTProductRailingResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public ResourceKeyInstanceFirst[] modelReferences;
        public uint mMaterialVariant;
        private ulong mCatalogGroup;
        public uint unk3;
        private Sims4.GameData.Resources.SwatchColorSet mSwatchColors;

        public CTProductRailingResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductRailingResource(string filename) : base(filename)
        {
        }

        public ulong CatalogGroup
        {
            get
            {
                return this.mCatalogGroup;
            }
            set
            {
                this.mCatalogGroup = value;
            }
        }

        public Sims4.GameData.Resources.SwatchColorSet SwatchColors
        {
            get
            {
                return this.mSwatchColors;
            }
            set
            {
                this.mSwatchColors = value;
            }
        }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            // Two versions are passed, but every read below runs for both, so they share one
            // layout.
            CTProductBaseResource.VersionCheck("CTProductRailingResource", base.version, (uint) 7, (uint) 8);
            // The count of eight is fixed by the layout.
            this.modelReferences = new ResourceKeyInstanceFirst[8];
            for (int i = 0; i < 8; i++)
            {
                this.modelReferences[i] = CTProductBaseResource.ReadKey(r);
            }
            this.mMaterialVariant = r.ReadUInt32();
            this.mCatalogGroup = r.ReadUInt64();
            // unk3 comes before the swatch colors here, while the ladder and stair records read
            // their swatches right after the catalog group.
            this.unk3 = r.ReadUInt32();
            CTProductBaseResource.ReadSwatchColors(r, ref this.mSwatchColors);
        }
    }

    /// <summary>
    /// Roof pattern record: a counted list of keys, a floor pattern key, catalog group, swatch
    /// colors and, from version 6, one trailing byte.
    /// </summary>
    public class CTProductRoofPatternResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public uint matdcount;
        public ResourceKeyInstanceFirst[] matds;
        public ResourceKeyInstanceFirst floorPattern;
        public ulong mCatalogGroup;
        public Sims4.GameData.Resources.SwatchColorSet mSwatchColors;
        public byte unk5;

        public CTProductRoofPatternResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductRoofPatternResource(string filename) : base(filename)
        {
        }

        public ulong CatalogGroup
        {
            get
            {
                return this.mCatalogGroup;
            }
            set
            {
                this.mCatalogGroup = value;
            }
        }

        public Sims4.GameData.Resources.SwatchColorSet SwatchColors
        {
            get
            {
                return this.mSwatchColors;
            }
            set
            {
                this.mSwatchColors = value;
            }
        }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            CTProductBaseResource.VersionCheck("CTProductRoofPatternResource", base.version, (uint) 5, (uint) 6);
            // The stored uint count is saved in matdcount and also sizes the array before any key
            // is read. A count above int.MaxValue turns negative in the cast, and the allocation
            // then throws.
            this.matds = new ResourceKeyInstanceFirst[(int) (this.matdcount = r.ReadUInt32())];
            // The int index is compared with the uint count after both are widened, so the loop
            // runs exactly matdcount times.
            for (int i = 0; i < this.matdcount; i++)
            {
                this.matds[i] = CTProductBaseResource.ReadKey(r);
            }
            this.floorPattern = CTProductBaseResource.ReadKey(r);
            this.mCatalogGroup = r.ReadUInt64();
            CTProductBaseResource.ReadSwatchColors(r, ref this.mSwatchColors);
            // Version 5 leaves unk5 at zero.
            if (base.version > 5)
            {
                this.unk5 = r.ReadByte();
            }
        }
    }

    /// <summary>
    /// Roof record: roof type, four keys, a diagonal flag and, from version 5, the number of sides.
    /// </summary>
    public class CTProductRoofResource : CTProductBaseResource
    {
        public uint roofType;
        public ResourceKeyInstanceFirst[] references;
        public uint diagonalFlag;
        public uint numSides;

        public CTProductRoofResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductRoofResource(string filename) : base(filename)
        {
        }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            // Versions 4 and 5 share the layout up to diagonalFlag.
            CTProductBaseResource.VersionCheck("CTProductRoofResource", base.version, (uint) 4, (uint) 5);
            this.roofType = r.ReadUInt32();
            // The count of four is fixed and not read from the data.
            this.references = new ResourceKeyInstanceFirst[4];
            for (int i = 0; i < 4; i++)
            {
                this.references[i] = CTProductBaseResource.ReadKey(r);
            }
            this.diagonalFlag = r.ReadUInt32();
            // Version 4 leaves numSides at zero.
            if (base.version > 4)
            {
                this.numSides = r.ReadUInt32();
            }
        }
    }

    /// <summary>
    /// Stair record: aural materials, six keys, a ushort and a byte, material variant, catalog
    /// group, swatch colors and a trailing byte.
    /// </summary>
    public class CTProductStairResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public Sims4.GameData.Resources.CTProductObjectResource.AuralMaterials materials;
        public ResourceKeyInstanceFirst[] references;
        public ushort unk3;
        public byte unk4;
        public uint mMaterialVariant;
        private ulong mCatalogGroup;
        private Sims4.GameData.Resources.SwatchColorSet mSwatchColors;
        public byte unk8;

        public CTProductStairResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductStairResource(string filename) : base(filename)
        {
        }

        public ulong CatalogGroup
        {
            get
            {
                return this.mCatalogGroup;
            }
            set
            {
                this.mCatalogGroup = value;
            }
        }

        public Sims4.GameData.Resources.SwatchColorSet SwatchColors
        {
            get
            {
                return this.mSwatchColors;
            }
            set
            {
                this.mSwatchColors = value;
            }
        }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            // Only one version value is passed, and no read depends on it.
            CTProductBaseResource.VersionCheck("CTProductStairResource", base.version, (uint) 10, (uint) 10);
            this.materials.Load(r);
            this.references = new ResourceKeyInstanceFirst[6];
            for (int i = 0; i < 6; i++)
            {
                this.references[i] = CTProductBaseResource.ReadKey(r);
            }
            // The ushort and byte are read between the keys and the material variant, so their
            // sizes (2 and 1 bytes) set where every later field starts.
            this.unk3 = r.ReadUInt16();
            this.unk4 = r.ReadByte();
            this.mMaterialVariant = r.ReadUInt32();
            this.mCatalogGroup = r.ReadUInt64();
            CTProductBaseResource.ReadSwatchColors(r, ref this.mSwatchColors);
            this.unk8 = r.ReadByte();
        }
    }

    /// <summary>
    /// Styled room record: two ulong ids, a uint, catalog group, swatch colors, a room key and a
    /// third ulong id.
    /// </summary>
    public class CTProductStyledRoomResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public ulong previewIID;
        public ulong shadingIID;
        public uint unk2;
        private ulong mCatalogGroup;
        /// <summary>
        /// Backs the SwatchColors property; Parse fills it by ref.
        /// </summary>
        private Sims4.GameData.Resources.SwatchColorSet sSwatchColors;
        public ResourceKeyInstanceFirst roomKey;
        public ulong smallPreviewIID;

        public CTProductStyledRoomResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductStyledRoomResource(string filename) : base(filename)
        {
        }

        /// <summary>
        /// Getter only, like SwatchColors below; values change only through Parse.
        /// </summary>
        public ulong CatalogGroup
        {
            get
            {
                return this.mCatalogGroup;
            }
        }

        public Sims4.GameData.Resources.SwatchColorSet SwatchColors
        {
            get
            {
                return this.sSwatchColors;
            }
        }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            CTProductBaseResource.VersionCheck("CTProductStyledRoomResource", base.version, (uint) 6, (uint) 6);
            // Both ids are read as plain ulongs and not as full resource keys.
            this.previewIID = r.ReadUInt64();
            this.shadingIID = r.ReadUInt64();
            this.unk2 = r.ReadUInt32();
            this.mCatalogGroup = r.ReadUInt64();
            CTProductBaseResource.ReadSwatchColors(r, ref this.sSwatchColors);
            this.roomKey = CTProductBaseResource.ReadKey(r);
            this.smallPreviewIID = r.ReadUInt64();
        }
    }

    /// <summary>
    /// Style record: a long fixed run of resource keys, more keys in later versions, then a counted
    /// float list and six scalar fields.
    /// </summary>
    public class CTProductStyleResource : CTProductBaseResource
    {
        public ResourceKeyInstanceFirst[] wall_patterns;
        public ResourceKeyInstanceFirst fence;
        public ResourceKeyInstanceFirst ceiling_rail;
        public ResourceKeyInstanceFirst[] floor_patterns1;
        public ResourceKeyInstanceFirst[] objects;
        public ResourceKeyInstanceFirst unknownA;
        public ResourceKeyInstanceFirst foundation;
        public ResourceKeyInstanceFirst column_pillar;
        public ResourceKeyInstanceFirst stair;
        public ResourceKeyInstanceFirst roof_pattern;
        public ResourceKeyInstanceFirst object1;
        public ResourceKeyInstanceFirst floor_trim;
        public ResourceKeyInstanceFirst unknownB;
        public ResourceKeyInstanceFirst roof_trim;
        public ResourceKeyInstanceFirst frieze;
        public ResourceKeyInstanceFirst wall_pattern1;
        public ResourceKeyInstanceFirst[] floor_patterns2;
        public ResourceKeyInstanceFirst unknownC;
        public ResourceKeyInstanceFirst unknownD;
        public ResourceKeyInstanceFirst wall_pattern2;
        public ResourceKeyInstanceFirst[] floor_patterns3;
        public ResourceKeyInstanceFirst wall1;
        public ResourceKeyInstanceFirst[] floor_patterns4;
        public ResourceKeyInstanceFirst wall2;
        public ResourceKeyInstanceFirst unknownE;
        /// <summary>
        /// Overwritten by Parse with the stored count byte, so the list holds at most 255 floats.
        /// </summary>
        public byte numUnknownList1 = 0;
        public float[] unknownList1;
        public uint unknown2;
        public uint unknown3;
        public uint unknown4;
        public uint unknown5;
        public byte unknown6;
        public ulong unknown7ID;

        public CTProductStyleResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductStyleResource(string filename) : base(filename)
        {
        }

        /// <summary>
        /// Reads the style layout. Versions 13 and 14 read 21 keys, 15 to 18 read 30, 19 reads 31
        /// and 20 reads 32. The float list and the scalars after the keys follow in every version.
        /// </summary>
        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            // Bounds 13 and 20. The tests below split the layout at 15, 19 and 20.
            CTProductBaseResource.VersionCheck("CTProductStyleResource", base.version, (uint) 13, (uint) 20);
            // Array initializer elements are evaluated left to right, so the first key read goes
            // to index 0.
            this.wall_patterns = new ResourceKeyInstanceFirst[] { CTProductBaseResource.ReadKey(r), CTProductBaseResource.ReadKey(r) };
            this.fence = CTProductBaseResource.ReadKey(r);
            this.ceiling_rail = CTProductBaseResource.ReadKey(r);
            this.floor_patterns1 = new ResourceKeyInstanceFirst[] { CTProductBaseResource.ReadKey(r), CTProductBaseResource.ReadKey(r) };
            this.objects = new ResourceKeyInstanceFirst[] { CTProductBaseResource.ReadKey(r), CTProductBaseResource.ReadKey(r) };
            this.unknownA = CTProductBaseResource.ReadKey(r);
            this.foundation = CTProductBaseResource.ReadKey(r);
            this.column_pillar = CTProductBaseResource.ReadKey(r);
            this.stair = CTProductBaseResource.ReadKey(r);
            this.roof_pattern = CTProductBaseResource.ReadKey(r);
            this.object1 = CTProductBaseResource.ReadKey(r);
            this.floor_trim = CTProductBaseResource.ReadKey(r);
            this.unknownB = CTProductBaseResource.ReadKey(r);
            this.roof_trim = CTProductBaseResource.ReadKey(r);
            this.frieze = CTProductBaseResource.ReadKey(r);
            this.wall_pattern1 = CTProductBaseResource.ReadKey(r);
            this.floor_patterns2 = new ResourceKeyInstanceFirst[] { CTProductBaseResource.ReadKey(r), CTProductBaseResource.ReadKey(r) };
            // For versions 13 and 14 the nine keys in this block are not read, and floor_patterns3
            // and floor_patterns4 stay null.
            if (base.version > 14)
            {
                this.unknownC = CTProductBaseResource.ReadKey(r);
                this.unknownD = CTProductBaseResource.ReadKey(r);
                this.wall_pattern2 = CTProductBaseResource.ReadKey(r);
                this.floor_patterns3 = new ResourceKeyInstanceFirst[] { CTProductBaseResource.ReadKey(r), CTProductBaseResource.ReadKey(r) };
                this.wall1 = CTProductBaseResource.ReadKey(r);
                // floor_patterns4 holds three keys, while every other pattern array here holds
                // two.
                this.floor_patterns4 = new ResourceKeyInstanceFirst[] { CTProductBaseResource.ReadKey(r), CTProductBaseResource.ReadKey(r), CTProductBaseResource.ReadKey(r) };
                // 0x12 is 18, so wall2 is read from version 19 on.
                if (base.version > 0x12)
                {
                    this.wall2 = CTProductBaseResource.ReadKey(r);
                    // 0x13 is 19, so unknownE is read only for version 20.
                    if (base.version > 0x13)
                    {
                        this.unknownE = CTProductBaseResource.ReadKey(r);
                    }
                }
            }
            // The count byte is stored in numUnknownList1 and also sizes the array. A count of
            // zero gives an empty array, not null.
            this.unknownList1 = new float[this.numUnknownList1 = r.ReadByte()];
            for (int i = 0; i < this.numUnknownList1; i++)
            {
                this.unknownList1[i] = r.ReadSingle();
            }
            // These scalars come after the float list, so their position depends on its length:
            // for example, 3 floats put unknown2 12 bytes after the count byte.
            this.unknown2 = r.ReadUInt32();
            this.unknown3 = r.ReadUInt32();
            this.unknown4 = r.ReadUInt32();
            this.unknown5 = r.ReadUInt32();
            this.unknown6 = r.ReadByte();
            this.unknown7ID = r.ReadUInt64();
        }

        /// <summary>
        /// Static helper that returns the result of the file-name constructor.
        /// </summary>
        public static Sims4.GameData.Resources.CTProductStyleResource Load(string filename)
        {
            return new CTProductStyleResource(filename);
        }

        /// <summary>
        /// Static helper that passes the stream with no common record.
        /// </summary>
        public static Sims4.GameData.Resources.CTProductStyleResource Load(Stream stream)
        {
            return new CTProductStyleResource(stream, null);
        }
    }

    /// <summary>
    /// Terrain paint record: aural materials, a counted list of material keys and, from version 3,
    /// one trailing byte.
    /// </summary>
    public class CTProductTerrainPaintResource : CTProductBaseResource
    {
        public Sims4.GameData.Resources.CTProductObjectResource.AuralMaterials materials;
        public uint numMaterials;
        public ResourceKeyInstanceFirst[] materialObjects;
        /// <summary>
        /// Keeps its initial 0 when the version is 2, because that byte is then not read.
        /// </summary>
        public byte unknown5 = 0;

        public CTProductTerrainPaintResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductTerrainPaintResource(string filename) : base(filename)
        {
        }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            CTProductBaseResource.VersionCheck("CTProductTerrainPaintResource", base.version, (uint) 2, (uint) 3);
            this.materials.Load(r);
            this.numMaterials = r.ReadUInt32();
            // The uint count is cast to int to size the array. A count above int.MaxValue turns
            // negative and the allocation throws.
            this.materialObjects = new ResourceKeyInstanceFirst[(int)this.numMaterials];
            // The index is a uint to match numMaterials and is cast back to int for each array
            // access.
            for (uint i = 0; i < this.numMaterials; i += 1)
            {
                this.materialObjects[(int) i] = CTProductBaseResource.ReadKey(r);
            }
            // Only version 3, the upper bound above, has the trailing byte.
            if (base.version > 2)
            {
                this.unknown5 = r.ReadByte();
            }
        }
    }

    /// <summary>
    /// Trim record whose layout changes with each version from 5 to 9. The field order, the fields
    /// present and an optional tail for version 7 all depend on base.version.
    /// </summary>
    public class CTProductTrimResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        /// <summary>
        /// Passed to VersionCheck as an extra argument next to the bounds 5 and 9; the single entry
        /// is 8.
        /// </summary>
        private static uint[] _excludes = new uint[] { 8U };
        private byte unk1;
        private byte unk2;
        private byte unk3;
        private Sims4.GameData.Component.Keys.ResourceKeyInstanceFirst trimKey;
        private uint materialVariant;
        private Sims4.GameData.Component.Keys.ResourceKeyInstanceFirst model1Key;
        private Sims4.GameData.Component.Keys.ResourceKeyInstanceFirst model2Key;
        private ulong mCatalogGroup;
        private Sims4.GameData.Component.Vector2 transform;
        private Sims4.GameData.Resources.SwatchColorSet mSwatchColors;
        private uint unk9;
        /// <summary>
        /// Only one of extraDeco and extraHalfwall is set, and only for version 7 with unk9 above
        /// 1; the other stays null.
        /// </summary>
        private DecoExtra extraDeco;
        private HalfwallExtra extraHalfwall;

        public CTProductTrimResource(Stream stream, CTProductBaseResource common = null) : base(stream, common)
        {
        }

        public CTProductTrimResource(string filename) : base(filename)
        {
        }

        /// <summary>
        /// The three unknown bytes are filled only by specific versions: Unknown1 and Unknown2 by
        /// version 5, Unknown3 by version 6.
        /// </summary>
        public byte Unknown1
        {
            get
            {
                return this.unk1;
            }
            set
            {
                this.unk1 = value;
            }
        }

        public byte Unknown2
        {
            get
            {
                return this.unk2;
            }
            set
            {
                this.unk2 = value;
            }
        }

        public byte Unknown3
        {
            get
            {
                return this.unk3;
            }
            set
            {
                this.unk3 = value;
            }
        }

        public Sims4.GameData.Component.Keys.ResourceKeyInstanceFirst TrimKey
        {
            get
            {
                return this.trimKey;
            }
            set
            {
                this.trimKey = value;
            }
        }

        public uint MaterialVariant
        {
            get
            {
                return this.materialVariant;
            }
            set
            {
                this.materialVariant = value;
            }
        }

        public Sims4.GameData.Component.Keys.ResourceKeyInstanceFirst Model1Key
        {
            get
            {
                return this.model1Key;
            }
            set
            {
                this.model1Key = value;
            }
        }

        public Sims4.GameData.Component.Keys.ResourceKeyInstanceFirst Model2Key
        {
            get
            {
                return this.model2Key;
            }
            set
            {
                this.model2Key = value;
            }
        }

        public Sims4.GameData.Component.Vector2 Transform
        {
            get
            {
                return this.transform;
            }
            set
            {
                this.transform = value;
            }
        }

        public ulong CatalogGroup
        {
            get
            {
                return this.mCatalogGroup;
            }
            set
            {
                this.mCatalogGroup = value;
            }
        }

        public Sims4.GameData.Resources.SwatchColorSet SwatchColors
        {
            get
            {
                return this.mSwatchColors;
            }
            set
            {
                this.mSwatchColors = value;
            }
        }

        public uint Unknown9
        {
            get
            {
                return this.unk9;
            }
            set
            {
                this.unk9 = value;
            }
        }

        public DecoExtra ExtraDeco
        {
            get
            {
                return this.extraDeco;
            }
            set
            {
                this.extraDeco = value;
            }
        }

        public HalfwallExtra ExtraHalfwall
        {
            get
            {
                return this.extraHalfwall;
            }
            set
            {
                this.extraHalfwall = value;
            }
        }

        /// <summary>
        /// Reads the trim layout. Version 5 starts with two bytes and version 6 with one. Version 9
        /// reads its model key before the material variant and adds a transform and a second key.
        /// Version 7 may end with an extra block.
        /// </summary>
        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            // Version 8 is inside the bounds and is also the single entry in _excludes.
            CTProductBaseResource.VersionCheck("CTProductTrimResource", base.version, (uint) 5, (uint) 9, _excludes);
            // These leading bytes come before trimKey, so they appear only in versions 5 and 6.
            if (base.version == 5)
            {
                this.unk1 = r.ReadByte();
                this.unk2 = r.ReadByte();
            }
            if (base.version == 6)
            {
                this.unk3 = r.ReadByte();
            }
            this.trimKey = CTProductBaseResource.ReadKey(r);
            // Version 9 reads the key before the variant, and versions 5 to 7 read the variant
            // before the key. Version 8 takes neither branch, so both fields keep their default
            // values.
            if (base.version > 8)
            {
                this.model1Key = CTProductBaseResource.ReadKey(r);
                this.materialVariant = r.ReadUInt32();
            }
            else if (base.version < 8)
            {
                this.materialVariant = r.ReadUInt32();
                this.model1Key = CTProductBaseResource.ReadKey(r);
            }
            // Every accepted version stores the catalog group at this point in the sequence.
            this.mCatalogGroup = r.ReadUInt64();
            // Version 9 only under the bounds above: two floats fill transform.x and transform.y
            // in place, then the second model key follows.
            if (base.version >= 9)
            {
                this.transform.x = r.ReadSingle();
                this.transform.y = r.ReadSingle();
                this.model2Key = CTProductBaseResource.ReadKey(r);
            }
            // Passed by ref so the helper fills this object's field directly.
            CTProductBaseResource.ReadSwatchColors(r, ref this.mSwatchColors);
            // Only version 7 has a uint here. Values 0 and 1 end the record, and any larger value
            // means an extra block follows.
            if (base.version == 7)
            {
                this.unk9 = r.ReadUInt32();
                if (this.unk9 > 1)
                {
                    // The next four bytes are taken raw so they can be read either as a uint
                    // indicator or, in the other branch, as a float.
                    byte[] bytes = r.ReadBytes(4);
                    uint hashIndicator = BitConverter.ToUInt32(bytes, 0);
                    // An indicator of exactly 0 or 1 selects the halfwall form. Any other bit
                    // pattern is read again as the float that starts the deco form.
                    if ((hashIndicator == 1) || (hashIndicator == 0))
                    {
                        // Arguments are evaluated left to right. Indicator 1 reads three uints
                        // before the two keys, and indicator 0 reads no uints, passes null hashes
                        // and then reads the two keys.
                        this.extraHalfwall = new Sims4.GameData.Resources.CTProductTrimResource.HalfwallExtra(hashIndicator, (hashIndicator == 1) ? new uint[] { r.ReadUInt32(), r.ReadUInt32(), r.ReadUInt32() } : null, CTProductBaseResource.ReadKey(r), CTProductBaseResource.ReadKey(r));
                    }
                    else
                    {
                        // Reuses the same four bytes as a float, then reads a uint and a byte,
                        // nine bytes in all counting the float.
                        this.extraDeco = new Sims4.GameData.Resources.CTProductTrimResource.DecoExtra(BitConverter.ToSingle(bytes, 0), r.ReadUInt32(), r.ReadByte());
                    }
                }
            }
        }

        /// <summary>
        /// Static helper that returns the result of the file-name constructor.
        /// </summary>
        public static Sims4.GameData.Resources.CTProductTrimResource Load(string filename)
        {
            return new CTProductTrimResource(filename);
        }

        /// <summary>
        /// Static helper that passes the stream with no common record.
        /// </summary>
        public static Sims4.GameData.Resources.CTProductTrimResource Load(Stream stream)
        {
            return new CTProductTrimResource(stream, null);
        }

        /// <summary>
        /// Holds the deco form of the version-7 extra block: a float, a uint and a byte, stored as
        /// given.
        /// </summary>
        public class DecoExtra
        {
            public float unk1;
            public uint unk2;
            public byte unk3;

            public DecoExtra(float unk1, uint unk2, byte unk3)
            {
                this.unk1 = unk1;
                this.unk2 = unk2;
                this.unk3 = unk3;
            }
        }

        /// <summary>
        /// Holds the halfwall form of the version-7 extra block: the indicator, optional hashes and
        /// two resource keys.
        /// </summary>
        public class HalfwallExtra
        {
            public uint hashIndicator;
            /// <summary>
            /// Has three entries when hashIndicator is 1 and is null when it is 0.
            /// </summary>
            public uint[] hashes;
            public ResourceKeyInstanceFirst objectDefinitionKey;
            public ResourceKeyInstanceFirst fenceKey;

            public HalfwallExtra(uint hashIndicator, uint[] hashes, ResourceKeyInstanceFirst objDef, ResourceKeyInstanceFirst fence)
            {
                this.hashIndicator = hashIndicator;
                this.hashes = hashes;
                this.objectDefinitionKey = objDef;
                this.fenceKey = fence;
            }
        }
    }
}
