using System.Collections.Generic;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// Holds the files to import and, after ShowDialog, the ids of the items that were installed.
    /// </summary>
    internal class ImportItemsDialog
    {
        private readonly List<string> _fileNames;

        public ImportItemsDialog(string[] fileNames)
        {
            _fileNames = new List<string>(fileNames ?? new string[0]);
        }

        public IReadOnlyList<string> FileNames => _fileNames;

        public List<ulong> InstalledItems { get; } = new List<ulong>();

        public void AddFileNames(string[] fileNames)
        {
            _fileNames.AddRange(fileNames);
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var form = new ImportItemsForm(this))
            using (new SnapController(form))
            {
                return form.ShowDialog(owner);
            }
        }
    }
}
