using System.Drawing;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>A ContextMenu that can open in a given direction from a point.</summary>
    public class ContextMenuEx : ContextMenu
    {
        private const int SeparatorHeight = 9;

        /// <summary>
        /// Shows the menu at <paramref name="position"/> (client coordinates of
        /// <paramref name="control"/>), opening above or below it and to its left or right.
        /// </summary>
        public void Show(Control control, Point position, ToolStripDropDownDirection direction)
        {
            bool above = direction == ToolStripDropDownDirection.AboveLeft || direction == ToolStripDropDownDirection.AboveRight;
            bool left = direction == ToolStripDropDownDirection.AboveLeft || direction == ToolStripDropDownDirection.BelowLeft
                || direction == ToolStripDropDownDirection.Left;
            if (above)
            {
                position.Y -= EstimateHeight();
            }
            else if (direction == ToolStripDropDownDirection.Right)
            {
                position.X += control.Width;
            }
            Show(control, position, left ? LeftRightAlignment.Left : LeftRightAlignment.Right);
        }

        private int EstimateHeight()
        {
            int height = 6;
            int itemHeight = System.Math.Max(SystemInformation.MenuHeight, SystemInformation.MenuFont.Height + 8);
            foreach (MenuItem item in MenuItems)
            {
                if (item.Visible)
                {
                    height += item.Text == "-" ? SeparatorHeight : itemHeight;
                }
            }
            return height;
        }
    }
}
