using System;
using System.Drawing;

namespace SeldaZa.Drawing
{
    public static class ColorMixer
    {
        /// <summary>
        /// The color amount of the way from color1 to color2 (0 gives color1, 1 gives color2),
        /// alpha included.
        /// </summary>
        public static Color Mix(Color color1, Color color2, float amount)
        {
            amount = Math.Max(0f, Math.Min(1f, amount));
            int Lerp(int a, int b) => (int)Math.Round(a + (b - a) * amount);
            return Color.FromArgb(Lerp(color1.A, color2.A), Lerp(color1.R, color2.R), Lerp(color1.G, color2.G), Lerp(color1.B, color2.B));
        }
    }
}
