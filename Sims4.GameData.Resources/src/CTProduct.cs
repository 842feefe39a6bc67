/*
 * Holds the catalog product block shared by the CT product resources and reads it field by field
 * from a BinaryReader. Load(BinaryReader) rejects versions above 11. It then uses the version to
 * choose between the pack-id fields and two legacy bytes, and between 16-bit and 32-bit tag
 * indices. Because this is a struct, Load fills it in place only when called on a variable or
 * field, not on a copy.
 */
using Sims4.Common.Enums;
using Sims4.GameData.Component.Keys;
using System;
using System.IO;
using System.Text;

namespace Sims4.GameData.Resources
{
    public struct CTProduct
    {
        public uint versionCTProduct;
        public uint mNameKey;
        public uint mDescriptionKey;
        public uint mSimoleonPrice;
        public ulong mThumbnailHash;
        public uint mDevCategoryFlags;
        public ResourceKeyInstanceFirstArray mStyleKeySet;
        public GamePackID mPackID;
        public PackFlags mPackFlags;
        public byte[] mReserved_set_to_0;
        public byte unused2;
        public byte unused3;
        public uint[] tagsIndex;
        public ObjectTooltipTagItem[] mObjectTooltipTags;
        public uint mGameplayLockedDescriptionKey;
        public uint mGameplayUnlockedDescriptionKey;
        public ushort mSwatchColorsSortPriority;
        public ulong mVariantThumbImageHash;

        public struct ObjectTooltipTagItem
        {
            public ushort mLocalizedStringTag;
            public uint mValue;
        }

        public void Load(Stream stream)
        {
            // Unicode only affects character reads, which Load never makes. Passing true keeps the
            // caller's stream open.
            using (var reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                Load(reader);
            }
        }

        internal void Load(BinaryReader r)
        {
            versionCTProduct = r.ReadUInt32();
            // Versions 0 through 11 are accepted. A newer version stops parsing before any other
            // field is read.
            if (versionCTProduct > 11)
            {
                throw new Exception("Unknown version of CTProduct detected. Please update the template.");
            }
            mNameKey = r.ReadUInt32();
            mDescriptionKey = r.ReadUInt32();
            mSimoleonPrice = r.ReadUInt32();
            mThumbnailHash = r.ReadUInt64();
            mDevCategoryFlags = r.ReadUInt32();
            // Store resources into an array
            mStyleKeySet = new ResourceKeyInstanceFirstArray(r.ReadByte());
            // The style-key count is one byte. Each key is 16 bytes: a 64-bit value followed by
            // two 32-bit values, passed in that order to ResourceKeyInstanceFirst.
            for (int jj = 0; jj < mStyleKeySet.count; jj++)
            {
                mStyleKeySet.keys[jj] = new ResourceKeyInstanceFirst(r.ReadUInt64(), r.ReadUInt32(), r.ReadUInt32());
            }
            // From version 10 this section is a fixed 12 bytes (2 + 1 + 9). Before that it is one
            // byte, plus a second byte only when the first is nonzero.
            if (versionCTProduct >= 10)
            {
                mPackID = (GamePackID)r.ReadInt16();
                mPackFlags = (PackFlags)r.ReadByte();
                mReserved_set_to_0 = r.ReadBytes(9);
            }
            else
            {
                unused2 = r.ReadByte();
                if (unused2 > 0)
                {
                    unused3 = r.ReadByte();
                }
            }
            uint tagCount = r.ReadUInt32();
            // The check uses 2 bytes per tag, the narrower of the two stored widths.
            EnsureAvailable(r, tagCount, 2);
            tagsIndex = new uint[tagCount];
            if (versionCTProduct >= 11)
            {
                for (int j = 0; j < tagsIndex.Length; j++)
                    tagsIndex[j] = r.ReadUInt32();
            }
            else
            {
                for (int j = 0; j < tagsIndex.Length; j++)
                    tagsIndex[j] = r.ReadUInt16();
            }
            uint tooltipCount = r.ReadUInt32();
            // Each tooltip entry is 6 bytes: a 16-bit tag followed by a 32-bit value.
            EnsureAvailable(r, tooltipCount, 6);
            mObjectTooltipTags = new ObjectTooltipTagItem[tooltipCount];
            for (int j = 0; j < mObjectTooltipTags.Length; j++)
            {
                mObjectTooltipTags[j].mLocalizedStringTag = r.ReadUInt16();
                mObjectTooltipTags[j].mValue = r.ReadUInt32();
            }
            // These four trailing fields are read for every accepted version.
            mGameplayLockedDescriptionKey = r.ReadUInt32();
            mGameplayUnlockedDescriptionKey = r.ReadUInt32();
            mSwatchColorsSortPriority = r.ReadUInt16();
            mVariantThumbImageHash = r.ReadUInt64();
        }

        /// <summary>
        /// Throws EndOfStreamException when count times elementSize would overrun a seekable
        /// stream. Negative counts and non-seekable streams are not checked.
        /// </summary>
        private static void EnsureAvailable(BinaryReader reader, long count, int elementSize)
        {
            var s = reader.BaseStream;
            if (count > 0 && s.CanSeek && count > (s.Length - s.Position) / elementSize)
                throw new EndOfStreamException();
        }

    }
}
