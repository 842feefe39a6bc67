using System.Collections.Generic;
using System.Drawing;

namespace SeldaZa.Drawing
{
    /// <summary>
    /// Shared fonts, created once per family, size and style and kept for the life of the
    /// program. Callers must not dispose them.
    /// </summary>
    public static class FontCache
    {
        private static readonly Dictionary<(string family, float size, FontStyle style, GraphicsUnit unit), Font> fonts = new Dictionary<(string, float, FontStyle, GraphicsUnit), Font>();

        /// <summary>
        /// The system's code font (Consolas on Windows Vista and later, the generic monospace
        /// family elsewhere) at size × size_factor points.
        /// </summary>
        public static Font Monospace(float size, FontStyle? style = null, float size_factor = 1f)
        {
            string family = SeldaZaEnvironment.OSVersion.IsModernOS ? "Consolas" : FontFamily.GenericMonospace.Name;
            return Get(family, size * size_factor, style ?? FontStyle.Regular, GraphicsUnit.Point);
        }

        public static Font GenericMonospace(float size)
        {
            return Get(FontFamily.GenericMonospace.Name, size, FontStyle.Regular, GraphicsUnit.Point);
        }

        /// <summary>font in bold, same family, size and other styles.</summary>
        public static Font Bold(Font font)
        {
            return Get(font.FontFamily.Name, font.Size, font.Style | FontStyle.Bold, font.Unit);
        }

        private static Font Get(string family, float size, FontStyle style, GraphicsUnit unit)
        {
            var key = (family, size, style, unit);
            lock (fonts)
            {
                if (!fonts.TryGetValue(key, out Font font))
                {
                    font = new Font(family, size, style, unit);
                    fonts[key] = font;
                }
                return font;
            }
        }
    }
}
