/*
 * Panel that adds an extended window style bit to its base creation parameters, skips the default
 * background pass and fills itself with BackColor in OnPaint.
 */
using System.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
    internal class TransparentPanel : Panel
    {
        public TransparentPanel()
        {
            // Drawing goes through OnPaint into an off-screen buffer.
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;

                cp.ExStyle |= 0x20;

                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        { }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor);
        }
    }
}
