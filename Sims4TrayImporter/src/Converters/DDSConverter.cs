/*
 * Turns a DDSFile, or a Stream loaded as one, into its image at index 0 when the requested target
 * type can hold an Image; any other input or target type yields null.
 */
using Sims4.GameData.Resources;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace Sims4TrayImporter.Converters
{
    class DDSConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            var dds = value as DDSFile;

            if (dds == null)
            {
                var stream = value as Stream;

                if (stream != null)
                    dds = DDSFile.LoadFrom(stream);
                else
                    return null;
            }

            if (targetType.IsAssignableFrom(typeof(Image)))
                return dds.GetImage(0);

            return null;
        }
    }
}
