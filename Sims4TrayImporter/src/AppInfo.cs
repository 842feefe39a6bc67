using System;
using System.Globalization;
using System.Reflection;

namespace Sims4TrayImporter
{
    static class AppInfo
    {
        /// <summary>
        /// Returns the first T on this program's assembly, or default(T) when it has none.
        /// </summary>
        static T GetAttribute<T>()
        {
            // Only attributes applied to the assembly that contains AppInfo are searched. When
            // several exist, the first returned is used.
            var attribs = typeof(AppInfo).Assembly.GetCustomAttributes(typeof(T), false);
            if (attribs.Length == 0)
                return default(T);
            else
                return (T)attribs[0];
        }
        public static string Title
        {
            get
            {
                return "S4TI - Tray Importer -";
            }
        }

        public static Version Version
        {
            get
            {
                // Without a file version attribute the version is 1.0.0.0.
                var version = GetAttribute<AssemblyFileVersionAttribute>();
                if (version == null)
                    return new Version(1, 0, 0, 0);
                else
                    return new Version(version.Version);              
            }
        }

        /// <summary>
        /// Reads the date from the informational version split on '-'. Three parts use the third.
        /// Two parts use the second only when the text starts with a digit. The part is yyMMdd with
        /// "20" prepended, e.g. "1.2.3-beta-210315" gives 15 March 2021. A parse failure or any
        /// error gives null.
        /// </summary>
        public static DateTime? ReleaseDate
        {
            get
            {
                try
                {
                    var infoVersion = GetAttribute<AssemblyInformationalVersionAttribute>();
                    if (infoVersion != null)
                    {
                        string version = infoVersion.InformationalVersion;
                        if (!string.IsNullOrWhiteSpace(version))
                        {
                            string[] items = version.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                            string date;
                            switch (items.Length)
                            {
                                case 3: date = items[2]; break;
                                // A two-part text such as "1.2.3-210315" starts with a digit, so
                                // its second part is read as the date. FullVersion reads the same
                                // kind of text the opposite way and finds no label in it.
                                case 2: date = char.IsNumber(version[0]) ? items[1] : null; break;
                                default: date = null; break;
                            }

                            if (date != null)
                            {
                                DateTime d;
                                // Prepending "20" makes the two-digit year fit the yyyyMMdd
                                // pattern, so "210315" becomes "20210315". An impossible date such
                                // as "211345" fails to parse and falls through to null.
                                if (DateTime.TryParseExact("20" + date, "yyyyMMdd", CultureInfo.CurrentUICulture, DateTimeStyles.AssumeLocal, out d))
                                    return d;
                            }
                        }
                    }
                }
                catch { }
                // Reached when there is no attribute, the text is blank, the part count is neither
                // two nor three, the parse fails, or an exception is swallowed.
                return null;
            }
        }

        public static string FullVersion
        {
            get
            {           
                Version ver;
                var version = GetAttribute<AssemblyFileVersionAttribute>();
                if (version == null)
                    ver = new Version(1, 0, 0, 0);
                else
                    ver = new Version(version.Version);

                try
                {
                    var infoVersion = GetAttribute<AssemblyInformationalVersionAttribute>();
                    if (infoVersion != null)
                    {
                        string infoText = infoVersion.InformationalVersion;
                        if (!string.IsNullOrWhiteSpace(infoText))
                        {
                            string[] arr = infoText.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                            string r;
                            switch (arr.Length)
                            {
                                // In a three-part text the middle part is the release label, e.g.
                                // "beta" from "1.2.3-beta-210315".
                                case 3: r = arr[1]; break;
                                // A two-part text starting with a non-digit, such as "v1-rc",
                                // yields its second part "rc" as the label. One starting with a
                                // digit is treated as version-date and gives no label.
                                case 2: r = char.IsNumber(infoText[0]) ? null : arr[1]; break;
                                default: r = null; break;
                            }

                            if (!string.IsNullOrWhiteSpace(r))
                            {
                                return string.Format(ver.MinorRevision > 0 && ver.MinorRevision >= 100 ? "{0}-{1}{2}" : "{0}-{1}", ver.ToString(3), r, ver.MinorRevision);
                            }
                        }
                    }
                }
                catch { }

                if (ver.MinorRevision != 0)
                    return ver.ToString();
                else
                    return ver.ToString(3);
            }
        }

        public static string AppUri
        {
            get
            {
                // The update settings may point the program at another page (UpdatePageUri).
                var uri = Properties.UpdateSettings.Default.UpdatePageUri;
                // A null, empty or whitespace-only setting falls back to the built-in download
                // page address.
                return string.IsNullOrWhiteSpace(uri) ? "https://tray-importer.example/files/file/73-s/" : uri;
            }
        }

        public static string AppSupportUri
        {
            get
            {
                return "http://tray-importer.example/forums/forum/49-s/";
            }
        }
    }
}
