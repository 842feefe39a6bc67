/*
 * Image viewer built from a PictureViewer, a ToolStrip and a Label that serves as the information
 * panel. Browsing is left to the owner through two events: BrowseImage asks for the image in a
 * direction, and UpdateBrowseState asks whether one exists each way. Rotation works on a private
 * Bitmap copy kept in rotatedImage, which the Image getter prefers to the caller's image; the copy
 * is disposed when replaced, when a new image is set, and on Dispose. UpdateButtons brings button
 * visibility and checked states in line with the Allow and Show flags and the viewer's size mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>Asks the owner for the previous or next image.</summary>
    public class ImageViewerBrowseImageEventArgs : EventArgs
    {
        public ImageViewerBrowseImageEventArgs(int direction)
        {
            Direction = direction;
        }

        /// <summary>-1 for the previous image, 1 for the next one.</summary>
        public int Direction { get; }

        /// <summary>The image to show; left null when there is none.</summary>
        public Image Image { get; set; }

        /// <summary>The name shown in the information panel.</summary>
        public string FileName { get; set; }
    }

    /// <summary>Asks the owner whether a previous or next image exists.</summary>
    public class ImageViewerBrowseEventArgs : EventArgs
    {
        public bool CanBrowsePrevious { get; set; }

        public bool CanBrowseNext { get; set; }
    }

    public delegate void ImageViewerBrowseImageEventHandler(object sender, ImageViewerBrowseImageEventArgs e);

    public delegate void ImageViewerBrowseEventHandler(object sender, ImageViewerBrowseEventArgs e);

    /// <summary>
    /// An image viewer: a <see cref="PictureViewer"/> with a tool bar (previous/next, rotation,
    /// actual size/zoom to fit, information) and an optional information panel.
    /// </summary>
    public class ImageViewer : UserControl
    {
        // Default button texts; LocalizationStrings replaces them in this order, '|'-separated.
        private static readonly string[] DefaultStrings =
        {
            "Previous", "Next", "Rotate left", "Rotate right", "Actual size", "Zoom to fit", "Information",
            "Name", "Size", "Format",
        };

        private readonly PictureViewer viewer;
        private readonly ToolStrip toolStrip;
        private readonly ToolStripButton btnPrevious, btnNext, btnRotateLeft, btnRotateRight, btnActualSize, btnZoomToFit, btnInfo;
        private readonly ToolStripSeparator sepBrowse, sepRotate;
        private readonly Label infoPanel;
        /// <summary>
        /// strings is replaced, never written into, so the shared DefaultStrings array stays
        /// unchanged.
        /// </summary>
        private string[] strings = DefaultStrings;
        private string localizationStrings;
        private Image image;
        // A rotated copy; the caller's image is never changed.
        private Image rotatedImage;
        private string fileName = string.Empty;
        /// <summary>
        /// All false by default, so the tool bar starts with only the two size buttons visible.
        /// </summary>
        private bool allowBrowse, allowInfoPanel, allowRotation, showInfoPanel;

        public ImageViewer()
        {
            viewer = new PictureViewer { Dock = DockStyle.Fill, SizeModeOption = PictureViewerSizeModeOption.ActualSize };
            infoPanel = new Label { Dock = DockStyle.Right, Width = 200, Padding = new Padding(6), Visible = false, BackColor = SystemColors.Window };
            toolStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            btnPrevious = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            btnNext = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            sepBrowse = new ToolStripSeparator();
            btnRotateLeft = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            btnRotateRight = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            sepRotate = new ToolStripSeparator();
            btnActualSize = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            btnZoomToFit = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            // CheckOnClick flips Checked; its CheckedChanged sets ShowInfoPanel, whose
            // UpdateButtons then writes back the same value.
            btnInfo = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text, Alignment = ToolStripItemAlignment.Right, CheckOnClick = true };
            toolStrip.Items.AddRange(new ToolStripItem[] { btnPrevious, btnNext, sepBrowse, btnRotateLeft, btnRotateRight, sepRotate, btnActualSize, btnZoomToFit, btnInfo });

            btnPrevious.Click += (s, e) => Browse(-1);
            btnNext.Click += (s, e) => Browse(1);
            // Rotate270 turns the image a quarter turn counter-clockwise (left), Rotate90 a
            // quarter turn clockwise.
            btnRotateLeft.Click += (s, e) => Rotate(RotateFlipType.Rotate270FlipNone);
            btnRotateRight.Click += (s, e) => Rotate(RotateFlipType.Rotate90FlipNone);
            btnActualSize.Click += (s, e) => { viewer.SizeModeOption = PictureViewerSizeModeOption.ActualSize; UpdateButtons(); };
            btnZoomToFit.Click += (s, e) => { viewer.SizeModeOption = PictureViewerSizeModeOption.ZoomToFit; UpdateButtons(); };
            btnInfo.CheckedChanged += (s, e) => ShowInfoPanel = btnInfo.Checked;

            // Docking is laid out from the last added control, so the tool bar takes the full top
            // edge, the panel the right side below it, and the viewer fills what remains.
            Controls.Add(viewer);
            Controls.Add(infoPanel);
            Controls.Add(toolStrip);
            UpdateTexts();
            UpdateButtons();
        }

        /// <summary>Raised by the previous/next buttons.</summary>
        public event ImageViewerBrowseImageEventHandler BrowseImage;

        /// <summary>Raised when the image changes, to enable the previous/next buttons.</summary>
        public event ImageViewerBrowseEventHandler UpdateBrowseState;

        [DefaultValue(null)]
        public Image Image
        {
            // After a rotation this returns the rotated copy, so rotations add up and the info
            // panel shows the rotated size.
            get => rotatedImage ?? image;
            set
            {
                SetImage(value);
                // Setting the image also asks the owner about the previous and next buttons.
                UpdateBrowseButtons();
            }
        }

        [DefaultValue("")]
        public string FileName
        {
            get => fileName;
            set
            {
                fileName = value ?? string.Empty;
                UpdateInfo();
            }
        }

        [DefaultValue(false)]
        public bool AllowBrowse
        {
            get => allowBrowse;
            set { allowBrowse = value; UpdateButtons(); }
        }

        [DefaultValue(false)]
        public bool AllowRotation
        {
            get => allowRotation;
            set { allowRotation = value; UpdateButtons(); }
        }

        [DefaultValue(false)]
        public bool AllowInfoPanel
        {
            get => allowInfoPanel;
            set { allowInfoPanel = value; UpdateButtons(); }
        }

        [DefaultValue(false)]
        public bool ShowInfoPanel
        {
            get => showInfoPanel;
            set { showInfoPanel = value; UpdateButtons(); }
        }

        public Color WorkspaceBackColor
        {
            get => viewer.BackColor;
            set => viewer.BackColor = value;
        }

        /// <summary>
        /// '|'-separated texts: Previous, Next, Rotate left, Rotate right, Actual size, Zoom to
        /// fit, Information, Name, Size, Format. Missing entries keep the English text.
        /// </summary>
        [DefaultValue(null)]
        [Localizable(true)]
        public string LocalizationStrings
        {
            get => localizationStrings;
            set
            {
                localizationStrings = value;
                // Restarts from a fresh copy, so texts from an earlier value do not stick.
                strings = (string[])DefaultStrings.Clone();
                if (!string.IsNullOrEmpty(value))
                {
                    string[] parts = value.Split('|');
                    // A value with fewer than ten parts is ignored entirely: "Prev|Next" keeps all
                    // ten English texts. Parts beyond the tenth are dropped.
                    if (parts.Length >= DefaultStrings.Length)
                    {
                        Array.Copy(parts, strings, DefaultStrings.Length);
                    }
                }
                UpdateTexts();
            }
        }

        private void SetImage(Image value)
        {
            // Only the owned rotated copy is disposed; the caller's image is left alone.
            rotatedImage?.Dispose();
            rotatedImage = null;
            image = value;
            viewer.Image = value;
            UpdateInfo();
        }

        private void Browse(int direction)
        {
            var e = new ImageViewerBrowseImageEventArgs(direction);
            BrowseImage?.Invoke(this, e);
            // A handler that leaves Image null keeps the current image. A null FileName keeps the
            // previous name, even with a new image.
            if (e.Image != null)
            {
                SetImage(e.Image);
                if (e.FileName != null)
                {
                    FileName = e.FileName;
                }
            }
            UpdateBrowseButtons();
        }

        private void Rotate(RotateFlipType rotation)
        {
            Image current = Image;
            if (current == null)
            {
                return;
            }
            // The source may be the earlier rotated copy; the Bitmap constructor copies it before
            // that copy is disposed below.
            Image copy = new Bitmap(current);
            copy.RotateFlip(rotation);
            rotatedImage?.Dispose();
            rotatedImage = copy;
            viewer.Image = copy;
            UpdateInfo();
        }

        private void UpdateBrowseButtons()
        {
            var e = new ImageViewerBrowseEventArgs();
            // With browsing off, no handler is asked and both flags stay false, so both buttons
            // are disabled.
            if (allowBrowse)
            {
                UpdateBrowseState?.Invoke(this, e);
            }
            btnPrevious.Enabled = e.CanBrowsePrevious;
            btnNext.Enabled = e.CanBrowseNext;
        }

        private void UpdateButtons()
        {
            btnPrevious.Visible = btnNext.Visible = sepBrowse.Visible = allowBrowse;
            btnRotateLeft.Visible = btnRotateRight.Visible = sepRotate.Visible = allowRotation;
            btnInfo.Visible = allowInfoPanel;
            btnInfo.Checked = showInfoPanel;
            // Both buttons mirror the viewer's size mode, so exactly one shows as checked.
            btnActualSize.Checked = viewer.SizeModeOption == PictureViewerSizeModeOption.ActualSize;
            btnZoomToFit.Checked = viewer.SizeModeOption == PictureViewerSizeModeOption.ZoomToFit;
            // The panel shows only when it is both allowed and switched on.
            infoPanel.Visible = allowInfoPanel && showInfoPanel;
            UpdateBrowseButtons();
        }

        private void UpdateTexts()
        {
            btnPrevious.Text = strings[0];
            btnNext.Text = strings[1];
            btnRotateLeft.Text = strings[2];
            btnRotateRight.Text = strings[3];
            btnActualSize.Text = strings[4];
            btnZoomToFit.Text = strings[5];
            btnInfo.Text = strings[6];
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            Image current = Image;
            // Entries 7 to 9 are labels, giving text such as "Name: a.png", then "Size: 640 x 480"
            // and "Format: Format24bppRgb" on new lines.
            string text = strings[7] + ": " + fileName;
            if (current != null)
            {
                text += Environment.NewLine + strings[8] + ": " + current.Width + " x " + current.Height
                    + Environment.NewLine + strings[9] + ": " + current.PixelFormat;
            }
            infoPanel.Text = text;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The owner may have changed the inner viewer's size mode directly.
            UpdateButtons();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The caller's image is not disposed here.
                rotatedImage?.Dispose();
                rotatedImage = null;
            }
            base.Dispose(disposing);
        }
    }
}
