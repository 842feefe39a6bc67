/*
 * Reads and writes the alignment of a WinForms LinkLabel through its single ContentAlignment
 * value, which holds both axes as one bit of a three-by-three grid: rows Top, Middle and Bottom
 * use bits 0 to 2, 4 to 6 and 8 to 10, and columns Left, Center and Right are the lowest, middle
 * and highest bit of each row. Each setter reads the current row or column from TextAlign and
 * computes the new flag arithmetically, so the other axis is kept. The getters decode the flag to
 * one axis, defaulting to Left or Top for a value outside the nine.
 */
using Eto.Forms;
using System.Windows.Forms;
using System.Drawing;
using System;
using Control = Eto.Forms.Control;

namespace UIStyle.WinForms
{
    public static partial class Styles
    {
        public static class ButtonLinkStyles
        {
            public static void SetHorizontalAlign(Control control, TextAlignment value)
            {
                var label = (control.ControlObject as LinkLabel);
                switch (label.TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.TopRight:
                        // Top row uses bits 0 to 2: an integer value of 1 gives 2^1 = 2,
                        // TopCenter.
                        label.TextAlign = (ContentAlignment)Math.Pow(2, (int)value);
                        break;
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        // Middle row starts at bit 4: an integer value of 2 gives 2^6 = 64,
                        // MiddleRight.
                        label.TextAlign = (ContentAlignment)Math.Pow(2, 4 + (int)value);
                        break;
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        // Bottom row starts at bit 8: an integer value of 0 gives 2^8 = 256,
                        // BottomLeft.
                        label.TextAlign = (ContentAlignment)Math.Pow(2, 8 + (int)value);
                        break;
                    default:
                        break;
                }
            }
            public static void SetVerticalAlign(Control control, VerticalAlignment value)
            {
                var label = (control.ControlObject as LinkLabel);
                switch (label.TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        // Left is the lowest bit of each row, so 16^value picks the row: integer
                        // values 0, 1 and 2 give 1, 16 and 256, that is TopLeft, MiddleLeft and
                        // BottomLeft.
                        label.TextAlign = (ContentAlignment)Math.Pow(16, (int)value);
                        break;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        // Doubling moves one bit higher within the row, to the Center column: an
                        // integer value of 1 gives 16 * 2 = 32, MiddleCenter.
                        label.TextAlign = (ContentAlignment)((int)Math.Pow(16, (int)value) * 2);
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        // Multiplying by 4 picks the Right column: an integer value of 2 gives 256
                        // * 4 = 1024, BottomRight.
                        label.TextAlign = (ContentAlignment)((int)Math.Pow(16, (int)value) * 4);
                        break;
                    default:
                        break;
                }
            }
            public static TextAlignment? GetHorizontalAlign(Control control)
            {
                var t = (control.ControlObject as LinkLabel).TextAlign;
                switch (t)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        return TextAlignment.Left;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        return TextAlignment.Center;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        return TextAlignment.Right;
                    default:
                        return TextAlignment.Left;
                }
            }
            public static VerticalAlignment? GetVerticalAlign(Control control)
            {
                var t = (control.ControlObject as LinkLabel).TextAlign;
                switch (t)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.TopRight:
                        return VerticalAlignment.Top;
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        return VerticalAlignment.Center;
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        return VerticalAlignment.Bottom;
                    default:
                        return VerticalAlignment.Top;
                }
            }
        }
    }
}
