/*
 * Orders ImportItem rows for the import dialog's list. Compare only decides the argument order
 * from the direction. CompareCore does the work: it places nulls, compares the field picked by the
 * mode and settles ties by LastModified. LoadContent sorts with Date and Descending, so the list
 * opens newest first.
 */
using Sims4.UserData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SharpCompress.Archives;

namespace Sims4TrayImporter.Dialogs
{
    partial class ImportItemsForm
    {
        /// <summary>
        /// Compares items by the chosen mode; Descending swaps the two arguments. Ties fall back to
        /// the item date in the same direction. The parameterless constructor sorts ascending.
        /// </summary>
        private class ImportItemSorter : Comparer<ImportItem>
        {
            private TrayItemSortMode sortmode;
            private ListSortDirection sortDirection;

            public ImportItemSorter()
            {

            }
            /// <summary>
            /// The direction keeps its default, Ascending, because that is the zero value of
            /// ListSortDirection.
            /// </summary>
            public ImportItemSorter(TrayItemSortMode sortmode)
            {
                this.sortmode = sortmode;
            }
            public ImportItemSorter(TrayItemSortMode sortmode, ListSortDirection sortDirection)
            {
                this.sortmode = sortmode;
                this.sortDirection = sortDirection;
            }

            public override int Compare(ImportItem x, ImportItem y)
            {
                if (this.sortDirection == ListSortDirection.Ascending)
                {
                    return CompareCore(x, y, this.sortmode);
                }
                else
                {
                    // Swapping the arguments rather than negating the result reverses the date
                    // tiebreak along with the main key.
                    return CompareCore(y, x, this.sortmode);
                }
            }

            private static int CompareCore(ImportItem x, ImportItem y, TrayItemSortMode sortmode)
            {
                // Null items sort after all others when ascending, and therefore first when
                // descending.
                if (x == null)
                {
                    if (y == null)
                    {
                        return 0;
                    }
                    // Only x is null here, so it goes after y.
                    return 1;
                }
                else if (y == null)
                {
                    return -1;
                }

                int result;
                switch (sortmode)
                {
                    // Description mode compares names.
                    case TrayItemSortMode.Description:
                        result = SeldaZa.IO.FilenameComparer.Comparer.Compare(x.Name, y.Name);
                        break;
                    case TrayItemSortMode.Creator:
                        result = SeldaZa.IO.FilenameComparer.Comparer.Compare(x.CreatorName, y.CreatorName);
                        break;
                    case TrayItemSortMode.Unique:
                        // Ids compare as numbers, so an Id of 9 sorts before 16.
                        result = x.Id.CompareTo(y.Id);
                        break;
                    case TrayItemSortMode.Date:
                        // Date returns at once, with no further tiebreak.
                        return x.LastModified.CompareTo(y.LastModified);
                    case TrayItemSortMode.Type:
                        // Enum values compare by their numeric value, so type 1 sorts before type
                        // 4.
                        result = x.Type.CompareTo(y.Type);
                        break;
                    // Any other mode compares the full source paths.
                    default:
                        result = SeldaZa.IO.FilenameComparer.Comparer.Compare(x.FileSource.FullPath, y.FileSource.FullPath);
                        break;
                }

                // Equal keys, such as two items with the same name, are ordered by LastModified in
                // the active direction.
                if (result == 0)
                {
                    return x.LastModified.CompareTo(y.LastModified);
                }
                return result;
            }
        }
    }
}
