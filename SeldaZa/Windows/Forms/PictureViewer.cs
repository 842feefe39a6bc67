/*
 * Shows one image in a scrollable control, either at actual size or fitted to the view, and
 * centres it when it is smaller than the view. Zoom is worked out on each use from the wheel zoom,
 * the size mode and ClientSize. ScaledImageSize multiplies that zoom out, UpdateScrollSize turns
 * the result into AutoScrollMinSize, and OnPaint draws at the same size. Setting Image or
 * SizeModeOption clears the wheel zoom, so a new picture or mode starts from the mode's own zoom.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>How a <see cref="PictureViewer"/> sizes its image.</summary>
    public enum PictureViewerSizeModeOption
    {
        /// <summary>100 %, centred; scroll bars when larger than the view.</summary>
        ActualSize,
        /// <summary>Scaled to fit the view, keeping the proportions.</summary>
        ZoomToFit,
    }

    /// <summary>
    /// A scrollable view of one image, at actual size or zoomed to fit. With
    /// <see cref="AllowMouseWheel"/>, Ctrl+wheel zooms in and out.
    /// </summary>
    public class PictureViewer : ScrollableControl
    {
        /// <summary>
        /// Both limits clamp the wheel zoom. MinZoom also floors the fitted zoom, so a client area
        /// of zero does not give a zoom of 0.
        /// </summary>
        private const float MinZoom = 0.05f, MaxZoom = 32f;

        private Image image;
        private PictureViewerSizeModeOption sizeModeOption;
        private Size noImageSize = Size.Empty;
        // Zoom chosen with the wheel; 0 means "follow SizeModeOption".
        private float wheelZoom;

        public PictureViewer()
        {
            // OnPaint draws the whole client area. ResizeRedraw repaints everything on resize,
            // which the centring needs, and Selectable lets the click in OnMouseDown give the
            // control focus and with it wheel input.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            // With AutoScroll on, the AutoScrollMinSize set by UpdateScrollSize produces scroll
            // bars.
            AutoScroll = true;
        }

        [DefaultValue(null)]
        public Image Image
        {
            get => image;
            set
            {
                image = value;
                wheelZoom = 0;
                UpdateScrollSize();
                Invalidate();
            }
        }

        [DefaultValue(PictureViewerSizeModeOption.ActualSize)]
        public PictureViewerSizeModeOption SizeModeOption
        {
            get => sizeModeOption;
            set
            {
                sizeModeOption = value;
                wheelZoom = 0;
                UpdateScrollSize();
                Invalidate();
            }
        }

        [DefaultValue(true)]
        public bool AllowMouseWheel { get; set; } = true;

        /// <summary>The size of the empty frame drawn when there is no image.</summary>
        public Size NoImageSize
        {
            get => noImageSize;
            set
            {
                noImageSize = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The designer writes NoImageSize only when it is not empty.
        /// </summary>
        private bool ShouldSerializeNoImageSize() => !noImageSize.IsEmpty;

        /// <summary>The current zoom factor.</summary>
        protected float Zoom
        {
            get
            {
                // Any wheel zoom overrides the size mode until Image or SizeModeOption is set
                // again.
                if (wheelZoom > 0)
                {
                    return wheelZoom;
                }
                if (sizeModeOption == PictureViewerSizeModeOption.ZoomToFit && image != null && image.Width > 0 && image.Height > 0)
                {
                    Size client = ClientSize;
                    // A 400×300 client and an 800×400 image give min(0.5, 0.75) = 0.5, so the
                    // image is drawn at 400×200.
                    return Math.Max(MinZoom, Math.Min((float)client.Width / image.Width, (float)client.Height / image.Height));
                }
                return 1f;
            }
        }

        private Size ScaledImageSize
        {
            get
            {
                if (image == null)
                {
                    return Size.Empty;
                }
                float zoom = Zoom;
                // The size is truncated to whole pixels with a floor of 1: a 10-pixel-wide image
                // at 0.05 gives 0.5, which truncates to 0 and so becomes 1.
                return new Size(Math.Max(1, (int)(image.Width * zoom)), Math.Max(1, (int)(image.Height * zoom)));
            }
        }

        private void UpdateScrollSize()
        {
            // When fitting with no wheel zoom, the image never exceeds the view, so no scroll
            // extent is set.
            bool fit = wheelZoom == 0 && sizeModeOption == PictureViewerSizeModeOption.ZoomToFit;
            AutoScrollMinSize = image == null || fit ? Size.Empty : ScaledImageSize;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A new client size changes the fitted zoom, and whether the scaled image overflows
            // the view.
            UpdateScrollSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size client = ClientSize;
            if (image == null)
            {
                if (!noImageSize.IsEmpty)
                {
                    // The frame is centred: a 200-wide client and a 100-wide frame put it at x =
                    // 50. The size is reduced by 1 because DrawRectangle's outline takes one pixel
                    // more than its width.
                    var frame = new Rectangle((client.Width - noImageSize.Width) / 2, (client.Height - noImageSize.Height) / 2,
                        noImageSize.Width - 1, noImageSize.Height - 1);
                    using (var pen = new Pen(SystemColors.ControlDark) { DashStyle = DashStyle.Dash })
                    {
                        e.Graphics.DrawRectangle(pen, frame);
                    }
                }
                return;
            }
            Size size = ScaledImageSize;
            // A smaller image is centred. A larger one starts at AutoScrollPosition, which is zero
            // or negative once scrolled, so a scroll of 50 draws it at x = -50.
            int x = size.Width < client.Width ? (client.Width - size.Width) / 2 : AutoScrollPosition.X;
            int y = size.Height < client.Height ? (client.Height - size.Height) / 2 : AutoScrollPosition.Y;
            // Shrinking is smoothed, while enlarging keeps hard pixel edges. The Half pixel offset
            // keeps those edges from shifting half a pixel.
            e.Graphics.InterpolationMode = Zoom < 1f ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            try
            {
                e.Graphics.DrawImage(image, new Rectangle(x, y, size.Width, size.Height));
            }
            catch (ArgumentException)
            {
                // A disposed image: nothing to draw.
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (AllowMouseWheel && image != null && (ModifierKeys & Keys.Control) != 0)
            {
                // Each notch multiplies the current zoom, fitted or not, by 1.25 or 0.8. These are
                // reciprocal, so 1 → 1.25 → 1 returns exactly.
                float zoom = Zoom * (e.Delta > 0 ? 1.25f : 0.8f);
                wheelZoom = Math.Max(MinZoom, Math.Min(MaxZoom, zoom));
                UpdateScrollSize();
                Invalidate();
                // Returning without calling the base stops the same wheel turn from also scrolling
                // the view.
                return;
            }
            base.OnMouseWheel(e);
        }
    }
}
