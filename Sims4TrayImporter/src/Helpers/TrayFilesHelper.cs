/*
 * Opens Explorer on the files that belong to tray items, or moves those files to the recycle bin.
 * Each public method gathers paths through TrayItem.GetFiles, passing false when browsing and true
 * when deleting. Browsing selects the files inside the game's user-data Tray folder when at least
 * one of them exists, and otherwise it just opens that folder. Deleting first drops the entries
 * that GetFiles flags as thumbnails, then sends the remaining paths to
 * FileOperations.MoveToRecycleBin.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SeldaZa.IOShell;
using Sims4.UserData;

namespace Sims4TrayImporter.Helpers
{
    public static class TrayFilesHelper
    {
        public static void BrowseItem(TrayItem trayItem, bool checkExists)
        {
            BrowseFiles(trayItem.GetFiles(null, out bool hasThumb, out int[] indexOfThumbFiles, false), checkExists);
        }

        /// <param name="trayItems">Only TrayItem paths will be browsed</param>
        public static void BrowseItems(TrayItem[] trayItems, bool checkExists)
        {
            List<string> files = new List<string>();
            foreach (TrayItem item in trayItems)
            {
                // Paths from all items are joined in item order, so a path that two items share
                // appears twice in the list.
                files.AddRange(item.GetFiles(null, out bool hasThumb, out int[] indexOfThumbFiles, false));
            }
            BrowseFiles(files.ToArray(), checkExists);
        }

        private static void BrowseFiles(string[] filenames, bool checkExists)
        {
            // justPath turns true as soon as any single path exists on disk. The whole list is
            // still passed on for selection, including paths that are missing.
            bool justPath = false;

            if (filenames != null)
                foreach (string filename in filenames)
                {
                    if (justPath == false && File.Exists(filename))
                    {
                        justPath = true;
                        break;
                    }
                }

            if (justPath)
                Browse.OpenFolderAndSelectFiles(Sims4.GameInfo.GameInstallation.UserDataTrayDir, filenames);
            else
                Browse.OpenFolder(Sims4.GameInfo.GameInstallation.UserDataTrayDir);
        }

        public static bool DeleteItem(TrayItem trayItem, bool recybleBin = true)
        {
            string[] filenames = trayItem.GetFiles(null, out bool hasThumb, out int[] indexOfThumbFiles, true);
            string[] files;
            if (hasThumb)
            {
                // The result is sized by subtracting the thumbnail count, which assumes the
                // indices are distinct and within range. Example: five paths with thumbnails at
                // {1, 3} give a three-slot array holding entries 0, 2 and 4.
                files = new string[filenames.Length - indexOfThumbFiles.Length];
                int removeIndex = 0;
                for (int i = 0; i < filenames.Length; i++)
                {
                    if (!indexOfThumbFiles.Contains(i))
                        files[removeIndex++] = filenames[i];
                }
            }
            else
                files = filenames;

            return DeleteFiles(files, recybleBin);
        }

        /// <param name="trayItems">Only TrayItem paths will be deleted assuming the thumbnails are exclusively assigned to one or zero items</param>
        public static bool DeleteItems(TrayItem[] trayItems, bool recybleBin = true)
        {
            bool delSuccess = false;
            List<string> finalFiles = new List<string>(5);
            foreach (TrayItem item in trayItems)
            {
                var filenames = item.GetFiles(null, out bool hasThumb, out int[] indexOfThumbFiles, true);
                string[] files;

                if (hasThumb)
                {
                    files = new string[filenames.Length - indexOfThumbFiles.Length];
                    int removeIndex = 0;
                    for (int i = 0; i < filenames.Length; i++)
                    {
                        if (!indexOfThumbFiles.Contains(i))
                            files[removeIndex++] = filenames[i];
                    }
                }
                else
                    files = filenames;

                finalFiles.AddRange(files);
            }

            // When no paths were collected, for example from an empty item array, nothing is sent
            // to the recycle bin and the method returns false.
            if (finalFiles.Count > 0 && DeleteFiles(finalFiles.ToArray(), recybleBin))
                delSuccess = true;
            
            return delSuccess;
        }

        private static bool DeleteFiles(string[] filenames, bool recybleBin = true)
        {
            return FileOperations.MoveToRecycleBin(filenames);
        }
    }
}
