using System;
using System.Globalization;

namespace SeldaZa.IO
{
    [Flags]
    public enum FileSizeConverterOptions
    {
        None = 0,
        /// <summary>Decimal units: 1 kB = 1000 bytes.</summary>
        Si = 1,
        /// <summary>Binary units named the IEC way: KiB, MiB, ...</summary>
        IEC_KIB = 2,
        /// <summary>Two decimals instead of one.</summary>
        Fraction = 4,
        /// <summary>Drops zeros at the end of the decimals: "2.50" gives "2.5", "3.0" gives "3".</summary>
        TrimTrailingZeroes = 8,
        /// <summary>Whole units, rounded to the nearest one.</summary>
        RoundNearestUnit = 16,
        /// <summary>A space between the number and the unit.</summary>
        AddSpace = 32,
        /// <summary>The size stays in bytes, with group separators, and is not scaled.</summary>
        KeepUnitBytes = 64,
    }

    /// <summary>
    /// Turns a byte count into a short text such as "1.5MB" or "12 KiB".
    /// </summary>
    public static class FileSizeConverter
    {
        /// <summary>
        /// The smallest unit a size is shown in. B and its other spellings start at bytes and let
        /// the size climb to the largest unit it reaches.
        /// </summary>
        public enum ByteUnit
        {
            B = 0,
            Byte = B,
            Auto = B,
            Default = B,
            Unknown = B,
            KB = 1,
            MB = 2,
            GB = 3,
            TB = 4,
            PB = 5,
            EB = 6,
        }

        private static readonly string[] binaryNames = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
        private static readonly string[] siNames = { "B", "kB", "MB", "GB", "TB", "PB", "EB" };
        private static readonly string[] iecNames = { "B", "KiB", "MiB", "GiB", "TiB", "PiB", "EiB" };

        /// <summary>
        /// size bytes in the largest unit (not below unit) where the number is at least 1.
        /// unitNames, when given, replace the unit names by position (bytes, kilo, mega, ...); a
        /// name holding "{0}" is used as the format of the whole text instead.
        /// </summary>
        public static string ToString(long size, ByteUnit unit, FileSizeConverterOptions options = FileSizeConverterOptions.None, params string[] unitNames)
        {
            bool si = (options & FileSizeConverterOptions.Si) != 0;
            double unitBase = si ? 1000d : 1024d;
            string[] defaultNames = si ? siNames : (options & FileSizeConverterOptions.IEC_KIB) != 0 ? iecNames : binaryNames;

            int index = 0;
            double value = size;
            if ((options & FileSizeConverterOptions.KeepUnitBytes) == 0)
            {
                int minimum = Math.Max(0, Math.Min((int)unit, defaultNames.Length - 1));
                for (; index < minimum; index++)
                {
                    value /= unitBase;
                }
                while (Math.Abs(value) >= unitBase && index < defaultNames.Length - 1)
                {
                    value /= unitBase;
                    index++;
                }
            }

            string number;
            if (index == 0 || (options & FileSizeConverterOptions.RoundNearestUnit) != 0)
            {
                number = Math.Round(value, MidpointRounding.AwayFromZero).ToString("N0", CultureInfo.CurrentCulture);
            }
            else
            {
                number = value.ToString((options & FileSizeConverterOptions.Fraction) != 0 ? "N2" : "N1", CultureInfo.CurrentCulture);
                if ((options & FileSizeConverterOptions.TrimTrailingZeroes) != 0)
                {
                    string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    if (number.Contains(separator))
                    {
                        number = number.TrimEnd('0');
                        if (number.EndsWith(separator, StringComparison.Ordinal))
                        {
                            number = number.Substring(0, number.Length - separator.Length);
                        }
                    }
                }
            }

            string name = unitNames != null && index < unitNames.Length && !string.IsNullOrEmpty(unitNames[index]) ? unitNames[index] : defaultNames[index];
            if (name.Contains("{0}"))
            {
                return string.Format(CultureInfo.CurrentCulture, name, number);
            }
            return (options & FileSizeConverterOptions.AddSpace) != 0 ? number + " " + name : number + name;
        }
    }
}
