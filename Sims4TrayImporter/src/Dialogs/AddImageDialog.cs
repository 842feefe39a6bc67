/*
 * Keeps the state that an image-picking form works on: a lazily created list of tray image
 * collections, plus a selected index and size. ShowDialog shows that form modally, with this
 * object passed to it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    internal class AddImageDialog
    {
        private List<TrayImageCollection> _images;

        public DialogResult ShowDialog(IWin32Window owner)
        {
            // The form and the SnapController are both disposed when the modal call returns, even
            // if it throws.
            using (var form = new AddImageForm(this))
            using (new SnapController(form))
            {
                return form.ShowDialog(owner);
            }
        }

        public List<TrayImageCollection> Images
        {
            get
            {
                if (_images == null)
                    _images = new List<TrayImageCollection>();

                return _images;
            }
        }

        public int SelectedIndex { get; set; }

        public TrayImageSize SelectedSize { get; set; }
    }
}
