/*
 * Holds the mutable snap state that a SnapController shares between its form handlers and window
 * hook.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs {
    class SnapInfo {
        public bool WasSnapped = true;
        public bool IsSnapped = true;
        public bool BeginMove = false;
        public SnapMode SnapMode = SnapMode.Top;
        public int SnapY;
        public Point StartDragMousePos;
        public Rectangle OldBounds;
        /// <summary>
        /// Sixteen times the system drag size, so 4x4 gives 64x64.
        /// </summary>
        public Size UnsnapSize = new Size(SystemInformation.DragSize.Width << 4, SystemInformation.DragSize.Height << 4);
    }
}
