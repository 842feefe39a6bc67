/*
 * Applies link button alignment to the WPF TextBlock behind the control. Horizontal alignment goes
 * to TextBlock.TextAlignment, which places the text inside the block, while vertical alignment
 * goes to the block's own VerticalAlignment, which places the block within its parent's layout
 * slot. Each Eto value has a direct WPF counterpart here, so a value that is set reads back the
 * same, except that Justify reads back as Center. Values outside the switches are ignored when
 * setting and read as Left or Top.
 */
using Eto.Forms;
using TextBlock = System.Windows.Controls.TextBlock;

namespace UIStyle.Wpf
{
    public static partial class Styles
    {
        public static class ButtonLinkStyles
        {
            public static void SetHorizontalAlign(Control control, TextAlignment value)
            {
                var tb = (control.ControlObject as TextBlock);
                switch (value)
                {
                    case TextAlignment.Left:
                        tb.TextAlignment = System.Windows.TextAlignment.Left;
                        break;
                    case TextAlignment.Center:
                        tb.TextAlignment = System.Windows.TextAlignment.Center;
                        break;
                    case TextAlignment.Right:
                        tb.TextAlignment = System.Windows.TextAlignment.Right;
                        break;
                    default:
                        break;
                }
            }
            public static void SetVerticalAlign(Control control, VerticalAlignment value)
            {
                var tb = (control.ControlObject as TextBlock);
                switch (value)
                {
                    case VerticalAlignment.Top:
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case VerticalAlignment.Bottom:
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case VerticalAlignment.Center:
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        break;
                    // Stretch sizes the block to fill its layout slot vertically instead of
                    // placing it at one edge.
                    case VerticalAlignment.Stretch:
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        break;
                    default:
                        break;
                }
            }
            public static TextAlignment? GetHorizontalAlign(Control control)
            {
                var tb = (control.ControlObject as TextBlock);
                switch (tb.TextAlignment)
                {
                    case System.Windows.TextAlignment.Left:
                        return TextAlignment.Left;
                    case System.Windows.TextAlignment.Right:
                        return TextAlignment.Right;
                    case System.Windows.TextAlignment.Center:
                    // Eto has no justified alignment, so Justify is reported as Center, and
                    // writing that result back replaces Justify with Center.
                    case System.Windows.TextAlignment.Justify:
                        return TextAlignment.Center;
                    // Only reached by values outside the four named WPF text alignments.
                    default:
                        return TextAlignment.Left;
                }
            }
            public static VerticalAlignment? GetVerticalAlign(Control control)
            {
                var tb = (control.ControlObject as TextBlock);
                switch (tb.VerticalAlignment)
                {
                    case System.Windows.VerticalAlignment.Top:
                        return VerticalAlignment.Top;
                    case System.Windows.VerticalAlignment.Bottom:
                        return VerticalAlignment.Bottom;
                    case System.Windows.VerticalAlignment.Center:
                        return VerticalAlignment.Center;
                    case System.Windows.VerticalAlignment.Stretch:
                        return VerticalAlignment.Stretch;
                    // Only reached by values outside the four named WPF vertical alignments.
                    default:
                        return VerticalAlignment.Top;
                }
            }
        }
    }
}
