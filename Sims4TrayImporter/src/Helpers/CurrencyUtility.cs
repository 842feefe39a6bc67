/*
 * Formats whole-number amounts with the culture's currency pattern and swaps its currency symbol
 * for §, or drops it, and parses such strings back to decimal. The three ToSimoleon overloads
 * share one body for different numeric types.
 */
using System;
using System.Globalization;

namespace Sims4TrayImporter.Helpers
{
    public static class CurrencyUtility
    {
        public static string ToSimoleon(long value, CultureInfo culture = null, bool hide_symbol = false)
        {
            if (culture == null)
                culture = CultureInfo.CurrentCulture;

            // C0 rounds to no decimal places, so 1234 in en-US first becomes $1,234 and then
            // §1,234. Trim removes the space some cultures put between the number and the symbol,
            // which is left behind when the symbol is removed.
            return value.ToString("C0", culture)
                .Replace(culture.NumberFormat.CurrencySymbol, hide_symbol ? "" : "§")
                .Trim();
        }

        public static string ToSimoleon(ulong value, CultureInfo culture = null, bool hide_symbol = false)
        {
            if (culture == null)
                culture = CultureInfo.CurrentCulture;

            return value.ToString("C0", culture)
                .Replace(culture.NumberFormat.CurrencySymbol, hide_symbol ? "" : "§")
                .Trim();
        }

        public static string ToSimoleon(decimal value, CultureInfo culture = null, bool hide_symbol = false)
        {
            if (culture == null)
                culture = CultureInfo.CurrentCulture;

            return value.ToString("C0", culture)
                .Replace(culture.NumberFormat.CurrencySymbol, hide_symbol ? "" : "§")
                .Trim();
        }

        public static decimal FromSimoleon(string value)
        {
            // Only § is stripped, and decimal.Parse then reads the rest with the current culture,
            // so a string formatted under another culture may not parse back.
            return decimal.Parse(value.Replace("§", ""));
        }
    }
}
