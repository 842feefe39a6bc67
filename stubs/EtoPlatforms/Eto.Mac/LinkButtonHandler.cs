// Stand-in for Eto.Mac's link button handler (Eto.Mac.dll from Eto.Platform.Mac, not served by any
// registry): only the nested label type UIStyle's Mac variant casts to, an AppKit text field
// (from the MonoMac stand-in) as in Eto.
using MonoMac.AppKit;

namespace Eto.Mac.Forms.Controls
{
    public class LinkButtonHandler
    {
        public class EtoLinkLabel : NSTextField
        {
        }
    }
}
