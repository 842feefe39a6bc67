using System;
using System.Drawing;

namespace SeldaZa.Drawing
{
    /// <summary>
    /// Font size arithmetic. Scale is the arithmetic of ScaleFont/GetScaledSize in
    /// Sims4TrayImporter/src/Helpers/FontHelper.cs.
    /// </summary>
    public static class FontHelper
    {
        /// <summary>
        /// basefont scaled by percent. With round, the size is rounded to whole pixels at 96 DPI
        /// (8.25 pt × 1.5 = 16.5 px gives 16 px, 12 pt). Returns basefont itself when nothing
        /// changes, so a caller disposes the result only when it differs from basefont.
        /// </summary>
        public static Font Scale(Font basefont, float percent = 1f, bool round = true)
        {
            float size = Scale(basefont.Size, percent, round);
            return size != basefont.Size ? new Font(basefont.FontFamily, size, basefont.Style) : basefont;
        }

        /// <summary>The same arithmetic on a bare size in points.</summary>
        public static float Scale(float fontSize, float percent = 1f, bool round = true)
        {
            if (percent == 1.0f)
            {
                return fontSize;
            }
            if (round)
            {
                return (float)(Math.Round((fontSize * percent) / 0.75f) / 96.0 * 72.0);
            }
            return fontSize * percent;
        }

        /// <summary>size grown by step points.</summary>
        public static float Larger(this float size, float step = 1f)
        {
            return size + step;
        }
    }
}
