/*
 * Reads a versioned, little-endian binary region record from a stream into a RegionDescription,
 * accepting versions 7 through 11. Load reads fields in a fixed order and gates blocks on the
 * version read first. Fields a version lacks keep their default values, so callers must check
 * Version before trusting them. Versions 10 and 11 are read with the same layout.
 */
using System;
using System.IO;
using System.Text;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// Holds every field of one parsed record. Load is the only way shown to fill it, and the
    /// setters allow later edits.
    /// </summary>
    public class RegionDescription
    {
        /// <summary>
        /// Holds three floats in the order Load reads them: pitch, then yaw, then width.
        /// </summary>
        public struct CameraPosition
        {
            public CameraPosition(float pitch, float yaw, float width)
            {
                this.Pitch = pitch;
                this.Yaw = yaw;
                this.Width = width;
            }

            public float Pitch { get; }
            public float Yaw { get; }
            public float Width { get; }
        }

        /// <summary>
        /// Stores two raw bytes with no range check, so values such as hour 30 pass through
        /// unchanged.
        /// </summary>
        public struct TimeOfDay
        {
            public TimeOfDay(byte hour, byte minute)
            {
                this.Hour = hour;
                this.Minute = minute;
            }

            public byte Hour { get; }
            public byte Minute { get; }
        }

        /// <summary>
        /// This is the upper bound Load accepts. The lower bound of 7 is hard-coded in Load.
        /// </summary>
        public const uint CurrentVersion = 11;

        /// <summary>
        /// Only Load sets this, so it always reflects the layout that was actually parsed.
        /// </summary>
        public uint Version { get; private set; }

        public uint RegionNameKey { get; set; }

        public uint RegionDescKey { get; set; }

        public uint SimoleonPrice { get; set; }

        public uint MDevCategory { get; set; }

        public ulong RegionImageFileNameHash { get; set; }

        public ulong AbienceFileInstanceId { get; set; }

        public CameraPosition ThumbnailCamera { get; set; }

        public TimeOfDay ThumbnailTimeOfDay { get; set; }

        public ulong RegionThumbnailFileNameHash { get; set; }

        public ulong MapBackgroundFileNameHash { get; set; }

        public float LightRotationOffset { get; set; }

        public bool IsDestinationWorld { get; set; }

        public bool IsPlayerFacing { get; set; }

        /// <summary>
        /// Has five entries for version 8 and above, and one entry for version 7.
        /// </summary>
        public ulong[] ParallaxLayerImageFileNameHash { get; set; }

        public ulong OverlayImageFileNameHash { get; set; }

        public ulong ScalableUIFileNameHash { get; set; }

        /// <summary>
        /// Stays null below version 10. Otherwise its length comes from a one-byte count, from 0 to
        /// 255.
        /// </summary>
        public ulong[] HouseholdDescInstanceID { get; set; }

        static public RegionDescription Load(Stream stream)
        {
            RegionDescription description = new RegionDescription();
            // The reader leaves the caller's stream open (leaveOpen is true). The encoding has no
            // effect, since only numeric and boolean values are read.
            using (BinaryReader rinfo = new BinaryReader(stream, Encoding.Unicode, true))
            {
                uint version = rinfo.ReadUInt32();
                // A version outside 7 to 11 is rejected before any field is read.
                if(version < 7 || version > CurrentVersion)
                {
                    throw new InvalidDataException("Unknown version (" + version + ") of RegionDescription detected.");
                }

                description.Version = version;
                description.RegionNameKey = rinfo.ReadUInt32();
                description.RegionDescKey = rinfo.ReadUInt32();
                description.SimoleonPrice = rinfo.ReadUInt32();
                description.MDevCategory = rinfo.ReadUInt32();
                description.RegionImageFileNameHash = rinfo.ReadUInt64();
                // A version 7 record has no ambience id, so that field stays 0.
                if(version > 7)
                {
                    description.AbienceFileInstanceId = rinfo.ReadUInt64();
                }
                // C# evaluates arguments left to right, so the three reads land in pitch, yaw,
                // width order.
                description.ThumbnailCamera = new CameraPosition(rinfo.ReadSingle(), rinfo.ReadSingle(), rinfo.ReadSingle());
                description.ThumbnailTimeOfDay = new TimeOfDay(rinfo.ReadByte(), rinfo.ReadByte());
                description.RegionThumbnailFileNameHash = rinfo.ReadUInt64();
                // Version 7 skips this block and stores its single parallax hash right after the
                // thumbnail hash.
                if(version > 7)
                {
                    description.MapBackgroundFileNameHash = rinfo.ReadUInt64();
                    description.LightRotationOffset = rinfo.ReadSingle();
                    description.IsDestinationWorld = rinfo.ReadBoolean();
                    description.IsPlayerFacing = rinfo.ReadBoolean();
                    description.ParallaxLayerImageFileNameHash = new ulong[5];
                    description.ParallaxLayerImageFileNameHash[0] = rinfo.ReadUInt64();
                    description.ParallaxLayerImageFileNameHash[1] = rinfo.ReadUInt64();
                    description.ParallaxLayerImageFileNameHash[2] = rinfo.ReadUInt64();
                    description.ParallaxLayerImageFileNameHash[3] = rinfo.ReadUInt64();
                    description.ParallaxLayerImageFileNameHash[4] = rinfo.ReadUInt64();
                }
                else
                {
                    description.ParallaxLayerImageFileNameHash = new ulong[1];
                    description.ParallaxLayerImageFileNameHash[0] = rinfo.ReadUInt64();
                }
                // Version 7 ends after 58 bytes and versions 8 and 9 after 120. Version 10 adds a
                // hash and a count byte, so 3 households give 129 + 24 = 153 bytes.
                if(version > 7)
                {
                    description.OverlayImageFileNameHash = rinfo.ReadUInt64();
                    if (version > 9)
                    {
                        description.ScalableUIFileNameHash = rinfo.ReadUInt64();
                        byte count = rinfo.ReadByte();
                        description.HouseholdDescInstanceID = new ulong[count];
                        for (int i = 0; i < count; i++)
                        {
                            description.HouseholdDescInstanceID[i] = rinfo.ReadUInt64();
                        }
                    }
                }
            }

            // A truncated stream makes a read throw EndOfStreamException before this point.
            // Trailing bytes are left unread.
            return description;
        }
    }
}
