/*
 * Renders toolbar items in a flat style. Button backgrounds are filled as rounded rectangles,
 * checked buttons get a short rounded accent bar on their left edge, and item images are drawn
 * colourized by enabled and hover state. For each button background, the item's state picks
 * PaintDown, PaintOver or PaintUp. Each of these calls InitPaint, which builds a ColorData
 * snapshot of the item's colours and applies FlatAppearance's border colour, then picks a fill
 * from the FlatAppearance overrides or the derived colours. Menu strips keep the base look, and
 * plain ToolStrip instances get no border.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;
using SeldaZa.Drawing;
using SeldaZa.Utils;
using SeldaZa.Windows.Forms;

#nullable enable

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// tool stirp fluent renderer
    /// </summary>
    internal class ToolStripFluentRenderer : ToolStripSystemRendererAero
    {
        /// <summary>
        /// flat button appearance
        /// </summary>
        public ToolStripFluentRenderer.FlatButtonAppearance FlatAppearance{ get;set; } = new FlatButtonAppearance();

        /// <summary>
        /// Created once, on first use, and reused for every accent bar this renderer draws.
        /// </summary>
        private Brush? fluentBorderBrush;

        #region Paint
        /// <inheritdoc/>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // Items on menu strips are left to the base renderer; only other strips get the flat
            // look.
            if (e.ToolStrip is MenuStrip)
            {
                base.OnRenderButtonBackground(e);
                return;
            }

            this.Paint(e);
        }

        private void Paint(ToolStripItemRenderEventArgs e)
        {
            // Pressed takes priority over hover, and hover over the resting look.
            if (e.Item.Pressed)
            {
                this.PaintDown(e);
                return;
            }
            if (e.Item.Selected)
            {
                this.PaintOver(e);
                return;
            }

            this.PaintUp(e);
        }

        private void PaintBackground(Graphics g, Rectangle r, Color c)
        {
            // The fill is shrunk by the border size on each side so the border drawn afterwards
            // does not cover it. Example: a 40 by 30 item with BorderSize 1 fills 38 by 28 from
            // (1,1). BorderSize 0 fills the whole item, and a fill with no area left is skipped.
            Rectangle inflateRectangle = r;
            inflateRectangle.Inflate(-this.FlatAppearance.BorderSize, -this.FlatAppearance.BorderSize);

            if (inflateRectangle.Width > 0 && inflateRectangle.Height > 0)
            {
                // System colours use the shared SystemBrushes brush, which must not be disposed.
                // Any other colour gets its own brush, which is disposed in the finally block.
                bool dispose = !c.IsSystemColor;
                Brush br = dispose ? new SolidBrush(c) : SystemBrushes.FromSystemColor(c);
                try
                {
                    // Antialiasing is switched on only for the rounded fill. Afterwards the modes
                    // are set back to the defaults, not to whatever was active before.
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                    GraphicsPathUtils.FillRoundedRectangle(g, br, inflateRectangle, 4, false);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
                }
                finally
                {
                    if (dispose) br?.Dispose();
                }
            }
        }

        private static CheckState GetState(ToolStripItemRenderEventArgs e)
        {
            // Items that are not a ToolStripButton count as unchecked.
            var button = e.Item as ToolStripButton;
            return button == null ? CheckState.Unchecked : button.CheckState;
        }

        private static Color MixedColor(Color color1, Color color2)
        {
            byte a1, r1, g1, b1;
            byte a2, r2, g2, b2;

            a1 = color1.A;
            r1 = color1.R; g1 = color1.G; b1 = color1.B;
            a2 = color2.A;
            r2 = color2.R; g2 = color2.G; b2 = color2.B;
            // Each channel, alpha included, is the integer average of the two colours. Example:
            // (255, 200, 40, 0) and (255, 100, 41, 10) give (255, 150, 40, 5).
            int a = (a1 + a2) / 2;
            int r = (r1 + r2) / 2;
            int g = (g1 + g2) / 2;
            int b = (b1 + b2) / 2;
            return Color.FromArgb(a, r, g, b);
        }


        private void InitPaint(ToolStripItemRenderEventArgs e,out bool customBorder,out ColorData colorData,out Rectangle clientRectangle,out Color backColor)
        {
            // customBorder is true whenever the border differs from the stock 1px,
            // window-frame-colored look. It then selects the custom border path.
            customBorder = this.FlatAppearance.BorderSize != 1 || !this.FlatAppearance.BorderColor.IsEmpty;
            // Calculate derives every colour from the item's own BackColor and ForeColor and
            // returns the same object.
            colorData = new ColorData(e.Item).Calculate();
            if (!this.FlatAppearance.BorderColor.IsEmpty)
            {
                // A set BorderColor replaces the frame colour, which is otherwise the item's fore
                // colour, so every border drawn from windowFrame uses it.
                colorData.windowFrame = this.FlatAppearance.BorderColor;
            }
            // Items are painted relative to themselves, so the rectangle starts at the origin and
            // takes only the item's size.
            clientRectangle = new Rectangle(Point.Empty, e.Item.Bounds.Size);
            backColor = e.Item.BackColor;
        }

        private void PaintDown(ToolStripItemRenderEventArgs e)
        {
            this.InitPaint(e, out var customBorder, out var colorData, out var clientRectangle, out var backColor);

            CheckState state = GetState(e);
            // The pressed fill is MouseDownBackColor if that is set. Otherwise it is the lowered
            // highlight, or the button shadow in high contrast, mixed half and half with the face
            // colour when the button is indeterminate.
            if (!this.FlatAppearance.MouseDownBackColor.IsEmpty)
            {
                backColor = this.FlatAppearance.MouseDownBackColor;
            }
            else if (state == CheckState.Indeterminate)
            {
                backColor = MixedColor(colorData.highContrast ? colorData.buttonShadow : colorData.lowHighlight, colorData.buttonFace);
            }
            else
            {
                backColor = colorData.highContrast ? colorData.buttonShadow : colorData.lowHighlight;
            }

            Graphics g = e.Graphics;
            this.PaintBackground(g, clientRectangle, backColor);
            // A BorderSize other than 1 gets the strip-based border of that width. Size 1 with a
            // custom colour gets the single-pixel border.
            if (customBorder)
            {
                if (this.FlatAppearance.BorderSize != 1)
                {
                    DrawFlatBorderWithSize(g, clientRectangle, colorData.windowFrame, this.FlatAppearance.BorderSize);
                }
                else
                {
                    DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
                }
            }
            else if (state == CheckState.Checked && SystemInformation.HighContrast)
            {
                // A checked button in high contrast gets the frame border and then a
                // shadow-coloured border on the same rectangle.
                DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
                DrawFlatBorder(g, clientRectangle, colorData.buttonShadow);
            }
            else
            {
                DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
            }
            ToolStripButton? toolStripButton = e.Item as ToolStripButton;
            // Only checked buttons get the accent bar. It is drawn last so it sits over the fill
            // and the border.
            if (toolStripButton != null && toolStripButton.Checked)
            {
                this.PaintFluentBorder(e, e.Graphics, customBorder, ref colorData, ref clientRectangle, ref backColor);
            }
        }

        private void PaintOver(ToolStripItemRenderEventArgs e)
        {
            // In high contrast, hover is painted with the resting look.
            if (SystemInformation.HighContrast)
            {
                this.PaintUp(e);
                return;
            }
            this.InitPaint(e, out var customBorder, out var colorData, out var clientRectangle, out var backColor);

            CheckState state = GetState(e);

            // The hover fill is MouseOverBackColor if that is set. Otherwise it is the lowered
            // face colour, mixed with CheckedBackColor for checked or indeterminate buttons when
            // CheckedBackColor is set, or mixed with the plain face colour for indeterminate
            // buttons when it is not.
            if (!this.FlatAppearance.MouseOverBackColor.IsEmpty)
            {
                backColor = this.FlatAppearance.MouseOverBackColor;
            }
            else if (!this.FlatAppearance.CheckedBackColor.IsEmpty)
            {
                backColor = state == CheckState.Checked || state == CheckState.Indeterminate ? MixedColor(this.FlatAppearance.CheckedBackColor, colorData.lowButtonFace) : colorData.lowButtonFace;
            }
            else
            {
                backColor = state == CheckState.Indeterminate ? MixedColor(colorData.buttonFace, colorData.lowButtonFace) : colorData.lowButtonFace;
            }

            Graphics g = e.Graphics;
            this.PaintBackground(g, clientRectangle, colorData.highContrast ? SystemColors.Highlight : backColor);
            if (customBorder)
            {
                if (this.FlatAppearance.BorderSize != 1)
                {
                    DrawFlatBorderWithSize(g, clientRectangle, colorData.windowFrame, this.FlatAppearance.BorderSize);
                }
                else
                {
                    DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
                }
            }
            else if (state == CheckState.Unchecked)
            {
                // Without a custom border, only an unchecked button gets the frame border on
                // hover.
                DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
            }
            ToolStripButton? toolStripButton = e.Item as ToolStripButton;
            if (toolStripButton != null && toolStripButton.Checked)
            {
                this.PaintFluentBorder(e, g, customBorder, ref colorData, ref clientRectangle, ref backColor);
            }
        }

        private void PaintUp(ToolStripItemRenderEventArgs e)
        {    
            this.InitPaint(e, out var customBorder, out var colorData, out var clientRectangle, out var backColor);

            CheckState state = GetState(e);

            // An unchecked button keeps the item's own BackColor from InitPaint. A checked button
            // uses CheckedBackColor, or the derived highlight if that is unset. An indeterminate
            // button mixes that colour with the face colour.
            switch (state)
            {
                case CheckState.Checked:
                    backColor = this.FlatAppearance.CheckedBackColor.IsEmpty ? colorData.highlight : this.FlatAppearance.CheckedBackColor;
                    break;
                case CheckState.Indeterminate:
                    backColor = MixedColor(this.FlatAppearance.CheckedBackColor.IsEmpty ? colorData.highlight : this.FlatAppearance.CheckedBackColor, colorData.buttonFace);
                    break;
            }

            Graphics g = e.Graphics;
            // High contrast fills with the system highlight colour whatever the state. Resting
            // buttons get no border, only the fill and, when checked, the accent bar.
            this.PaintBackground(g, clientRectangle, colorData.highContrast ? SystemColors.Highlight : backColor);
            if (e.Item is ToolStripButton toolStripButton && toolStripButton.Checked)
            {
                this.PaintFluentBorder(e, g, customBorder, ref colorData, ref clientRectangle, ref backColor);
            }
        }

        private void PaintFluentBorder(ToolStripItemRenderEventArgs e, Graphics g, bool customBorder, ref ColorData colorData,ref Rectangle clientRectangle, ref Color backColor)
        {
            // The brush is created once and reused for every accent bar this renderer draws.
            if (this.fluentBorderBrush == null)
            {
                this.fluentBorderBrush = new SolidBrush(SystemColors.Highlight);
            }

            // The bar covers the middle half of the item's height. Example: height 32 gives inset 8,
            // so the bar runs from y 8 to y 24, 4px wide at the left edge.
            int inset = clientRectangle.Height >> 2;
            Rectangle borderRectangle = Rectangle.FromLTRB(clientRectangle.Left, clientRectangle.Top + inset, clientRectangle.Left + 4, clientRectangle.Bottom - inset);
            // The current smoothing and pixel-offset modes are saved and then restored, unlike in
            // PaintBackground.
            var backupSmoothing = g.SmoothingMode;
            var backupPixelOffset= g.PixelOffsetMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            GraphicsPathUtils.FillRoundedRectangle(g, this.fluentBorderBrush, borderRectangle, 2, false);
            g.SmoothingMode = backupSmoothing;
            g.PixelOffsetMode = backupPixelOffset;
        }

        private static void DrawFlatBorderWithSize(Graphics g, Rectangle r, Color c, int size)
        {
            // Rectangles with no area draw nothing.
            if (r.Width > 0 && r.Height > 0)
            {
                bool dispose = !c.IsSystemColor;
                Brush br = (size > 1 || dispose) ? new SolidBrush(c) : SystemBrushes.FromSystemColor(c);
                try
                {
                    // The strip width is capped at the rectangle's smaller side. Example: a 40 by
                    // 30 rectangle with size 3 draws left and right strips of 3 by 30 at x 0 and x
                    // 37, and top and bottom strips of 34 by 3 starting at x 3, so the corners are
                    // not painted twice.
                    size = Math.Min(size, (Math.Min(r.Width, r.Height)));
                    g.FillRectangle(br, r.X, r.Y, size, r.Height); // Left
                    g.FillRectangle(br, r.X + r.Width - size, r.Y, size, r.Height); // Right
                    g.FillRectangle(br, r.X + size, r.Y, r.Width - (size * 2), size); // Top
                    g.FillRectangle(br, r.X + size, r.Y + r.Height - size, r.Width - (size * 2), size); // Bottom
                }
                finally
                {
                    if (dispose) br?.Dispose();
                }
            }
        }

        private static void DrawFlatBorder(Graphics g, Rectangle r, Color c)
        {
            // Draws a solid one-pixel line along the rectangle's edges.
            ControlPaint.DrawBorder(g, r, c, ButtonBorderStyle.Solid);
        }
        #endregion

        #region Image
        private static ColorMatrix? disabledImageColorMatrix;

        /// <summary>
        /// disabled image color matrix
        /// </summary>
        private static ColorMatrix DisabledImageColorMatrix
        {
            get
            {
                // Built once on first access and shared by all renderers through the static field.
                if (disabledImageColorMatrix == null)
                {
                    // SRGB luminance * normal image opacity
                    float[][] intensityTransform = new float[][]
                    {
                        new float[]{0.2125f, 0.2125f, 0.2125f, 0, 0},
                        new float[]{0.2577f, 0.2577f, 0.2577f, 0, 0},
                        new float[]{ 0.0361f, 0.0361f, 0.0361f, 0, 0},
                        new float[]{0, 0, 0, 1f, 0},
                        new float[]{0.38f, 0.38f, 0.38f, 0, 1}
                    };
                    // .7 opacity * global intensity (brightness, contrast) * mono-color'd
                    disabledImageColorMatrix = ControlPaintImport.MultiplyColorMatrix(
                        new float[][]
                        {
                            new float[]{1, 0, 0, 0, 0},
                            new float[]{0, 1, 0, 0, 0},
                            new float[]{0, 0, 1, 0, 0},
                            new float[]{0, 0, 0, .7f, 0},
                            new float[]{0, 0, 0, 0, 0},
                        },
                        intensityTransform);
                }
                return disabledImageColorMatrix;
            }
        }

        /// <inheritdoc/>
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            Rectangle iconBounds = e.ImageRectangle;
            Image img = e.Image;
            // Items with no image or an empty image rectangle are skipped.
            if (iconBounds != Rectangle.Empty && img != null)
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                Color overlayColor;
                // The overlay colour depends on state: light gray when disabled, gray on hover and
                // dark gray otherwise.
                if (!e.Item.Enabled)
                {
                    overlayColor = Color.LightGray;
                }
                else
                if (e.Item.Selected)
                {
                    overlayColor = Color.Gray;
                }
                else
                {
                    overlayColor =  Color.DarkGray;
                }

                ControlPaintImport.DrawImageColorized(e.Graphics, img, iconBounds, overlayColor);
                // As in PaintBackground, the modes go back to Default rather than to their
                // previous values.
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
            }
        }

        #endregion

        #region Border
        /// <inheritdoc/>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // The exact type is compared, so a plain ToolStrip gets no border while derived strips
            // such as StatusStrip or MenuStrip still get the base border.
            if (e.ToolStrip.GetType() == typeof(ToolStrip))
            {
                return;
            }

            base.OnRenderToolStripBorder(e);
        }
        #endregion

        #region Flat Button Appearance
        /// <summary>
        /// flat button appearance
        /// </summary>
        public class FlatButtonAppearance
        {
            /// <summary>
            /// Empty colours mean no override, and the painting code then falls back to colours
            /// derived from the item.
            /// </summary>
            private int borderSize = 1;
            private Color borderColor = Color.Empty;
            private Color checkedBackColor = Color.Empty;
            private Color mouseDownBackColor = Color.Empty;
            private Color mouseOverBackColor = Color.Empty;

            /// <summary>
            /// border color
            /// </summary>
            [DefaultValue(typeof(Color), "")]
            public Color BorderColor
            {
                get
                {
                    return this.borderColor;
                }
                set
                {
                    // Setting the current value does nothing, and Color.Transparent is refused
                    // with NotSupportedException.
                    if (this.borderColor != value)
                    {
                        if (value.Equals(Color.Transparent))
                        {
                            throw new NotSupportedException(SR.GetString("ButtonFlatAppearanceInvalidBorderColor"));
                        }
                        this.borderColor = value;
                    }
                }
            }

            /// <summary>
            /// border size
            /// </summary>
            [DefaultValue(1)]
            public int BorderSize
            {
                get
                {
                    return this.borderSize;
                }
                set
                {
                    if (this.borderSize != value)
                    {
                        // Zero is allowed and leaves the fill at full size. Negative widths throw
                        // ArgumentOutOfRangeException.
                        if (value < 0)
                        {
                            throw new ArgumentOutOfRangeException("BorderSize", value, SR.GetStringFormat("InvalidLowBoundArgumentEx", "BorderSize", value.ToString(CultureInfo.CurrentCulture), 0.ToString(CultureInfo.CurrentCulture)));
                        }
                        this.borderSize = value;
                    }
                }
            }

            /// <summary>
            /// check back color
            /// </summary>
            [DefaultValue(typeof(Color), "")]
            public Color CheckedBackColor
            {
                get
                {
                    return this.checkedBackColor;
                }
                set
                {
                    if (this.checkedBackColor != value)
                    {
                        this.checkedBackColor = value;
                    }
                }
            }

            /// <summary>
            /// mouse down back color
            /// </summary>
            [DefaultValue(typeof(Color), "")]
            public Color MouseDownBackColor
            {
                get
                {
                    return this.mouseDownBackColor;
                }
                set
                {
                    if (this.mouseDownBackColor != value)
                    {
                        this.mouseDownBackColor = value;
                    }
                }
            }

            /// <summary>
            /// mouse over back color
            /// </summary>
            [DefaultValue(typeof(Color), "")]
            public Color MouseOverBackColor
            {
                get
                {
                    return this.mouseOverBackColor;
                }
                set
                {
                    if (this.mouseOverBackColor != value)
                    {
                        this.mouseOverBackColor = value;
                    }
                }
            }
        }

        /// <summary>
        /// color data
        /// </summary>
        private class ColorData
        {
            /// <summary>
            /// Holds a snapshot of one item's colours and enabled state. The remaining fields keep
            /// their default values until Calculate fills them.
            /// </summary>
            internal Color buttonFace;

            internal Color buttonShadow;

            internal Color buttonShadowDark;

            internal Color constrastButtonShadow;

            internal Color windowText;

            internal Color windowDisabled;

            internal Color highlight;

            internal Color lowHighlight;

            internal Color lowButtonFace;

            /// <summary>
            /// Starts as the item's fore colour and may be replaced by FlatAppearance.BorderColor
            /// in InitPaint.
            /// </summary>
            internal Color windowFrame;

            internal Color backColor;

            internal Color foreColor;

            internal bool enabled;

            internal bool highContrast;

            internal ColorData(Color backColor, Color foreColor, bool enabled)
            {
                this.backColor = backColor;
                this.foreColor = foreColor;
                this.enabled = enabled;
                // High contrast is read once here, so a ColorData keeps the setting it was built
                // with.
                this.highContrast = SystemInformation.HighContrast;
            }

            internal ColorData(ToolStripItem control) : this(control.BackColor, control.ForeColor, control.Enabled)
            {
            }

            /// <summary>
            /// The parameterless form uses the standard control colours, as for an enabled control.
            /// </summary>
            internal ColorData() : this(SystemColors.Control, SystemColors.ControlText, true)
            {
            }

            internal ColorData Calculate()
            {
                this.buttonFace = this.backColor;
                // Color equality also compares how a colour was created. Only the
                // SystemColors.Control value itself selects the system palette; a colour with the
                // same ARGB value does not.
                if (this.backColor == SystemColors.Control)
                {
                    this.buttonShadow = SystemColors.ControlDark;
                    this.buttonShadowDark = SystemColors.ControlDarkDark;
                    this.highlight = SystemColors.ControlLightLight;
                }
                else if (!this.highContrast)
                {
                    this.buttonShadow = ControlPaint.Dark(this.backColor);
                    this.buttonShadowDark = ControlPaint.DarkDark(this.backColor);
                    this.highlight = ControlPaint.LightLight(this.backColor);
                }
                else
                {
                    // In high contrast the dark shadow uses the light-light variant instead of a
                    // darker colour.
                    this.buttonShadow = ControlPaint.Dark(this.backColor);
                    this.buttonShadowDark = ControlPaint.LightLight(this.backColor);
                    this.highlight = ControlPaint.LightLight(this.backColor);
                }
                this.windowDisabled = (this.highContrast ? SystemColors.GrayText : this.buttonShadow);
                // Dark faces are lightened by 20% and light faces darkened by 10%. Example: a face
                // of (50, 50, 50) has brightness below 0.5, so it becomes (60, 60, 60).
                float percentage = (this.buttonFace.GetBrightness() < 0.5f) ? 1.2f : 0.9f;
                // Color.FromArgb with three values makes the result fully opaque, whatever the
                // face's alpha.
                this.lowButtonFace = Color.FromArgb(ColorData.Adjust255(percentage, (int)this.buttonFace.R), ColorData.Adjust255(percentage, (int)this.buttonFace.G), ColorData.Adjust255(percentage, (int)this.buttonFace.B));
                percentage = ((this.highlight.GetBrightness() < 0.5f) ? 1.2f : 0.9f);
                this.lowHighlight = Color.FromArgb(ColorData.Adjust255(percentage, (int)this.highlight.R), ColorData.Adjust255(percentage, (int)this.highlight.G), ColorData.Adjust255(percentage, (int)this.highlight.B));
                // In high contrast with a custom face, highlight is replaced by its lowered form;
                // lowHighlight has already been computed from the original highlight.
                if (this.highContrast && this.backColor != SystemColors.Control)
                {
                    this.highlight = this.lowHighlight;
                }
                this.windowFrame = this.foreColor;
                // Dark faces use the lowered highlight as the contrast shadow, and light faces use
                // the ordinary shadow.
                if (this.buttonFace.GetBrightness() < 0.5f)
                {
                    this.constrastButtonShadow = this.lowHighlight;
                }
                else
                {
                    this.constrastButtonShadow = this.buttonShadow;
                }
                // Disabled items take the disabled colour for text, and in high contrast also for
                // the frame and the shadow.
                if (!this.enabled)
                {
                    this.windowText = this.windowDisabled;
                    if (this.highContrast)
                    {
                        this.windowFrame = this.windowDisabled;
                        this.buttonShadow = this.windowDisabled;
                    }
                }
                else
                {
                    this.windowText = this.windowFrame;
                }
                return this;
            }

            internal static int Adjust255(float percentage, int value)
            {
                // Scales one channel and clamps the result at 255; the cast truncates. Example:
                // 1.2 × 230 = 276 gives 255, and 1.2 × 101 = 121.2 gives 121.
                int scaled = (int)(percentage * (float)value);
                if (scaled <= 255)
                {
                    return scaled;
                }
                return 255;
            }
        }
        #endregion
    }
}
