/*
 * Maps Eto text and vertical alignment onto the Mac link label behind a link button. The control's
 * native object is cast to the link label type, so a control backed by anything else gives null
 * and the first member access throws; the shared Styles facade catches and logs that. Horizontal
 * alignment is written to and read from the label's Alignment property, and vertical alignment is
 * always reported as Center.
 */
using Eto.Forms;
using MonoMac.AppKit;
using EtoLinkLabel = Eto.Mac.Forms.Controls.LinkButtonHandler.EtoLinkLabel;

namespace UIStyle.Mac
{
    public static partial class Styles
    {
        public static class ButtonLinkStyles
        {
            public static void SetHorizontalAlign(Control control, TextAlignment value)
            {
                var label = (control.ControlObject as EtoLinkLabel);
                switch (value)
                {
                    case TextAlignment.Left:
                        label.Alignment = NSTextAlignment.Left;
                        break;
                    case TextAlignment.Center:
                        label.Alignment = NSTextAlignment.Center;
                        break;
                    case TextAlignment.Right:
                        label.Alignment = NSTextAlignment.Right;
                        break;
                    default:
                        break;
                }
            }
            public static void SetVerticalAlign(Control control, VerticalAlignment value)
            {

            }
            public static TextAlignment? GetHorizontalAlign(Control control)
            {
                var label = (control.ControlObject as EtoLinkLabel);
                // Natural and Justified have no Eto counterpart, so both read back as Center, and
                // any other native value reads as Left.
                switch (label.Alignment)
                {
                    case NSTextAlignment.Left:
                        return TextAlignment.Left;
                    case NSTextAlignment.Right:
                        return TextAlignment.Right;
                    case NSTextAlignment.Center:
                    case NSTextAlignment.Justified:
                    case NSTextAlignment.Natural:
                        return TextAlignment.Center;
                    default:
                        return TextAlignment.Left;
                }
            }
            public static VerticalAlignment? GetVerticalAlign(Control control)
            {
                return VerticalAlignment.Center;
            }
        }
    }
}
