/*
 * Holds XML-based settings: search folders, a custom locale and install directory, and flags only
 * this assembly can set. GetFile returns the path in the first search folder holding the settings
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Sims4.GameInfo
{
    /// <summary>
    /// The xml settings loaded with game information.
    /// </summary>
    [Obsolete]
    public class XmlSettings
    {
        private const string fileName = "Sims4.GameInfo.Settings.xml";

        private List<string> searchLocations = null;

        public bool IsLoaded { get; internal set; }

        public string FileName { get { return fileName; } }

        public bool CanUseXmlSettings { get; internal set; }

        public bool NoGameCheck { get; internal set; }

        public List<string> SearchLocations
        {
            // Creates and keeps an empty list on first read, so callers can add to it directly.
            get { return searchLocations ?? (searchLocations = new List<string>()); }
            set { searchLocations = value; }
        }

        public string CustomLocale { get; set; }
        public string CustomInstallDir { get; set; }

        public string GetFile()
        {
            if (searchLocations?.Count > 0)
            {
                for (int i = 0; i < searchLocations.Count; i++)
                {
                    try
                    {
                        string path = Path.Combine(searchLocations[i], fileName);
                        if (File.Exists(path))
                            return path;
                    }
                    catch { }
                }
            }
            // Reached when the list is null or empty, or when each folder lacked the file or
            // threw.
            return fileName;
        }
    }
}
