/*
 * Holds the settings and results for exporting a tray item with its custom content, and shows an
 * ExportWithCCForm that is handed this object. The archive, lookbook and compression settings live
 * in static fields, while the tray item, file lists, references and AutoSave belong to each
 * instance.
 */
using Sims4TrayImporter.CCTracking;
using System.Windows.Forms;
using Sims4.UserData;
using System.IO.Compression;

namespace Sims4TrayImporter.Dialogs
{
    class ExportWithCCDlg
    {
        public TrayItem TrayItem { get; set; }
        public string[] Filenames{ get; internal set; }
        public FileSource[] FileSources { get; internal set; }



        /// <summary>
        /// Because this field is static, a value set through one dialog is shared by every instance
        /// and carries over to the next dialog.
        /// </summary>
        private static bool createSeparateArchive;
        public bool CreateSeparateArchives { get => createSeparateArchive; internal set => createSeparateArchive = value; }


        public ResourceKeyRef[] References { get; internal set; }


        private static bool createLookBook;
        public bool CreateLookBook { get => createLookBook; internal set => createLookBook = value; }


        private static LookbookOptions lookBookOptions;
        public LookbookOptions LookBookOptions { get => lookBookOptions; internal set => lookBookOptions = value; }


        private static LookBookFormat lookBookFormat;
        public LookBookFormat LookBookFormat { get => lookBookFormat; internal set => lookBookFormat = value; }


        private static CompressionLevel compressionLevel;
        public CompressionLevel CompressionLevel { get => compressionLevel; internal set => compressionLevel = value; }



        public bool AutoSave { get; set; }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            // The form and the SnapController are both disposed when the using block ends, after
            // the modal dialog closes.
            using (var form = new ExportWithCCForm(this))
            using (new SnapController(form))
            {

                var res = form.ShowDialog(owner);
                // On any result other than OK, callers see an empty Filenames array rather than
                // null or a partial list.
                if (res != DialogResult.OK)
                {
                    Filenames = new string[0];
                }
                return res;
            }

        }
    }
}
