using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace Sims4TrayImporter.Helpers
{
    static class XmlHelper
    {
        /// <summary>
        /// Carrega o arquivo Xml com opção para tentar a decodificação até que seja bem sucedido ou que nenhuma codificação funcione.
        /// </summary>
        /// <param name="filename">Nome do arquivo Xml.</param>
        /// <param name="output">Recebe as mensagens de erro de cada tentativa de leitura.</param>
        internal static XElement SafeLoadXml(string filename, Action<string> output = null)
        {
            try
            {
                // The first attempt lets XElement detect the encoding from the XML declaration or
                // byte order mark.
                return XElement.Load(filename);
            }
            catch (System.Xml.XmlException xe)
            {
                output?.Invoke(xe.Message);
            }

            var lstEncoding = new Encoding[]{
                    Encoding.UTF8,
                    Encoding.Unicode
                };
            // Each encoding is only a fallback; a byte order mark still overrides it because
            // detectEncodingFromByteOrderMarks is true.
            foreach (var encoding in lstEncoding)
            {
                try
                {
                    using (var sr = new StreamReader(filename, encoding, true))
                    {
                        return XElement.Load(sr);
                    }
                }
                catch (System.Xml.XmlException xe)
                {
                    // Only XML parse errors are collected; IO errors such as a missing file
                    // propagate at once.
                    output?.Invoke(xe.Message);
                }
            }
            // Raised only after every attempt has failed to parse.
            throw new InvalidDataException("Can't read file '" + filename + "'.");
        }
    }
}
