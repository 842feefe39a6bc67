// Stand-in for MonoMac.AppKit (MonoMac.dll, macOS only, not served by any registry): only the types and
// members MacExtra.IOShell and UIStyle's Mac variant name. Plain objects: nothing is drawn.
// NSWorkspace cannot reveal files here; it keeps the URLs of its last ActivateFileViewer call.
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
    public enum NSTextAlignment
    {
        Left = 0,
        Right = 1,
        Center = 2,
        Justified = 3,
        Natural = 4,
    }

    public class NSView
    {
        public bool Hidden { get; set; }
    }

    public class NSControl : NSView
    {
        public bool Enabled { get; set; } = true;

        public NSTextAlignment Alignment { get; set; }
    }

    public class NSTextField : NSControl
    {
    }

    public class NSScroller : NSControl
    {
    }

    public class NSRulerView : NSView
    {
    }

    public class NSScrollView : NSView
    {
        public NSScroller HorizontalScroller { get; set; } = new NSScroller();

        public NSRulerView HorizontalRulerView { get; set; } = new NSRulerView();
    }

    public class NSTableView : NSControl
    {
        public double RowHeight { get; set; } = 17;

        public NSScrollView EnclosingScrollView { get; set; } = new NSScrollView();
    }

    public class NSWorkspace
    {
        public static NSWorkspace SharedWorkspace { get; } = new NSWorkspace();

        /// <summary>The URLs handed to the last ActivateFileViewer call (null before any; a test may reset it).</summary>
        public NSUrl[] LastFileViewerUrls { get; set; }

        public void ActivateFileViewer(NSUrl[] fileURLs)
        {
            LastFileViewerUrls = fileURLs;
        }
    }
}
