/*
 * Paints a two-part background on an assigned container: white at the top, and a grey footer band
 * with a light line along its top edge. The band starts just above the highest visible, undocked,
 * bottom-anchored child. Each layout event repaints the container, so the band follows controls as
 * they move or the window resizes. Assigning null or disposing the component detaches both
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>
    /// Gives a dialog the Vista look: a white content area and a grey footer band, with a
    /// separator line, behind the controls anchored to the bottom of the dialog.
    /// </summary>
    public class VistaDialogRenderer : Component
    {
        private const int FooterMargin = 11;

        private ContainerControl containerControl;

        public VistaDialogRenderer()
        {
        }

        public VistaDialogRenderer(IContainer container) : this()
        {
            container?.Add(this);
        }

        [DefaultValue(null)]
        public ContainerControl ContainerControl
        {
            get => containerControl;
            // The old container is unhooked first so it stops drawing the band once another
            // container is assigned.
            set
            {
                if (containerControl != null)
                {
                    containerControl.Paint -= Container_Paint;
                    containerControl.Layout -= Container_Layout;
                }
                containerControl = value;
                if (containerControl != null)
                {
                    containerControl.BackColor = SystemColors.Window;
                    containerControl.Paint += Container_Paint;
                    containerControl.Layout += Container_Layout;
                    containerControl.Invalidate();
                }
            }
        }

        /// <summary>The top of the footer band: above the highest bottom-anchored control.</summary>
        private int GetFooterTop()
        {
            // Controls anchored to both Top and Bottom stretch with the window and are left out,
            // as are docked and hidden ones.
            var footerControls = containerControl.Controls.Cast<Control>()
                .Where(k => k.Visible && k.Dock == DockStyle.None && (k.Anchor & (AnchorStyles.Top | AnchorStyles.Bottom)) == AnchorStyles.Bottom)
                .ToArray();
            if (footerControls.Length == 0)
            {
                // With no footer controls the top equals the client height, which makes Paint draw
                // nothing.
                return containerControl.ClientSize.Height;
            }
            // For footer controls at y 300 and 312 the band starts at 300 minus 11, which is 289;
            // a control at y 5 gives 0 rather than -6.
            return Math.Max(0, footerControls.Min(k => k.Top) - FooterMargin);
        }

        private void Container_Layout(object sender, LayoutEventArgs e)
        {
            // Moving or resizing a child changes where the band starts, so the whole container is
            // redrawn.
            containerControl.Invalidate();
        }

        private void Container_Paint(object sender, PaintEventArgs e)
        {
            int top = GetFooterTop();
            Size client = containerControl.ClientSize;
            if (top >= client.Height)
            {
                return;
            }
            e.Graphics.FillRectangle(SystemBrushes.Control, 0, top, client.Width, client.Height - top);
            e.Graphics.DrawLine(SystemPens.ControlLight, 0, top, client.Width, top);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ContainerControl = null;
            }
            base.Dispose(disposing);
        }
    }
}
