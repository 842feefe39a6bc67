/*
 * Makes a larger font for instruction text. On OS versions flagged as modern it uses Segoe UI at
 * the scaled size and base style; otherwise, or if that throws, it scales the base font.
 */
using System.Drawing;
using System.Drawing.Text;

using SeldaZa;
using SeldaZa.Drawing;

namespace Sims4TrayImporter.Themes
{
    internal class ControlFonts
    {
        public static Font GetInstructionFont(Font baseFont, float scale = 1.3666f)
        {
            try
            {
                if (SeldaZaEnvironment.OSVersion.IsModernOS)
                {
                    return new Font("Segoe UI", FontHelper.Scale(baseFont.Size, scale, true), baseFont.Style);
                }
            }
            catch
            {
            }
            return FontHelper.Scale(baseFont, scale, true);
        }
    }
}
