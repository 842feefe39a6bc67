/*
 * Formats whole-number amounts as currency text in a culture's currency pattern with no decimal
 * places, then replaces that culture's currency symbol with "§" or removes it and trims the spaces
 * left behind. When no culture is given, the current culture is used. FromSimoleon strips "§" and
 * parses what remains as a decimal.
 */
using Sims4.Localization;
using System;
using System.Globalization;

namespace Sims4TrayImporter.Helpers {
    public static class SimoleonCurrencyUtility {

        public static string ToSimoleon(long value, CultureInfo culture = null, bool hide_symbol = false) {
            if (culture == null) {
                culture = CultureInfo.CurrentCulture;
            }
            // In en-US, 1500 formats as "$1,500" under "C0" and becomes "§1,500", or "1,500" with
            // hide_symbol set.
            return value.ToString("C0", culture).Replace(culture.NumberFormat.CurrencySymbol, (hide_symbol ? "" : "§")).Trim();
        }

        public static string ToSimoleon(ulong value, CultureInfo culture = null, bool hide_symbol = false) {
            if (culture == null) {
                culture = CultureInfo.CurrentCulture;
            }
            return value.ToString("C0", culture).Replace(culture.NumberFormat.CurrencySymbol, (hide_symbol ? "" : "§")).Trim();
        }

        public static string ToSimoleon(decimal value, CultureInfo culture = null, bool hide_symbol = false) {
            if (culture == null) {
                culture = CultureInfo.CurrentCulture;
            }
            return value.ToString("C0", culture).Replace(culture.NumberFormat.CurrencySymbol, (hide_symbol ? "" : "§")).Trim();
        }

        public static decimal FromSimoleon(string value) {
            // decimal.Parse uses the current culture, so group separators such as the comma in
            // "1,500" must match that culture.
            return decimal.Parse(value.Replace("§", ""));
        }

    }
}
