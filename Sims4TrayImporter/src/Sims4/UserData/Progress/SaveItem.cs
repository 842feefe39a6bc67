using System;
using System.Collections.Generic;
using System.Drawing;
using DRASANEX.Sims4.Persistence.FileSerialization;
using static Sims4.GameData.Package;

namespace Sims4.UserData.Progress
{
    /// <summary>
    /// Represents a neighborhood in the listview
    /// </summary>
    class SaveItem
    {
        /// <summary>
        /// Filename of the save file
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Name of the Neighborhood
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Text to display under the Neighborhood in the list
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// (Small) image of the Neighborhood
        /// </summary>
        public Image Image { get; set; }
        
        /// <summary>
        /// Datestamp of the save, not to confuse with savedate
        /// </summary>
        public DateTime Datestamp { get; set; }

        /// <summary>
        /// Raw data of the save
        /// </summary>
        public byte[] SaveGameDataBytes { get; set; }
        
        /// <summary>
        /// File data of the save, not to confuse with savedata
        /// </summary>
        public SaveGameData SaveGameData { get; set; }
        
        /// <summary>
        /// Savedata (important) of the save
        /// </summary>
        public SaveSlotData SaveSlotData { get; set; }

        /// <summary>
        /// Account data of the save
        /// </summary>
        public AccountData AccountData { get; set; }

        /// <summary>
        /// Choosen Household in the Neighborhood
        /// </summary>
        public HouseholdData ActiveHousehold { get; set; }

        /// <summary>
        /// Store to which place anything modified has to be returned
        /// </summary>
        public List<NeighborhoodUpdate> UpdateResources { get; set; }

        /// <summary>
        /// Groups the pending resource changes for one neighborhood, so they can be written back to
        /// that place.
        /// </summary>
        public class NeighborhoodUpdate
        {
            /// <summary>
            /// Identifies which neighborhood these Files belong to.
            /// </summary>
            public ulong NeighborhoodId { get; set; }
            public List<UpdateEntry> Files { get; set; }
        }

        /// <summary>
        /// One resource to write back, keyed by Type and Instance.
        /// </summary>
        public class UpdateEntry
        {
            /// <summary>
            /// Data is kept by reference, not copied; compressionType tells how Data is meant to be
            /// stored and defaults to uncompressed.
            /// </summary>
            public UpdateEntry(uint type, ulong instance, byte[] data, CompressionType compressionType = CompressionType.Uncompressed)
            {
                Type = type;
                Instance = instance;
                Data = data;
                CompressionType = compressionType;
            }

            public uint Type { get; set; }
            public ulong Instance { get; set; }
            public byte[] Data { get; set; }
            public CompressionType CompressionType { get; set; }
        }
    }
}
