using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace SeldaZa.Text
{
    public static class StringTools
    {
        /// <summary>
        /// The first character in upper case (current culture), the rest unchanged; for example
        /// "français" gives "Français".
        /// </summary>
        public static string FirstLetterToUpper(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return char.ToUpper(text[0], CultureInfo.CurrentCulture) + text.Substring(1);
        }

        /// <summary>
        /// Removes every trailing occurrence of any of the given endings, like
        /// string.TrimEnd(char[]) does for characters: "1.0.0" with ".0" gives "1".
        /// </summary>
        public static string TrimEnd(this string text, string[] trimStrings)
        {
            if (string.IsNullOrEmpty(text) || trimStrings == null || trimStrings.Length == 0)
            {
                return text;
            }
            bool trimmed;
            do
            {
                trimmed = false;
                foreach (string end in trimStrings)
                {
                    if (!string.IsNullOrEmpty(end) && text.EndsWith(end, StringComparison.Ordinal))
                    {
                        text = text.Substring(0, text.Length - end.Length);
                        trimmed = true;
                    }
                }
            }
            while (trimmed && text.Length > 0);
            return text;
        }

        /// <summary>
        /// Removes accents and other combining marks: "icônes" gives "icones".
        /// </summary>
        public static string NormalizeDiacritics(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            string decomposed = text.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder(decomposed.Length);
            foreach (char c in decomposed)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(c);
                }
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Fits each line of a message into maxWidth pixels of the message box font. Longer lines
        /// are broken after a space or a path separator (or anywhere, for a single long word), or,
        /// with ellipsis, cut and ended with "...". Line breaks already in the text are kept.
        /// </summary>
        public static string AdjustString(this string text, int maxWidth, bool ellipsis)
        {
            if (string.IsNullOrEmpty(text) || maxWidth <= 0)
            {
                return text;
            }
            try
            {
                Font font = SystemFonts.MessageBoxFont ?? Control.DefaultFont;
                string newLine = text.Contains("\r\n") ? "\r\n" : "\n";
                string[] lines = text.Replace("\r\n", "\n").Split('\n');
                StringBuilder result = new StringBuilder(text.Length + 16);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0)
                    {
                        result.Append(newLine);
                    }
                    string line = lines[i];
                    if (Measure(line, font) <= maxWidth)
                    {
                        result.Append(line);
                    }
                    else if (ellipsis)
                    {
                        int length = line.Length;
                        while (length > 0 && Measure(line.Substring(0, length) + "...", font) > maxWidth)
                        {
                            length--;
                        }
                        result.Append(line, 0, length).Append("...");
                    }
                    else
                    {
                        WrapLine(result, line, font, maxWidth, newLine);
                    }
                }
                return result.ToString();
            }
            catch
            {
                return text;
            }
        }

        private static void WrapLine(StringBuilder result, string line, Font font, int maxWidth, string newLine)
        {
            int start = 0;
            while (start < line.Length)
            {
                // The longest piece from start that fits, preferring to end after a break character.
                int fit = start + 1;
                while (fit < line.Length && Measure(line.Substring(start, fit + 1 - start), font) <= maxWidth)
                {
                    fit++;
                }
                int end = fit;
                if (fit < line.Length)
                {
                    int brk = line.LastIndexOfAny(new[] { ' ', '\\', '/' }, fit - 1, fit - start);
                    if (brk >= start && brk + 1 > start)
                    {
                        end = brk + 1;
                    }
                }
                result.Append(line, start, end - start);
                start = end;
                if (start < line.Length)
                {
                    result.Append(newLine);
                }
            }
        }

        private static int Measure(string text, Font font)
        {
            return TextRenderer.MeasureText(text, font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine).Width;
        }
    }
}
