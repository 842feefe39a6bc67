/*
 * Parses a CAS preset record from a stream into flat properties plus sculpt, modifier and tag
 * arrays. The constructor hands off to Init, which reads fields strictly in file order. The
 * Version read first decides which optional fields exist: BodyFrameGender from 11, Species from 8,
 * BodySubType from 9, and the part-set block above 7. It also decides that sculpts and modifiers
 * carry a per-entry region below 9, and that tag values are 32 rather than 16 bits from 10. Each
 * array is preceded by a 32-bit count, which EnsureAvailable checks against the remaining bytes of
 * a seekable stream.
 */
using Sims4.GameData.Component.Keys;
using Sims4.GameData.Enums;
using System;
using System.IO;

namespace Sims4.GameData.Resources
{
    public class CASPreset
    {
        // Note: These are in some sort of bitfield order
        [Flags]
        public enum Archetypes : uint
        {
            /// <summary>
            /// Each archetype occupies its own bit, so several can be combined in one value. All
            /// sets every bit of the 32-bit field.
            /// </summary>
            None           = 0u,
            Caucasian      = 1u << 0,
            African        = 1u << 1,
            Asian          = 1u << 2,
            MiddleEastern  = 1u << 3,
            NativeEastern  = 1u << 4,
            All            = 0xFFFFFFFF
        }

        public enum SimRegion
        {
            /// <summary>
            /// FaceStart and FaceEnd share the values of Eyes and FullFace, bounding the face group
            /// at 0 to 12. Values 7, 11 and 13 have no name.
            /// </summary>
            FaceStart   = Eyes,
            Eyes        = 0,
            Nose        = 1,
            Mouth       = 2,
            Cheeks      = 3,
            Chin        = 4,
            Jaw         = 5,
            Forehead    = 6,
            Brows       = 8,
            Ears        = 9,
            Head        = 10,
            FullFace    = 12,
            FaceEnd     = 12,

            /// <summary>
            /// BodyStart and BodyEnd likewise bound the body group at 14 to 30, and All and Invalid
            /// sit just past it.
            /// </summary>
            BodyStart   = 14,
            Chest       = 14,
            UpperChest  = 15,
            Neck        = 16,
            Shoulders   = 17,
            UpperArm    = 18,
            LowerArm    = 19,
            Hands       = 20,
            Waist       = 21,
            Hips        = 22,
            Belly       = 23,
            Butt        = 24,
            Thighs      = 25,
            LowerLeg    = 26,
            Feet        = 27,
            Body        = 28,
            UpperBody   = 29,
            LowerBody   = 30,
            BodyEnd     = 30,
            All         = 31,
            Invalid     = 32
        }

        public uint Version { get; set; }
        public SimAgeGender AgeGender { get; set; }
        public uint BodyFrameGender { get; set; }
        public SimSpecies Species { get; set; }
        public SimRegion Region { get; set; }
        public uint BodySubType { get; set; }
        public Archetypes Archetype { get; set; }
        public float DisplayIndex { get; set; }
        public uint PresetNameKey { get; set; }
        public uint PresetDescKey { get; set; }

        /// <summary>
        /// Left null, not empty, when the stored count is zero or negative. The same holds for
        /// Modifiers and Tags.
        /// </summary>
        public Sculpt[] Sculpts { get; set; }
        public Modifier[] Modifiers { get; set; }

        /// <summary>
        /// The four physique values are read only when this flag is true; otherwise they stay at 0.
        /// </summary>
        public bool IsPhysiqueSet { get; set; }
        public float HeavyValue { get; set; }
        public float FitValue { get; set; }
        public float LeanValue { get; set; }
        public float BonyValue { get; set; }
        /// <summary>
        /// Present only in version 8 and later. Instance and BodyType are filled only when the flag
        /// is true.
        /// </summary>
        public bool IsPartSet { get; set; }
        public ulong Instance { get; set; }
        public uint BodyType { get; set; }
        public float ChanceForRandom { get; set; }
        public Tag[] Tags { get; set; }

        public struct Sculpt
        {
            public ulong Instance { get; set; }
            /// <summary>
            /// Read per entry only for versions before 9. Later versions leave it at 0, which is
            /// Eyes, and the same applies to Modifier.Region.
            /// </summary>
            public SimRegion Region { get; set; }
        }

