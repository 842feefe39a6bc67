/*
 * Loads an XML file, trying a plain load first and then readers for UTF-8 and UTF-16 with
 * byte-order-mark detection. Only parse errors move on to the next attempt, and each message is
 * passed to the optional output callback.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Sims4.GameInfo.Helpers {
    internal static class XmlHelper {
        internal static XElement SafeLoadXml(string filename, Action<string> output = null) {
            try {
                return XElement.Load(filename);
            }
            catch (XmlException x) {
                output?.Invoke(x.Message);
            }
            Encoding[] encodings = { Encoding.UTF8, Encoding.Unicode };
            foreach (Encoding enc in encodings) {
                try {
                    using (StreamReader sr = new StreamReader(filename, enc, detectEncodingFromByteOrderMarks: true)) {
                        return XElement.Load(sr);
                    }
                }
                catch (XmlException x) {
                    output?.Invoke(x.Message);
                }
            }
            // Reached only when all three attempts failed with XmlException; other errors such as
            // a missing file propagate earlier.
            throw new InvalidDataException("Can't read file '" + filename + "'.");
        }
    }
}
