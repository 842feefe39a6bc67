/*
 * Reads the entry assembly's file-version and informational-version attributes and turns them into
 * display values: a numeric version, an optional release date and a version string with an
 * optional release-type tag. The informational version is split on '-' into at most three pieces.
 * With three pieces, the middle one is the type and the last is the date. With two pieces, the
 * second is the date when the text begins with a digit and the type otherwise. Any parsing
 * exception in the date or type step is swallowed and the plain value is used.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Sims4TrayImporter
{
    internal static class AppInfo
    {
        /// <summary>
        /// Returns the first attribute of type T declared directly on the entry assembly, or
        /// default(T), which is null for these attribute classes, when none is present.
        /// </summary>
        private static T GetAttribute<T>()
        {
            object[] vAttributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(T), false);

            if (vAttributes.Length == 0)
            {
                return default(T);
            }

            return (T)vAttributes[0];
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
                AssemblyFileVersionAttribute vVersion = GetAttribute<AssemblyFileVersionAttribute>();

                if (vVersion == null)
                {
                    return new Version(1, 0, 0, 0);
                }

                return new Version(vVersion.Version);
            }
        }

        public static DateTime? ReleaseDate
        {
            get
            {
                try
                {
                    AssemblyInformationalVersionAttribute vVersion = GetAttribute<AssemblyInformationalVersionAttribute>();
                    if (vVersion != null)
                    {
                        string vVersionText = vVersion.InformationalVersion;

                        if (!string.IsNullOrWhiteSpace(vVersionText))
                        {
                            // Removing empty entries means doubled or leading dashes do not create
                            // extra pieces, so the count below reflects only non-empty segments.
                            string[] vParts = vVersionText.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

                            string vDateText;

                            switch (vParts.Length)
                            {
                                case 3:
                                    vDateText = vParts[2];
                                    break;

                                case 2:
                                    // This tests the first character of the whole text, not of a
                                    // piece: "1.2.3-xxxxxx" yields a date piece, while
                                    // "beta-xxxxxx" yields none.
                                    if (char.IsNumber(vVersionText[0]))
                                    {
                                        vDateText = vParts[1];
                                    }
                                    else
                                    {
                                        vDateText = null;
                                    }
                                    break;

                                default:
                                    vDateText = null;
                                    break;
                            }

                            // The date piece is expected as yyMMdd; prefixing "20" makes a
                            // six-digit "yyMMdd" into "20yyMMdd" for the yyyyMMdd pattern, and
                            // text that does not match gives null.
                            if (vDateText != null && DateTime.TryParseExact("20" + vDateText, "yyyyMMdd", CultureInfo.CurrentUICulture, DateTimeStyles.AssumeLocal, out DateTime releaseDate))
                            {
                                return releaseDate;
                            }
                        }
                    }
                }
                catch
                {
                }

                return null;
            }
        }

        public static string FullVersion
        {
            get
            {
                // The base version is worked out here the same way as in the Version property,
                // outside the try, so it is still available for the fallback at the end.
                Version vVersion;
                {
                    AssemblyFileVersionAttribute vVersionAttribute = GetAttribute<AssemblyFileVersionAttribute>();

                    if (vVersionAttribute == null)
                    {
                        vVersion = new Version(1, 0, 0, 0);
                    }
                    else
                    {
                        vVersion = new Version(vVersionAttribute.Version);
                    }
                }

                try
                {
                    AssemblyInformationalVersionAttribute vVersionAttribute = GetAttribute<AssemblyInformationalVersionAttribute>();
                    if (vVersionAttribute != null)
                    {
                        string vVersionText = vVersionAttribute.InformationalVersion;

                        if (!string.IsNullOrWhiteSpace(vVersionText))
                        {
                            string[] vParts = vVersionText.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

                            string vType;

                            switch (vParts.Length)
                            {
                                case 3:
                                    vType = vParts[1];
                                    break;

                                case 2:
                                    // A leading digit means the second piece is a date rather than
                                    // a type, so no type tag is added.
                                    if (char.IsNumber(vVersionText[0]))
                                    {
                                        vType = null;
                                    }
                                    else
                                    {
                                        vType = vParts[1];
                                    }
                                    break;

                                default:
                                    vType = null;
                                    break;
                            }

                            if (!string.IsNullOrWhiteSpace(vType))
                            {
                                string vMask;
                                if (vVersion.MinorRevision > 0 && vVersion.MinorRevision >= 100)
                                {
                                    vMask = "{0}-{1}{2}";
                                }
                                else
                                {
                                    vMask = "{0}-{1}";
                                }

                                return string.Format(vMask, vVersion.ToString(3), vType, vVersion.MinorRevision);
                            }
                        }
                    }
                }
                catch
                {
                }

                if (vVersion.MinorRevision != 0)
                {
                    return vVersion.ToString();
                }

                return vVersion.ToString(3);
            }
        }

        public static string AppUri
        {
            get
            {
                return "http://fansite.example/files/file/73-s/";
            }
        }

        public static string AppSupportUri
        {
            get
            {
                return "http://fansite.example/forums/forum/49-s/";
            }
        }
    }
}
