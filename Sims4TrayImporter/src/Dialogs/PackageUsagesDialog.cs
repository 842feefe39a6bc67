/*
 * Carries the inputs of the package usages window and shows it modally. PackageUsagesForm gets
 * this object to read the caches and both selection getters, and a SnapController is attached to
 * the form and disposed when the dialog returns.
 */
using System;
using System.Windows.Forms;
using Sims4.UserData;
using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Dialogs.Controls;

namespace Sims4TrayImporter.Dialogs
{
    internal class PackageUsagesDialog
    {
        /// <summary>
        /// The library's item caches: the form scans DisplayedItemsCache (visible) or LoadedItemsCache (all).
        /// </summary>
        public ContentListCommonCache TrayItems { get; set; }

        public Func<TrayItem[]> SelectedItemsGetter { get; set; }

        public Func<TrayItem> SelectedItemGetter { get; set; }

        #region Methods
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var form = new PackageUsagesForm(this))
            using (new SnapController(form))
            return form.ShowDialog(owner);
        }
        #endregion
    }
}
