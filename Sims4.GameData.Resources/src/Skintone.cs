using System.Collections.Generic;
using System.IO;
using System.Text;
using Sims4.GameData.Enums;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// Reads the textures of a skin tone (TONE, 0x0354796A): the skin textures (one before
    /// version 10, a byte-counted list of texture and bump map pairs from version 10) and the
    /// overlay textures per age and gender.
    /// </summary>
    public class Skintone
    {
        public struct TextureMaterial
        {
            public ulong TextureId;
            public ulong BumpMapId;
        }

        public Skintone(Stream stream)
        {
            using (var r = new BinaryReader(stream, Encoding.ASCII, true))
            {
                Version = r.ReadUInt32();
                if (Version >= 10)
                {
                    TextureMaterials = new TextureMaterial[r.ReadByte()];
                    for (var i = 0; i < TextureMaterials.Length; i++)
                    {
                        TextureMaterials[i].TextureId = r.ReadUInt64();
                        TextureMaterials[i].BumpMapId = r.ReadUInt64();
                        r.ReadBytes(12); // overlay multiplier, makeup opacities
                    }
                }
                else
                {
                    TextureMaterials = new[] { new TextureMaterial { TextureId = r.ReadUInt64() } };
                }

                var count = r.ReadUInt32();
                if (stream.CanSeek && count > (stream.Length - stream.Position) / 12)
                    throw new EndOfStreamException();
                OverlayTextures = new KeyValuePair<SimAgeGender, ulong>[count];
                for (var i = 0; i < count; i++)
                    OverlayTextures[i] = new KeyValuePair<SimAgeGender, ulong>((SimAgeGender)r.ReadUInt32(), r.ReadUInt64());
            }
        }

        public uint Version { get; private set; }
        public TextureMaterial[] TextureMaterials { get; private set; }
        public KeyValuePair<SimAgeGender, ulong>[] OverlayTextures { get; private set; }
    }
}
