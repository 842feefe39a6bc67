/*
 * Shows the required-packs form modally and passes this object to it, carrying the selected pack,
 * the flags and the ID list set by the caller.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    internal class RequiredPacksDialog
    {
        public string SelectedPack { get; set; }

        public bool IsCAS { get; set; }

        public bool IsBB { get; set; }

        public List<ulong> MtxIds { get; set; }

        #region Methods
        public DialogResult ShowDialog(IWin32Window owner)
        {
            // Both usings end when ShowDialog returns, disposing the SnapController first and then
            // the form.
            using (var form = new RequiredPacksForm2(this))
            using (new SnapController(form))
            return form.ShowDialog(owner);
        }
        #endregion
    }
}
