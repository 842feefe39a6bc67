/*
 * Paints flat backgrounds and borders for tool strip buttons, and leaves MenuStrip items to the
 * base renderer. Each item is painted in one of three states (pressed, hovered or normal) and by
 * its check state. Each state first calls InitPaint, which builds a ColorData palette from the
 * item's colors and the system high-contrast setting. Set FlatAppearance colors take priority over
 * the computed palette, and a BorderSize other than 1 switches to a band-drawn border. The
 * renderer also draws item images with high-quality smoothing and draws no border around a plain
 * ToolStrip.
 */
namespace Sims4TrayImporter.Controls
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.ComponentModel;
    using SeldaZa.Utils;
    using SeldaZa.Windows.Forms;

    /// <summary>
    /// 支持更改按钮边框颜色、进向里填充的重绘。
    /// </summary>
    internal class ToolStripFlatRenderer : ToolStripSystemRendererAero
    {
        /// <summary>
        /// Define custom rendering for ToolStripButton and derived classes.
        /// </summary>
        /// <param name="e">A <see cref="ToolStripItemRenderEventArgs"/> that contains the event data.</param>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // Items on a MenuStrip keep base rendering; items on every other strip get the flat
            // painting.
            if (e.ToolStrip is MenuStrip)
            {
                base.OnRenderButtonBackground(e);
            }
            else
            {
                this.Paint(e);
            }
        }

        private void Paint(ToolStripItemRenderEventArgs e)
        {
            // Pressed is tested before Selected, so an item that is both pressed and hovered is
            // painted with the pressed colors.
            if (e.Item.Pressed)
            {
                this.PaintDown(e);
            }
            else if (e.Item.Selected)
            {
                this.PaintOver(e);
            }
            else
            {
                this.PaintUp(e);
            }
        }

        private void PaintBackground(Graphics g, Rectangle r, Color c)
        {
            Rectangle gradientRect = r;
            // The fill is inset by BorderSize so it leaves room for the border drawn afterwards.
            // For example, a 24x22 item with BorderSize 2 is filled at (2,2) with size 20x18.
            gradientRect.Inflate(-this.FlatAppearance.BorderSize, -this.FlatAppearance.BorderSize);
            // If the inset leaves no area, for example when the border is wider than half the
            // item, nothing is filled.
            if ((gradientRect.Width > 0) && (gradientRect.Height > 0))
            {
                bool systemColor = c.IsSystemColor;
                // System colors come from shared SystemBrushes, which must not be disposed, so the
                // finally block disposes only the brush created here.
                Brush brush = systemColor ? SystemBrushes.FromSystemColor(c) : new SolidBrush(c);
                try
                {
                    g.FillRectangle(brush, gradientRect);
                }
                finally
                {
                    if (!systemColor)
                    {
                        brush?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Item types other than ToolStripButton have no check state and are painted as unchecked.
        /// </summary>
        private static CheckState GetState(ToolStripItemRenderEventArgs e)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            if (button == null)
            {
                return CheckState.Unchecked;
            }
            return button.CheckState;
        }

        /// <summary>
        /// Takes the per-channel integer average, alpha included, and truncates the result. For
        /// example, red channels 200 and 100 give 150, and green channels 100 and 51 give 75.
        /// </summary>
        private static Color MixedColor(Color color1, Color color2)
        {
            byte a1 = color1.A;
            byte r1 = color1.R;
            byte g1 = color1.G;
            byte b1 = color1.B;

            byte a2 = color2.A;
            byte r2 = color2.R;
            byte g2 = color2.G;
            byte b2 = color2.B;

            int a = (a1 + a2) / 2;
            int r = (r1 + r2) / 2;
            int g = (g1 + g2) / 2;
            int b = (b1 + b2) / 2;

            return Color.FromArgb(a, r, g, b);
        }

        private void InitPaint(ToolStripItemRenderEventArgs e, out bool customBorder, out ColorData colorData, out Rectangle clientRectangle, out Color backColor)
        {
            // The border counts as custom when its size differs from the default 1 or a border
            // color is set; otherwise the paint paths choose the border themselves.
            customBorder = (this.FlatAppearance.BorderSize != 1) || !this.FlatAppearance.BorderColor.IsEmpty;
            colorData = new ColorData(e.Item).Calculate();
            // 设置新的边框颜色
            if (!this.FlatAppearance.BorderColor.IsEmpty)
            {
                // Because windowFrame is overridden here, every later border draw in all three
                // paint paths uses the configured color.
                colorData.windowFrame = this.FlatAppearance.BorderColor;
            }
            // The rectangle starts at the origin with the item's size, so the background and
            // border cover the whole item.
            clientRectangle = new Rectangle(Point.Empty, e.Item.Bounds.Size);
            backColor = e.Item.BackColor;
        }

        private void PaintDown(ToolStripItemRenderEventArgs e)
        {
            bool customBorder;
            ColorData colorData;
            Rectangle clientRectangle;
            Color backColor;
            this.InitPaint(e, out customBorder, out colorData, out clientRectangle, out backColor);
            CheckState state = GetState(e);
            // MouseDownBackColor, when set, wins over any check state.
            if (!this.FlatAppearance.MouseDownBackColor.IsEmpty)
            {
                backColor = this.FlatAppearance.MouseDownBackColor;
            }
            else
            {
                // Unchecked and Checked items get the same pressed color, and only Indeterminate
                // is blended with the button face.
                switch (state)
                {
                    case CheckState.Unchecked:
                        backColor = colorData.highContrast ? colorData.buttonShadow : colorData.lowHighlight;
                        break;

                    case CheckState.Checked:
                        backColor = colorData.highContrast ? colorData.buttonShadow : colorData.lowHighlight;
                        break;

                    case CheckState.Indeterminate:
                        //暂不确定什么时候触发，暂时按下与check态进行颜色混合，不考虑混合中和性。
                        backColor = MixedColor(colorData.highContrast ? colorData.buttonShadow : colorData.lowHighlight, colorData.buttonFace);
                        break;
                }
            }

            Graphics g = e.Graphics;
            this.PaintBackground(g, clientRectangle, backColor);

            // A custom border takes the band or single-pixel form depending on its size. Without
            // one, checked items in high contrast get two borders on the same rectangle with
            // buttonShadow drawn last, and all other items get a single frame.
            if (customBorder)
            {
                if (this.FlatAppearance.BorderSize != 1)
                {
                    ToolStripFlatRenderer.DrawFlatBorderWithSize(g, clientRectangle, colorData.windowFrame, this.FlatAppearance.BorderSize);
                }
                else
                {
                    ToolStripFlatRenderer.DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
                }
            }
            else if ((state == CheckState.Checked) && SystemInformation.HighContrast)
            {
                ToolStripFlatRenderer.DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
                ToolStripFlatRenderer.DrawFlatBorder(g, clientRectangle, colorData.buttonShadow);
            }
            else
            {
                ToolStripFlatRenderer.DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
            }
        }

        private void PaintOver(ToolStripItemRenderEventArgs e)
        {
            // In high contrast, hovering looks the same as the normal state.
            if (SystemInformation.HighContrast)
            {
                this.PaintUp(e);
            }
            else
            {
                bool customBorder;
                ColorData colorData;
                Rectangle clientRectangle;
                Color backColor;
                this.InitPaint(e, out customBorder, out colorData, out clientRectangle, out backColor);
                CheckState state = GetState(e);
                // The hover color is chosen in order of priority: MouseOverBackColor; then, if
                // CheckedBackColor is set, checked and indeterminate items blend it with
                // lowButtonFace while unchecked items get plain lowButtonFace; otherwise only
                // indeterminate items are blended.
                if (!this.FlatAppearance.MouseOverBackColor.IsEmpty)
                {
                    backColor = this.FlatAppearance.MouseOverBackColor;
                }
                else if (!this.FlatAppearance.CheckedBackColor.IsEmpty)
                {
                    backColor = (state != CheckState.Checked && state != CheckState.Indeterminate) ? colorData.lowButtonFace : MixedColor(this.FlatAppearance.CheckedBackColor, colorData.lowButtonFace);
                }
                else
                {
                    backColor = (state != CheckState.Indeterminate) ? colorData.lowButtonFace : MixedColor(colorData.buttonFace, colorData.lowButtonFace);
                }

                Graphics g = e.Graphics;
                this.PaintBackground(g, clientRectangle, colorData.highContrast ? SystemColors.Highlight : backColor);
                if (customBorder)
                {
                    if (this.FlatAppearance.BorderSize != 1)
                    {
                        ToolStripFlatRenderer.DrawFlatBorderWithSize(g, clientRectangle, colorData.windowFrame, this.FlatAppearance.BorderSize);
                    }
                    else
                    {
                        ToolStripFlatRenderer.DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
                    }
                }
                else if (state == CheckState.Unchecked)
                {
                    ToolStripFlatRenderer.DrawFlatBorder(g, clientRectangle, colorData.windowFrame);
                }
            }
        }

        /// <summary>
        /// An unchecked item keeps its own BackColor from InitPaint because the switch has no
        /// Unchecked case. No border is drawn in this state.
        /// </summary>
        private void PaintUp(ToolStripItemRenderEventArgs e)
        {
            bool customBorder;
            ColorData colorData;
            Rectangle clientRectangle;
            Color backColor;
            this.InitPaint(e, out customBorder, out colorData, out clientRectangle, out backColor);
            CheckState state = GetState(e);
            switch (state)
            {
                case CheckState.Checked:
                    backColor = !this.FlatAppearance.CheckedBackColor.IsEmpty ? this.FlatAppearance.CheckedBackColor : colorData.highlight;
                    break;

                case CheckState.Indeterminate:
                    backColor = MixedColor(!this.FlatAppearance.CheckedBackColor.IsEmpty ? this.FlatAppearance.CheckedBackColor : colorData.highlight, colorData.buttonFace);
                    break;
            }

            Graphics g = e.Graphics;
            this.PaintBackground(g, clientRectangle, colorData.highContrast ? SystemColors.Highlight : backColor);
        }

        /// <summary>
        /// A palette derived from a back color, a fore color, the enabled flag and the
        /// high-contrast setting read at construction. The derived fields are meaningful only after
        /// Calculate, which returns the same instance so it can be chained after the constructor.
        /// </summary>
        private class ColorData
        {
            internal Color buttonFace;
            internal Color buttonShadow;
            internal Color buttonShadowDark;
            internal Color constrastButtonShadow;
            internal Color windowText;
            internal Color windowDisabled;
            internal Color highlight;
            internal Color lowHighlight;
            internal Color lowButtonFace;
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
                this.highContrast = SystemInformation.HighContrast;
            }

            internal ColorData(ToolStripItem control)
                : this(control.BackColor, control.ForeColor, control.Enabled)
            {
            }

            internal ColorData()
                : this(Control.DefaultBackColor, Control.DefaultForeColor, true)
            {
            }

            internal ColorData Calculate()
            {
                this.buttonFace = this.backColor;
                // The standard control color uses the system's own shades. Other colors are shaded
                // with ControlPaint, and in high contrast buttonShadowDark is taken as a light
                // tint instead of a dark one.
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
                    this.buttonShadow = ControlPaint.Dark(this.backColor);
                    this.buttonShadowDark = ControlPaint.LightLight(this.backColor);
                    this.highlight = ControlPaint.LightLight(this.backColor);
                }
                this.windowDisabled = this.highContrast ? SystemColors.GrayText : this.buttonShadow;
                // A dark face is brightened by 20% and a light face darkened by 10%. For example,
                // face (240,240,240) has brightness 0.94, so it is scaled by 0.9 to (216,216,216).
                // The three-argument FromArgb makes the result fully opaque.
                float percentage = (this.buttonFace.GetBrightness() < 0.5f) ? 1.2f : 0.9f;
                this.lowButtonFace = Color.FromArgb(Adjust255(percentage, this.buttonFace.R), Adjust255(percentage, this.buttonFace.G), Adjust255(percentage, this.buttonFace.B));
                percentage = (this.highlight.GetBrightness() < 0.5f) ? 1.2f : 0.9f;
                this.lowHighlight = Color.FromArgb(Adjust255(percentage, this.highlight.R), Adjust255(percentage, this.highlight.G), Adjust255(percentage, this.highlight.B));
                // This step comes after lowHighlight has been computed from the original
                // highlight, so the replacement uses the adjusted shade rather than feeding back
                // into it.
                if (this.highContrast && (this.backColor != SystemColors.Control))
                {
                    this.highlight = this.lowHighlight;
                }
                // The frame defaults to the fore color; InitPaint may replace it after Calculate
                // returns.
                this.windowFrame = this.foreColor;
                if (this.buttonFace.GetBrightness() < 0.5f)
                {
                    this.constrastButtonShadow = this.lowHighlight;
                }
                else
                {
                    this.constrastButtonShadow = this.buttonShadow;
                }
                // A disabled item takes the disabled color for its text, and in high contrast also
                // for its frame and shadow.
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

            /// <summary>
            /// Truncates the scaled value toward zero and clamps it to 255. For example, 1.2 × 230
            /// = 276 becomes 255, and 1.2 × 100 gives 120. Inputs are channel values from 0 to 255
            /// and the percentages are positive, so no lower clamp is needed.
            /// </summary>
            internal static int Adjust255(float percentage, int value)
            {
                int scaled = (int)(percentage * value);
                if (scaled > 0xff)
                {
                    return 0xff;
                }
                return scaled;
            }
        }

        /// <summary>
        /// Draws the border as four filled bands. The top and bottom bands span only between the
        /// side bands, so corners are not painted twice. For a 24x22 rectangle with size 3: the
        /// sides are at x 0 and x 21 with width 3 and height 22, and the top and bottom bands are
        /// 18 wide at y 0 and y 19.
        /// </summary>
        private static void DrawFlatBorderWithSize(Graphics g, Rectangle r, Color c, int size)
        {
            if ((r.Width > 0) && (r.Height > 0))
            {
                bool systemColor = c.IsSystemColor;
                Brush brush = (size > 1 || !systemColor) ? new SolidBrush(c) : SystemBrushes.FromSystemColor(c);
                try
                {
                    // The band width is limited to the rectangle's shorter side.
                    size = Math.Min(size, Math.Min(r.Width, r.Height));
                    g.FillRectangle(brush, r.X, r.Y, size, r.Height);
                    g.FillRectangle(brush, r.X + r.Width - size, r.Y, size, r.Height);
                    g.FillRectangle(brush, r.X + size, r.Y, r.Width - size * 2, size);
                    g.FillRectangle(brush, r.X + size, r.Y + r.Height - size, r.Width - size * 2, size);
                }
                finally
                {
                    if (!systemColor)
                    {
                        brush?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Draws a solid line one pixel wide around the rectangle.
        /// </summary>
        private static void DrawFlatBorder(Graphics g, Rectangle r, Color c)
        {
            ControlPaint.DrawBorder(g, r, c, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Gets or sets the flat style appearance of <see cref="ToolStripFlatRenderer"/> controls.
        /// </summary>
        public ToolStripFlatRenderer.FlatButtonAppearance FlatAppearance { get; set; } = new ToolStripFlatRenderer.FlatButtonAppearance();

        /// <summary>
        /// Define custom rendering for ToolStripItem.Image.
        /// </summary>
        /// <param name="e">A <see cref="ToolStripItemImageRenderEventArgs"/> that contains the event data.</param>
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            // Smoothing and pixel offset are set to high quality only for the image draw, then
            // reset to Default rather than to their previous values.
            if (e.Image != null)
            {
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // A hovered item draws the whole source image straight into ImageRectangle without
                // the base renderer. A pressed item passes a fresh copy of the arguments to the
                // base renderer, and any other item passes the original arguments.
                if (e.Item.Selected)
                {
                    var imageSize = e.Image.Size;
                    e.Graphics.DrawImage(e.Image, e.ImageRectangle, 0, 0, imageSize.Width, imageSize.Height, GraphicsUnit.Pixel);
                }
                else if (e.Item.Pressed)
                {
                    ToolStripItemImageRenderEventArgs newArgs = new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, e.Image, e.ImageRectangle);
                    base.OnRenderItemImage(newArgs);
                }
                else
                {
                    base.OnRenderItemImage(e);
                }
                e.Graphics.SmoothingMode = SmoothingMode.Default;
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;
            }
        }

        /// <summary>
        /// 设置不绘制ToolStrip的边框。
        /// </summary>
        /// <param name="e">A <see cref="ToolStripRenderEventArgs"/> that contains the event data.</param>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // The exact type check skips the border only for a plain ToolStrip; derived strip
            // types still get the base border.
            if (e.ToolStrip.GetType() == typeof(ToolStrip))
            {
                return;
            }
            base.OnRenderToolStripBorder(e);
        }

        /// <summary>
        /// 自定义边框样式。参考FlatButtonAppearance
        /// </summary>
        public class FlatButtonAppearance
        {
            /// <summary>
            /// Empty colors mean "not set", and the paint paths test IsEmpty to fall back to the
            /// computed palette. A BorderSize of 1 with no border color means no custom border.
            /// </summary>
            private int borderSize = 1;
            private Color borderColor = Color.Empty;
            private Color checkedBackColor = Color.Empty;
            private Color mouseDownBackColor = Color.Empty;
            private Color mouseOverBackColor = Color.Empty;

            /// <summary>
            /// 获取或设置按钮边框的颜色。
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
                    if (this.borderColor != value)
                    {
                        // Setting the same value does nothing. Color.Transparent is rejected with
                        // NotSupportedException.
                        if (value.Equals(Color.Transparent))
                        {
                            throw new System.NotSupportedException(SR.GetString("ButtonFlatAppearanceInvalidBorderColor"));
                        }

                        this.borderColor = value;
                    }
                }
            }

            /// <summary>
            /// 获取或设置按钮边框的大小。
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
                        // Negative sizes throw, but zero is allowed. With BorderSize 0 the border
                        // counts as custom, the four bands have zero width and draw nothing, and
                        // the background fills the whole item.
                        if (value < 0)
                        {
                            throw new ArgumentOutOfRangeException("BorderSize", value, SR.GetStringFormat("InvalidLowBoundArgumentEx", "BorderSize", value.ToString(System.Globalization.CultureInfo.CurrentCulture), 0.ToString(System.Globalization.CultureInfo.CurrentCulture)));
                        }
                        this.borderSize = value;
                    }
                }
            }

            /// <summary>
            /// 获取或设置选定的ToolStripButton.Checked = true的颜色。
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
                    // Unlike BorderColor, any color is accepted here, including Transparent.
                    if (checkedBackColor != value)
                    {
                        checkedBackColor = value;
                    }
                }
            }

            /// <summary>
            /// 获取或设置按钮鼠标按下时的颜色。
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
                    if (mouseDownBackColor != value)
                    {
                        mouseDownBackColor = value;
                    }
                }
            }

            /// <summary>
            /// 获取或设置按钮处于光标选中时的颜色。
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
                    if (mouseOverBackColor != value)
                    {
                        mouseOverBackColor = value;
                    }
                }
            }
        }
    }
}
