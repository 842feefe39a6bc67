/*
 * Paints menu bars, drop-down menus and their items, borders and separators from the visual
 * style's MENU class, with helpers for a tree-view glyph element, colour-matrix products and
 * tinting a monochrome image. Each override asks TryGetRenderer for one part and state. That call
 * repoints a single shared VisualStyleRenderer, or returns false when visual styles are off or the
 * part is undefined, in which case the override hands the event to the base
 * ToolStripSystemRenderer. Because the renderer is shared, each result must be used before the
 * next TryGetRenderer call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace SeldaZa.Windows.Forms
{
    /// <summary>
    /// A system renderer that paints menu strips and drop-down menus with the visual style's
    /// MENU parts (the Vista/Aero look) where the system supports them, and falls back to the
    /// system renderer otherwise.
    /// </summary>
    public class ToolStripSystemRendererAero : ToolStripSystemRenderer
    {
        private const string MenuClass = "MENU";
        /// <summary>
        /// Part numbers of the MENU class; each override pairs one of them with a state from the
        /// next line, or with 0.
        /// </summary>
        private const int MENU_BARBACKGROUND = 7, MENU_BARITEM = 8, MENU_POPUPBACKGROUND = 9, MENU_POPUPBORDERS = 10,
            MENU_POPUPGUTTER = 13, MENU_POPUPITEM = 14, MENU_POPUPSEPARATOR = 15;
        /// <summary>
        /// Bar states (MB_, MBI_) and popup-item states (MPI_); OnRenderMenuItemBackground picks
        /// among the MPI_ values from Enabled and Selected.
        /// </summary>
        private const int MB_ACTIVE = 1, MBI_NORMAL = 1, MBI_HOT = 2, MBI_PUSHED = 3, MPI_NORMAL = 1, MPI_HOT = 2, MPI_DISABLED = 3, MPI_DISABLEDHOT = 4;

        /// <summary>
        /// One renderer serves every part: it is created on the first success and repointed with
        /// SetParameters afterwards, so every successful call returns this same object.
        /// </summary>
        private VisualStyleRenderer renderer;

        private bool TryGetRenderer(int part, int state, out VisualStyleRenderer result)
        {
            result = null;
            if (!VisualStyleRenderer.IsSupported)
            {
                return false;
            }
            // An undefined element returns false without touching the shared renderer, so the
            // caller falls back to the base renderer.
            var element = VisualStyleElement.CreateElement(MenuClass, part, state);
            if (!VisualStyleRenderer.IsElementDefined(element))
            {
                return false;
            }
            if (renderer == null)
            {
                renderer = new VisualStyleRenderer(element);
            }
            else
            {
                renderer.SetParameters(element);
            }
            result = renderer;
            return true;
        }

        private static bool IsMenu(ToolStrip toolStrip) => toolStrip is MenuStrip || toolStrip is ToolStripDropDownMenu || toolStrip is ContextMenuStrip;

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // Menu bars take the bar background. Drop-down menus take the popup background,
            // ContextMenuStrip included because it derives from ToolStripDropDownMenu.
            if (e.ToolStrip is MenuStrip && TryGetRenderer(MENU_BARBACKGROUND, MB_ACTIVE, out var r))
            {
                r.DrawBackground(e.Graphics, e.AffectedBounds);
                return;
            }
            if (e.ToolStrip is ToolStripDropDownMenu menu && TryGetRenderer(MENU_POPUPBACKGROUND, 0, out r))
            {
                r.DrawBackground(e.Graphics, e.AffectedBounds);
                if (menu.ShowImageMargin || menu.ShowCheckMargin)
                {
                    // The gutter is Padding.Left + 24 wide and as tall as the menu; with
                    // Padding.Left = 2 it covers x 0 to 25. OnRenderSeparator starts its line at
                    // the same x.
                    Rectangle gutter = new Rectangle(0, 0, menu.Padding.Left + 24, menu.Height);
                    // This call repoints the shared renderer, so the popup background has to be
                    // drawn before it.
                    if (TryGetRenderer(MENU_POPUPGUTTER, 0, out r))
                    {
                        r.DrawBackground(e.Graphics, gutter);
                    }
                }
                return;
            }
            base.OnRenderToolStripBackground(e);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip is ToolStripDropDownMenu && TryGetRenderer(MENU_POPUPBORDERS, 0, out var r))
            {
                // The region is the client area minus the client area shrunk by 3 pixels on each
                // side, which leaves a 3-pixel frame. Clipping to it lets the border part paint
                // only that frame and leaves the interior as drawn.
                using (var region = new Region(e.ToolStrip.ClientRectangle))
                {
                    region.Exclude(Rectangle.Inflate(e.ToolStrip.ClientRectangle, -3, -3));
                    e.Graphics.SetClip(region, System.Drawing.Drawing2D.CombineMode.Replace);
                    r.DrawBackground(e.Graphics, e.ToolStrip.ClientRectangle);
                    e.Graphics.ResetClip();
                }
                return;
            }
            base.OnRenderToolStripBorder(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // The rectangle starts at the origin and takes the item's size, so it is given in the
            // item's own coordinates.
            Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
            if (e.Item.IsOnDropDown)
            {
                // Enabled and selected gives MPI_HOT; enabled alone gives MPI_NORMAL; disabled and
                // selected gives MPI_DISABLEDHOT; disabled alone gives MPI_DISABLED.
                int state = e.Item.Enabled ? (e.Item.Selected ? MPI_HOT : MPI_NORMAL) : (e.Item.Selected ? MPI_DISABLEDHOT : MPI_DISABLED);
                if (TryGetRenderer(MENU_POPUPITEM, state, out var r))
                {
                    // A normal item draws nothing, so the popup background shows through, yet it
                    // still returns so the base renderer paints nothing over it. Inflating by (-2,
                    // 0) narrows the highlight by 2 pixels on each side: a 120-wide item is lit
                    // from x 2 to 117.
                    if (state != MPI_NORMAL)
                    {
                        r.DrawBackground(e.Graphics, Rectangle.Inflate(bounds, -2, 0));
                    }
                    return;
                }
            }
            else if (IsMenu(e.ToolStrip))
            {
                var item = e.Item as ToolStripMenuItem;
                // An item whose drop-down is open shows as pushed even after the mouse leaves it.
                // Items that are not a ToolStripMenuItem can only be hot or normal.
                int state = item != null && item.DropDown.Visible ? MBI_PUSHED : e.Item.Selected ? MBI_HOT : MBI_NORMAL;
                if (TryGetRenderer(MENU_BARITEM, state, out var r))
                {
                    r.DrawBackground(e.Graphics, bounds);
                    return;
                }
            }
            // Reached when the part is unavailable, or when the item is neither on a drop-down nor
            // on a menu strip.
            base.OnRenderMenuItemBackground(e);
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            if (e.Item.IsOnDropDown && TryGetRenderer(MENU_POPUPSEPARATOR, 0, out var r))
            {
                var dropDown = e.ToolStrip as ToolStripDropDownMenu;
                // The line starts right of the gutter (Padding.Left + 24), or 2 pixels in when no
                // margin is shown. With Padding.Left 2 on a 150-wide item it spans x 26 to 149, a
                // width of 124.
                int left = dropDown != null && (dropDown.ShowImageMargin || dropDown.ShowCheckMargin) ? dropDown.Padding.Left + 24 : 2;
                Rectangle bounds = new Rectangle(left, 0, e.Item.Width - left, e.Item.Height);
                r.DrawBackground(e.Graphics, bounds);
                return;
            }
            base.OnRenderSeparator(e);
        }
    }

    /// <summary>Brushes of the library's control colours.</summary>
    public static class ControlBrushes
    {
        /// <summary>The colour of command links and clickable names.</summary>
        public static Brush CommandNormal { get; } = new SolidBrush(Color.FromArgb(0, 102, 204));
    }

    /// <summary>Visual style elements that VisualStyleElement does not predefine.</summary>
    public static class VisualStyleElementEx
    {
        public static class ExplorerTreeView
        {
            /// <summary>
            /// Part 2 of this class with states 1 and 2 gives the Closed and Opened glyphs; each
            /// property read builds a new element.
            /// </summary>
            private const string ClassName = "Explorer::TreeView";

            public static class Glyph
            {
                private const int Part = 2;

                public static VisualStyleElement Closed => VisualStyleElement.CreateElement(ClassName, Part, 1);

                public static VisualStyleElement Opened => VisualStyleElement.CreateElement(ClassName, Part, 2);
            }
        }
    }

    /// <summary>Colour helpers that ControlPaint keeps private.</summary>
    public static class ControlPaintImport
    {
        /// <summary>The 5x5 product matrix2 x matrix1 (row vectors: applies matrix2, then matrix1).</summary>
        public static ColorMatrix MultiplyColorMatrix(float[][] matrix1, float[][] matrix2)
        {
            const int size = 5;
            float[][] result = new float[size][];
            for (int i = 0; i < size; i++)
            {
                result[i] = new float[size];
                for (int j = 0; j < size; j++)
                {
                    float sum = 0;
                    for (int k = 0; k < size; k++)
                    {
                        // Entry (i, j) is row i of matrix2 times column j of matrix1, so both
                        // arguments need at least 5 rows of 5 values.
                        sum += matrix2[i][k] * matrix1[k][j];
                    }
                    result[i][j] = sum;
                }
            }
            return new ColorMatrix(result);
        }

        /// <summary>
        /// Draws an image with its black mapped to <paramref name="replaceBlack"/> and white kept:
        /// a monochrome icon comes out in that colour, transparency kept.
        /// </summary>
        public static void DrawImageColorized(Graphics graphics, Image image, Rectangle destination, Color replaceBlack)
        {
            // ColorMatrix works on row vectors [R G B A 1] in the range 0..1, so output red is
            // dr·(R+G+B) + r, and likewise for green and blue. Black gives (r, g, b); white gives
            // 3·dr + r = 1, so it stays white. For a pure red target, r=1 gives dr=0 and
            // dg=db=1/3, so black becomes red.
            float r = replaceBlack.R / 255f, g = replaceBlack.G / 255f, b = replaceBlack.B / 255f;
            float dr = (1f - r) / 3f, dg = (1f - g) / 3f, db = (1f - b) / 3f;
            // The fourth row multiplies the source alpha by the target's alpha: an opaque target
            // leaves it unchanged, a half-transparent one halves it.
            var matrix = new ColorMatrix(new[]
            {
                new[] { dr, dg, db, 0f, 0f },
                new[] { dr, dg, db, 0f, 0f },
                new[] { dr, dg, db, 0f, 0f },
                new[] { 0f, 0f, 0f, replaceBlack.A / 255f, 0f },
                new[] { r, g, b, 0f, 1f },
            });
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                // The source rectangle is the whole image in pixels, stretched to fit destination.
                graphics.DrawImage(image, destination, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
