/*
 * Saves and restores the Collapsed state of each group in lvFileList: StoreGroupStates returns one
 * name-and-flag entry per group, and passing that array to RestoreGroupStates reapplies the flags
 * by group name.
 */
using System.Linq;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
    partial class CCFileView
    {
        private CCFileView.StoredGroupState[] StoreGroupStates(System.Windows.Forms.ListView listView)
        {
            var grps = this.lvFileList.Groups;
            if (grps == null)
            {
                return null;
            }

            // Each entry pairs the group's name with whether it currently has the Collapsed state,
            // in collection order.
            return grps.OfType<System.Windows.Forms.ListViewGroup>()
                .Select(k => new CCFileView.StoredGroupState(k.Name, k.HasGroupStates(SeldaZa.Windows.Forms.ListViewGroupExtensions.ListViewGroupState.Collapsed))).ToArray();
        }

        private void RestoreGroupStates(System.Windows.Forms.ListView listView, params CCFileView.StoredGroupState[] storedGroupStates)
        {
            try
            {
                listView.BeginUpdate();
                foreach (var item in storedGroupStates)
                {
                    // Groups are matched by name; an entry whose group no longer exists is
                    // skipped, and groups without an entry keep their current state.
                    var grp = this.lvFileList.Groups[item.Name];
                    if (grp == null) { continue; }

                    grp.SetGroupState(SeldaZa.Windows.Forms.ListViewGroupExtensions.ListViewGroupState.Collapsed, item.IsCollapsed);
                }
            }
            finally
            {
                // EndUpdate sits in finally so painting resumes even if applying a state throws.
                listView.EndUpdate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
