using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// The renderers' error texts come from the WinForms string resources, as System.Windows.Forms.SR
    /// (internal) reads them. Where the runtime has no such resources (Mono), the resource name is
    /// the text.
    /// </summary>
    internal static class SR
    {
        private static readonly ResourceManager resources = new ResourceManager("System.Windows.Forms", typeof(Form).Assembly);

        public static string GetString(string name)
        {
            try
            {
                return resources.GetString(name, CultureInfo.CurrentUICulture) ?? name;
            }
            catch (MissingManifestResourceException)
            {
                return name;
            }
        }

        public static string GetStringFormat(string name, params object[] args)
        {
            string format = GetString(name);
            return format == name ? name : string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
