/*
 * Hosts an ImageViewer control in a resizable dialog and passes its image and browse events
 * through to the form's own callers. The constructor wires the control's two events to handlers
 * that raise them again with the form as sender. A caller therefore subscribes to the form, not to
 * the inner control, to supply images while browsing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter
{
    public partial class ImageViewerForm : Form
    {
        public ImageViewerForm()
        {
            InitializeComponent();
            imageViewer1.BrowseImage += imageViewer1_BrowseImage;
            imageViewer1.UpdateBrowseState += imageViewer1_UpdateBrowseState;

            Text = StringsLocale.ImageViewer;
            imageViewer1.LocalizationStrings = StringsLocale.ImageViewer_Strings;
            // The viewer's inner PictureViewer is found among its child controls; if there is
            // none, the default size mode stays.
            var pv = imageViewer1.Controls.OfType<PictureViewer>().FirstOrDefault();
            if (pv != null)
                pv.SizeModeOption = PictureViewerSizeModeOption.ZoomToFit;
        }

        [DefaultValue(null)]
        public Image Image
        {
            get
            {
                return imageViewer1.Image;
            }
            set
            {
                imageViewer1.Image = value;
            }
        }

        private void imageViewer1_BrowseImage(object sender, SeldaZa.Windows.Forms.ImageViewerBrowseImageEventArgs e)
        {
            OnBrowseImage(e);
        }

        public event ImageViewerBrowseImageEventHandler BrowseImage;

        void OnBrowseImage(ImageViewerBrowseImageEventArgs e)
        {
            // Raising the event does nothing when no handler is attached.
            if (BrowseImage != null)
                BrowseImage(this, e);
        }

        private void imageViewer1_UpdateBrowseState(object sender, SeldaZa.Windows.Forms.ImageViewerBrowseEventArgs e)
        {
            OnUpdateBrowseState(e);
        }

        public event ImageViewerBrowseEventHandler UpdateBrowseState;

        void OnUpdateBrowseState(ImageViewerBrowseEventArgs e)
        {
            if (UpdateBrowseState != null)
                UpdateBrowseState(this, e);
        }

    }
}