        public struct Modifier
        {
            public ulong Instance { get; set; }
            public float Weight { get; set; }
            public SimRegion Region { get; set; }
        }

        public struct Tag
        {
            public TagCategory Category { get; set; }
            public Sims4.GameData.Enums.Tag TagValue { get; set; }
        }

        public CASPreset(Stream stream)
        {
            Init(stream);
        }

        void Init(Stream stream)
        {
            // No leaveOpen argument is given, so disposing the reader at the end of Init also
            // closes the caller's stream.
            using (var reader = new BinaryReader(stream))
            {
                var version = reader.ReadUInt32();
                Version = version;

                AgeGender = (SimAgeGender)reader.ReadUInt32();
                // The order of these optional reads matters. A version 8 file holds AgeGender,
                // Species, Region and Archetype in that order, with no BodyFrameGender or
                // BodySubType between them.
                if (version >= 11)
                    BodyFrameGender = reader.ReadUInt32();
                if (version >= 8)
                    Species = (SimSpecies)reader.ReadUInt32();

                Region = (SimRegion)reader.ReadUInt32();

                if (version >= 9)
                    BodySubType = reader.ReadUInt32();

                Archetype = (Archetypes)reader.ReadUInt32();

                DisplayIndex = reader.ReadSingle();
                PresetNameKey = reader.ReadUInt32();
                PresetDescKey = reader.ReadUInt32();

                int count;
                if ((count = reader.ReadInt32()) > 0)
                {
                    // The 8 bytes cover the Instance alone; the extra region word in old versions
                    // is not counted. This only rejects counts that cannot fit even at 8 bytes
                    // each.
                    EnsureAvailable(reader, count, 8);
                    Sculpts = new Sculpt[count];
                    for (int i = 0; i < count; i++)
                    {
                        Sculpts[i].Instance = reader.ReadUInt64();
                        if (version < 9)
                            Sculpts[i].Region = (SimRegion)reader.ReadUInt32();
                    }
                }

                if ((count = reader.ReadInt32()) > 0)
                {
                    // The 12 bytes per modifier cover Instance and Weight.
                    EnsureAvailable(reader, count, 12);
                    Modifiers = new Modifier[count];
                    for (int i = 0; i < count; i++)
                    {
                        Modifiers[i].Instance = reader.ReadUInt64();
                        Modifiers[i].Weight = reader.ReadSingle();
                        if (version < 9)
                            Modifiers[i].Region = (SimRegion)reader.ReadUInt32();
                    }
                }


                // The assignment inside the condition stores the flag and, in the same step,
                // decides whether the four physique floats follow.
                if (IsPhysiqueSet = reader.ReadBoolean())
                {
                    HeavyValue = reader.ReadSingle();
                    FitValue = reader.ReadSingle();
                    LeanValue = reader.ReadSingle();
                    BonyValue = reader.ReadSingle();
                }
                if (version > 7)
                {
                    if (IsPartSet = reader.ReadBoolean())
                    {
                        Instance = reader.ReadUInt64();
                        BodyType = reader.ReadUInt32();
                    }
                }

                // Read for every version, directly after the optional part-set block.
                ChanceForRandom = reader.ReadSingle();

                if ((count = reader.ReadInt32()) > 0)
                {
                    EnsureAvailable(reader, count, 4);
                    Tags = new Tag[count];
                    for (int i = 0; i < count; i++)
                    {
                        Tags[i].Category = (TagCategory)reader.ReadUInt16();
                        // Before version 10 the value is 16 bits, so each tag takes 4 bytes. From
                        // 10 on it takes 6 bytes, which still satisfies the 4-byte check above.
                        Tags[i].TagValue = (Sims4.GameData.Enums.Tag)(version < 10 ? reader.ReadUInt16() : reader.ReadUInt32());
                    }
                }
            }
        }

        /// <summary>
        /// A count of 3 at 8 bytes each throws when 23 bytes remain, because 23 / 8 = 2 and 3 &gt;
        /// 2.
        /// </summary>
        private static void EnsureAvailable(BinaryReader reader, long count, int elementSize)
        {
            var s = reader.BaseStream;
            if (count > 0 && s.CanSeek && count > (s.Length - s.Position) / elementSize)
                throw new EndOfStreamException();
        }
    }
}
