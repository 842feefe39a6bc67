/*
 * Shows the conflict-finding form either modally, returning its result, or modelessly, returning
 * None. A single modeless request first looks for an open form of that type and brings it forward
 * instead of creating another. When an owner is given, the form is centred on it.
 */
using Sims4TrayImporter.Dialogs.Controls;
using System.Linq;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    internal class FindConflictsDialog
    {
        public DialogResult ShowDialog(IWin32Window owner, bool showModal = true, bool allowMultiple = false)
        {
            // The reuse check is skipped for modal calls, so a modal call opens a new form even
            // when one is already open.
            if (!(showModal || allowMultiple))
            {
                var openForm = Application.OpenForms.OfType<FindConflictsForm>().FirstOrDefault();

                if (openForm != null)
                {
                    openForm.BringToFront();

                    return DialogResult.None;
                }
            }

            var form = new FindConflictsForm()
            {
                ShowIcon = false,
                StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent
            };

            if (showModal)
                return form.ShowDialog(owner);

            form.Show(owner);

            return DialogResult.None;
        }
    }
}
