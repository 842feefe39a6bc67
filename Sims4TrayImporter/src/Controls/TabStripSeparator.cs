/*
 * Provides a separator that is 6 pixels thick in one direction and takes its length from the strip
 * it sits in. In drop-down menus it spans the menu's inner width. Elsewhere an unbounded width
 * becomes the strip's inner width, and IsVertical decides whether the 6 runs across or down.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// tab strip separator
    /// </summary>
    public class TabStripSeparator:ToolStripSeparator
    {
        /// <inheritdoc/>
        public TabStripSeparator()
        {
            // Created disabled, so it does not take clicks.
            this.Enabled = false;
        }

        private bool IsVertical
        {
            get
            {
                // False inside drop-down menus; otherwise true for every layout except
                // VerticalStackWithOverflow.
                ToolStrip parent = this.Parent ?? this.Owner;

                if (parent is ToolStripDropDownMenu)
                {
                    return false;
                }

                return parent.LayoutStyle != ToolStripLayoutStyle.VerticalStackWithOverflow;
            }
        }

        /// <inheritdoc/>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            ToolStrip parent = this.Parent ?? this.Owner;

            if (parent == null)
            {
                // With no parent or owner yet there is nothing to size against, so a 6 by 6 square
                // is returned.
                return new Size(6, 6);
            }

            if (parent is ToolStripDropDownMenu)
            {
                return new Size(parent.Width - parent.Padding.Horizontal, 6);
            }

            if (parent.LayoutStyle != ToolStripLayoutStyle.HorizontalStackWithOverflow ||parent.LayoutStyle!= ToolStripLayoutStyle.VerticalStackWithOverflow)
            {
                if (this.DesignMode)
                {
                    constrainingSize.Width = 23;
                    constrainingSize.Height = 23;
                }
                else
                {
                    if ((constrainingSize.Width & 0x7F000000) == 0x7F000000)
                    {
                        // Example: a strip 200 wide with padding 2 on each side and no margin
                        // gives a width of 196.
                        constrainingSize.Width = parent.Width - parent.Padding.Horizontal - this.Margin.Horizontal;
                    }

                    // An unconstrained height is replaced by 6.
                    if ((constrainingSize.Height & 0x7F000000) == 0x7F000000)
                    {
                        constrainingSize.Height = 6;
                    }
                }
            }

            if (IsVertical && parent.LayoutStyle != ToolStripLayoutStyle.Flow)
            {
                return new Size(6, constrainingSize.Height);
            }

            return new Size(constrainingSize.Width, 6);
        }
    }
}
