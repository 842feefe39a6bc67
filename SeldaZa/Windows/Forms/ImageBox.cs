/*
 * Draws one image in a control with a chosen fit rule and chosen GDI+ quality modes.
 * ImageBoxRenderOptions holds the three modes, either set together by a preset or one at a time,
 * and raises Changed, which ImageBox turns into a repaint. GetImageBounds computes a centred
 * target rectangle inside the padding, and OnPaint draws into it with the modes applied. Painting
 * is skipped while a BeginInit/EndInit pair is open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>How an <see cref="ImageBox"/> sizes its image.</summary>
    public enum ImageBoxStretchMode
    {
        /// <summary>Original size, centred.</summary>
        Default,
        /// <summary>Scaled up or down to fit, keeping the proportions, centred.</summary>
        Fit,
        /// <summary>Scaled down to fit when larger, otherwise original size; centred.</summary>
        ProportionalAndOriginalSize,
    }

    /// <summary>Preset render qualities; setting one sets the three GDI+ modes.</summary>
    public enum ImageBoxRenderOptionsQuality
    {
        Default = 0,
        Bilinear = 1,
        High = 2,
        HighSpeedPixelOffset = 3,
        /// <summary>
        /// Custom has no preset: setting GlobalQuality to it keeps the three current modes and
        /// raises no Changed. Setting a single mode leaves GlobalQuality as it was.
        /// </summary>
        Custom = 4,
    }

    /// <summary>The GDI+ modes an <see cref="ImageBox"/> draws with.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ImageBoxRenderOptions
    {
        private ImageBoxRenderOptionsQuality globalQuality;

        /// <summary>
        /// ImageBox subscribes in its constructor to repaint on any change.
        /// </summary>
        internal event EventHandler Changed;

        [DefaultValue(ImageBoxRenderOptionsQuality.Default)]
        public ImageBoxRenderOptionsQuality GlobalQuality
        {
            get => globalQuality;
            set
            {
                globalQuality = value;
                switch (value)
                {
                    case ImageBoxRenderOptionsQuality.Default:
                        Set(CompositingQuality.Default, InterpolationMode.Default, PixelOffsetMode.Default);
                        break;
                    case ImageBoxRenderOptionsQuality.Bilinear:
                        Set(CompositingQuality.Default, InterpolationMode.Bilinear, PixelOffsetMode.Default);
                        break;
                    case ImageBoxRenderOptionsQuality.High:
                        Set(CompositingQuality.HighQuality, InterpolationMode.HighQualityBicubic, PixelOffsetMode.HighQuality);
                        break;
                    case ImageBoxRenderOptionsQuality.HighSpeedPixelOffset:
                        Set(CompositingQuality.HighSpeed, InterpolationMode.HighQualityBicubic, PixelOffsetMode.HighSpeed);
                        break;
                }
            }
        }

        private CompositingQuality compositingQuality = CompositingQuality.Default;
        private InterpolationMode interpolationMode = InterpolationMode.Default;
        private PixelOffsetMode pixelOffsetMode = PixelOffsetMode.Default;

        public CompositingQuality CompositingQuality
        {
            get => compositingQuality;
            set { compositingQuality = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public InterpolationMode InterpolationMode
        {
            get => interpolationMode;
            set { interpolationMode = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public PixelOffsetMode PixelOffsetMode
        {
            get => pixelOffsetMode;
            set { pixelOffsetMode = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Writes the fields directly, so a preset raises Changed once rather than three times.
        /// </summary>
        private void Set(CompositingQuality c, InterpolationMode i, PixelOffsetMode p)
        {
            compositingQuality = c;
            interpolationMode = i;
            pixelOffsetMode = p;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called by OnPaint between Graphics.Save and Restore, so the modes stay within the image
        /// draw.
        /// </summary>
        internal void Apply(Graphics g)
        {
            g.CompositingQuality = compositingQuality;
            g.InterpolationMode = interpolationMode;
            g.PixelOffsetMode = pixelOffsetMode;
        }

        /// <summary>
        /// The collapsed line in the property grid shows the preset name.
        /// </summary>
        public override string ToString() => globalQuality.ToString();
    }

    /// <summary>A light control that draws one image, stretched as <see cref="Stretch"/> says.</summary>
    public class ImageBox : Control, ISupportInitialize
    {
        private Image image;
        private ImageBoxStretchMode stretch;
        private bool initializing;

        public ImageBox()
        {
            // ResizeRedraw repaints on every resize, because the image bounds depend on the client
            // size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            // The control takes no focus; TabStop is declared again below with a default of false,
            // so the designer does not write false out.
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            // The RenderQuality initializer runs before the constructor body, so the object exists
            // here.
            RenderQuality.Changed += (s, e) => Invalidate();
        }

        [DefaultValue(null)]
        public Image Image
        {
            get => image;
            set
            {
                // The image is neither copied nor disposed here; the caller keeps ownership.
                image = value;
                Invalidate();
            }
        }

        [DefaultValue(ImageBoxStretchMode.Default)]
        public ImageBoxStretchMode Stretch
        {
            get => stretch;
            set
            {
                stretch = value;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageBoxRenderOptions RenderQuality { get; } = new ImageBoxRenderOptions();

        [DefaultValue(false)]
        public new bool TabStop
        {
            get => base.TabStop;
            set => base.TabStop = value;
        }

        /// <summary>Where the image is drawn inside the client area.</summary>
        protected Rectangle GetImageBounds()
        {
            // Padding is taken off the client area, with width and height clamped at zero.
            Rectangle client = new Rectangle(Padding.Left, Padding.Top,
                Math.Max(0, ClientSize.Width - Padding.Horizontal), Math.Max(0, ClientSize.Height - Padding.Vertical));
            if (image == null || image.Width == 0 || image.Height == 0)
            {
                return Rectangle.Empty;
            }
            Size size = image.Size;
            // The scale that fits both sides: a 400x200 image in a 200x200 area gives min(0.5,
            // 1.0) = 0.5, so 200x100 drawn 50 pixels down. Default ignores the scale, and a larger
            // image then gets negative offsets and is clipped.
            float scale = Math.Min((float)client.Width / size.Width, (float)client.Height / size.Height);
            if (stretch == ImageBoxStretchMode.Fit || (stretch == ImageBoxStretchMode.ProportionalAndOriginalSize && scale < 1f))
            {
                // ProportionalAndOriginalSize only shrinks, never enlarges. Max(1) keeps at least
                // one pixel, which matters when the area is zero wide and the scale is 0.
                size = new Size(Math.Max(1, (int)Math.Round(size.Width * scale)), Math.Max(1, (int)Math.Round(size.Height * scale)));
            }
            return new Rectangle(client.X + (client.Width - size.Width) / 2, client.Y + (client.Height - size.Height) / 2, size.Width, size.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (image != null && !initializing)
            {
                // Saving the state keeps the quality modes out of base.OnPaint and the Paint
                // handlers.
                var state = e.Graphics.Save();
                RenderQuality.Apply(e.Graphics);
                try
                {
                    e.Graphics.DrawImage(image, GetImageBounds());
                }
                catch (ArgumentException)
                {
                    // A disposed image: nothing to draw.
                }
                e.Graphics.Restore(state);
            }
            base.OnPaint(e);
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Explicit implementations, so the designer reaches them only through ISupportInitialize.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            Invalidate();
        }
    }
}
