/*
 * Holds a fixed palette of header and command colors and applies it to WinForms control trees. The
 * recursive walkers visit child controls and replace link colors and the system HotTrack and
 * Highlight colors with palette colors. With fixColorsOnly true they replace a property only when
 * it still holds one of a few specific values; with false they replace unconditionally. Plain link
 * labels get mouse handlers that swap LinkColor while the pointer is over the link text, found
 * through LinkLabel's non-public PointInLink method via reflection. LinkLabelv3 instead gets its
 * HoverLinkColor set.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Sims4TrayImporter.Themes
{
    internal static class ControlColors
    {
        /// <summary>
        /// The colors are created once with full alpha; Color is a value type, so callers receive
        /// copies and cannot alter the palette.
        /// </summary>
        static ControlColors()
        {
            GroupHeader = Color.FromArgb(255, 0, 51, 153);
            ChoiceHeader = Color.FromArgb(255, 0, 110, 18);
            CommandNormal = Color.FromArgb(255, 0, 102, 204);
            CommandHot = Color.FromArgb(255, 51, 153, 255);
            CommandPressed = Color.FromArgb(255, 76, 180, 255);
        }

        public static Color GroupHeader { get; }
        public static Color ChoiceHeader { get; }

        public static Color CommandNormal { get; }
        public static Color CommandHot { get; }
        public static Color CommandPressed { get; }

        public static Color CommandDisabled => Color.DimGray;
        public static Color CommandVisited => Color.Red;
        public static Color CommandText => Color.White;


        /// <summary>
        /// Recolors LinkLabel controls anywhere under parent. With fixColorsOnly true only colors
        /// still holding the specific values tested below are replaced, so colors set deliberately
        /// elsewhere survive; with false every link color is forced to the palette.
        /// </summary>
        public static void ReplaceAllLinksColors(Control parent, bool fixColorsOnly = true)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl is LinkLabel)
                {
                    // Only controls whose runtime type is exactly LinkLabel are handled, so
                    // derived link labels are skipped, and a LinkLabel is never descended into.
                    if (ctrl.GetType() == typeof(LinkLabel))
                    {
                        var linkLabel = ctrl as LinkLabel;
                        // SystemDefault is switched to HoverUnderline; any other behavior already
                        // chosen is left alone.
                        if (linkLabel.LinkBehavior == LinkBehavior.SystemDefault)
                        {
                            linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
                        }
                        if (fixColorsOnly)
                        {
                            // Records whether LinkColor was replaced, because the hover handlers
                            // are attached only to labels whose normal color now comes from the
                            // palette.
                            bool defaultLinkColor = false;
                            // Color equality also compares known-color identity. So
                            // SystemColors.HotTrack matches only when the property holds that
                            // system color, and FromArgb(0, 0, 255) does not match a color set as
                            // Color.Blue even though the ARGB values agree.
                            if (linkLabel.ActiveLinkColor == Color.Red || linkLabel.ActiveLinkColor == SystemColors.HotTrack ||
                                linkLabel.ActiveLinkColor == SystemColors.Highlight)
                            {
                                linkLabel.ActiveLinkColor = CommandHot;
                            }
                            if (linkLabel.LinkColor == Color.FromArgb(0, 0, 255) || linkLabel.LinkColor == SystemColors.HotTrack)
                            {
                                linkLabel.LinkColor = CommandNormal;
                                defaultLinkColor = true;
                            }
                            if (linkLabel.DisabledLinkColor == Color.FromArgb(85, 85, 85))
                            {
                                linkLabel.DisabledLinkColor = CommandDisabled;
                            }
                            if (linkLabel.VisitedLinkColor == Color.FromArgb(128, 0, 128) || linkLabel.VisitedLinkColor == SystemColors.HotTrack)
                            {
                                linkLabel.VisitedLinkColor = CommandNormal;
                            }
                            if (linkLabel is LinkLabelv3)
                            {
                                var linkLabelv3 = linkLabel as LinkLabelv3;
                                if (linkLabelv3.HoverLinkColor == SystemColors.HotTrack)
                                {
                                    linkLabelv3.HoverLinkColor = CommandHot;
                                }
                            }
                            else if (defaultLinkColor)
                            {
                                // Removing each handler before adding it keeps exactly one
                                // subscription per event, even when the method runs again on the
                                // same controls.
                                linkLabel.MouseEnter -= LinkLabel_MouseEnter;
                                linkLabel.MouseEnter += LinkLabel_MouseEnter;
                                linkLabel.MouseMove -= LinkLabel_MouseMove;
                                linkLabel.MouseMove += LinkLabel_MouseMove;
                                linkLabel.MouseLeave -= LinkLabel_MouseLeave;
                                linkLabel.MouseLeave += LinkLabel_MouseLeave;
                            }
                        }
                        else
                        {
                            // The inequality checks avoid assigning a property the value it
                            // already holds.
                            if (linkLabel.ActiveLinkColor != CommandHot) { linkLabel.ActiveLinkColor = CommandHot; }
                            if (linkLabel.LinkColor != CommandNormal) { linkLabel.LinkColor = CommandNormal; }
                            if (linkLabel.DisabledLinkColor != CommandDisabled) { linkLabel.DisabledLinkColor = CommandDisabled; }
                            if (linkLabel.VisitedLinkColor != CommandNormal) { linkLabel.VisitedLinkColor = CommandNormal; }
                            if (linkLabel is LinkLabelv3)
                            {
                                var linkLabelv3 = linkLabel as LinkLabelv3;
                                if (linkLabelv3.HoverLinkColor != CommandHot) { linkLabelv3.HoverLinkColor = CommandHot; }
                            }
                            else
                            {
                                // In forcing mode the hover handlers are attached to every plain
                                // label, not only to those whose color was replaced.
                                linkLabel.MouseEnter -= LinkLabel_MouseEnter;
                                linkLabel.MouseEnter += LinkLabel_MouseEnter;
                                linkLabel.MouseMove -= LinkLabel_MouseMove;
                                linkLabel.MouseMove += LinkLabel_MouseMove;
                                linkLabel.MouseLeave -= LinkLabel_MouseLeave;
                                linkLabel.MouseLeave += LinkLabel_MouseLeave;
                            }
                        }
                    }
                }
                else if (ctrl is IContainerControl)
                {
                    ReplaceAllLinksColors(ctrl, fixColorsOnly);
                }
                else if (ctrl is ScrollableControl)
                {
                    ReplaceAllLinksColors(ctrl, fixColorsOnly);
                }
            }
        }

        /// <summary>
        /// Shortcut for the array overload with fixColorsOnly set to true.
        /// </summary>
        public static void ReplaceLinksColors(params LinkLabel[] linkLabels)
        {
            ReplaceLinksColors(linkLabels, true);
        }

        /// <summary>
        /// Applies the same per-label rules as ReplaceAllLinksColors to a given list, but with no
        /// exact-type check, so derived labels such as LinkLabelv3 are included. Here
        /// ActiveLinkColor is matched only against Red and HotTrack.
        /// </summary>
        public static void ReplaceLinksColors(LinkLabel[] linkLabels, bool fixColorsOnly = true)
        {
            foreach (var linkLabel in linkLabels)
            {
                if (linkLabel.LinkBehavior == LinkBehavior.SystemDefault)
                {
                    linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
                }
                if (fixColorsOnly)
                {
                    bool defaultLinkColor = false;
                    if (linkLabel.ActiveLinkColor == Color.Red || linkLabel.ActiveLinkColor == SystemColors.HotTrack)
                    {
                        linkLabel.ActiveLinkColor = CommandHot;
                    }
                    if (linkLabel.LinkColor == Color.FromArgb(0, 0, 255) || linkLabel.LinkColor == SystemColors.HotTrack)
                    {
                        linkLabel.LinkColor = CommandNormal;
                        defaultLinkColor = true;
                    }
                    if (linkLabel.DisabledLinkColor == Color.FromArgb(85, 85, 85))
                    {
                        linkLabel.DisabledLinkColor = CommandDisabled;
                    }
                    if (linkLabel.VisitedLinkColor == Color.FromArgb(128, 0, 128) || linkLabel.VisitedLinkColor == SystemColors.HotTrack)
                    {
                        linkLabel.VisitedLinkColor = CommandNormal;
                    }
                    // LinkLabelv3 has its own HoverLinkColor and gets no mouse handlers. Plain
                    // labels get hover coloring from LinkLabel_MouseEnter, LinkLabel_MouseMove and
                    // LinkLabel_MouseLeave.
                    if (linkLabel is LinkLabelv3)
                    {
                        var linkLabelv3 = linkLabel as LinkLabelv3;
                        if (linkLabelv3.HoverLinkColor == SystemColors.HotTrack)
                        {
                            linkLabelv3.HoverLinkColor = CommandHot;
                        }
                    }
                    else if (defaultLinkColor)
                    {
                        linkLabel.MouseEnter -= LinkLabel_MouseEnter;
                        linkLabel.MouseEnter += LinkLabel_MouseEnter;
                        linkLabel.MouseMove -= LinkLabel_MouseMove;
                        linkLabel.MouseMove += LinkLabel_MouseMove;
                        linkLabel.MouseLeave -= LinkLabel_MouseLeave;
                        linkLabel.MouseLeave += LinkLabel_MouseLeave;
                    }
                }
                else
                {
                    if (linkLabel.ActiveLinkColor != CommandHot) { linkLabel.ActiveLinkColor = CommandHot; }
                    if (linkLabel.LinkColor != CommandNormal) { linkLabel.LinkColor = CommandNormal; }
                    if (linkLabel.DisabledLinkColor != CommandDisabled) { linkLabel.DisabledLinkColor = CommandDisabled; }
                    if (linkLabel.VisitedLinkColor != CommandNormal) { linkLabel.VisitedLinkColor = CommandNormal; }
                    if (linkLabel is LinkLabelv3)
                    {
                        var linkLabelv3 = linkLabel as LinkLabelv3;
                        if (linkLabelv3.HoverLinkColor != CommandHot) { linkLabelv3.HoverLinkColor = CommandHot; }
                    }
                    else
                    {
                        linkLabel.MouseEnter -= LinkLabel_MouseEnter;
                        linkLabel.MouseEnter += LinkLabel_MouseEnter;
                        linkLabel.MouseMove -= LinkLabel_MouseMove;
                        linkLabel.MouseMove += LinkLabel_MouseMove;
                        linkLabel.MouseLeave -= LinkLabel_MouseLeave;
                        linkLabel.MouseLeave += LinkLabel_MouseLeave;
                    }
                }
            }
        }

        /// <summary>
        /// Swaps HotTrack and Highlight for palette colors on standard WinForms controls throughout
        /// the tree, and hands link labels to ReplaceLinksColors.
        /// </summary>
        public static void ReplaceAllControlsColors(Control parent, bool fixColorsOnly = true)
        {
            foreach (Control ctrl in parent.Controls)
            {
                // Only controls whose type comes from the System.Windows.Forms assembly have their
                // back and fore colors touched. Controls from other assemblies keep theirs;
                // LinkLabelv3 is handled in the branch below.
                if (ctrl.GetType().Assembly.GetName().Name.Equals("System.Windows.Forms"))
                {
                    if (IsColor(ctrl.BackColor))
                    {
                        ctrl.BackColor = GetColor(ctrl.BackColor);
                    }
                    if (IsColor(ctrl.ForeColor))
                    {
                        ctrl.ForeColor = GetColor(ctrl.ForeColor);
                    }
                    if (ctrl is ButtonBase)
                    {
                        var buttonBase = ctrl as ButtonBase;
                        // continue skips the rest of the loop body, including the recursion at its
                        // end, so children of a non-flat button are not visited. FlatAppearance
                        // colors are changed only on flat buttons.
                        if (buttonBase.FlatStyle != FlatStyle.Flat)
                        {
                            continue;
                        }
                        var faa = buttonBase.FlatAppearance;
                        if (IsColor(faa.CheckedBackColor))
                        {
                            faa.CheckedBackColor = GetColor(faa.CheckedBackColor);
                        }
                        if (IsColor(faa.MouseDownBackColor))
                        {
                            faa.MouseDownBackColor = GetColor(faa.MouseDownBackColor);
                        }
                        if (IsColor(faa.MouseOverBackColor))
                        {
                            faa.MouseOverBackColor = GetColor(faa.MouseOverBackColor);
                        }
                    }
                    else if (ctrl is LinkLabel)
                    {
                        ReplaceLinksColors(new[] { ctrl as LinkLabel }, fixColorsOnly);
                    }
                }
                else if (ctrl is LinkLabelv3)
                {
                    var linkLabel = ctrl as LinkLabelv3;
                    ReplaceLinksColors(new LinkLabel[] { linkLabel }, fixColorsOnly);
                }
                // This check sits outside the assembly test, so containers from other assemblies
                // are still descended into even though their own colors are left alone.
                if (ctrl is IContainerControl)
                {
                    ReplaceAllControlsColors(ctrl, fixColorsOnly);
                }
                else if (ctrl is ScrollableControl)
                {
                    ReplaceAllControlsColors(ctrl, fixColorsOnly);
                }
            }
        }

        /// <summary>
        /// Returns true for exactly the two colors GetColor remaps, so callers test first and leave
        /// every other color untouched.
        /// </summary>
        private static bool IsColor(Color color)
        {
            if (color == SystemColors.HotTrack)
            {
                return true;
            }
            if (color == SystemColors.Highlight)
            {
                return true;
            }
            return false;
        }

        private static Color GetColor(Color color)
        {
            // HotTrack becomes CommandNormal and Highlight becomes CommandHot; any other color is
            // returned unchanged.
            if (color == SystemColors.HotTrack)
            {
                return CommandNormal;
            }
            if (color == SystemColors.Highlight)
            {
                return CommandHot;
            }
            return color;
        }

        /// <summary>
        /// LinkColor covers every link in a label, so the hover swap is done only when the label
        /// has exactly one link.
        /// </summary>
        static void LinkLabel_MouseEnter(object sender, EventArgs e)
        {
            var linkLabel = sender as LinkLabel;
            if (linkLabel.Links.Count == 1)
            {
                // The pointer position is read in screen coordinates and converted to client
                // coordinates. The color changes only when the pointer is over the link text
                // itself, not merely inside the control.
                if (PointInLinkCore(linkLabel, linkLabel.PointToClient(Control.MousePosition)) != null)
                {
                    // ActiveLinkColor serves as the hover color; the replace methods set it to
                    // CommandHot when they change it.
                    if (linkLabel.LinkColor != linkLabel.ActiveLinkColor)
                    {
                        linkLabel.LinkColor = linkLabel.ActiveLinkColor;
                    }
                }
            }
        }

        /// <summary>
        /// Leaving the control restores CommandNormal, whatever LinkColor the label had before the
        /// handlers were attached.
        /// </summary>
        static void LinkLabel_MouseLeave(object sender, EventArgs e)
        {
            var linkLabel = sender as LinkLabel;
            if (linkLabel.Links.Count == 1)
            {
                if (linkLabel.LinkColor != CommandNormal)
                {
                    linkLabel.LinkColor = CommandNormal;
                }
            }
        }

        /// <summary>
        /// MouseEnter fires once when the pointer enters the control, possibly over empty space.
        /// This handler therefore toggles between the hover color and CommandNormal as the pointer
        /// moves on and off the link text.
        /// </summary>
        static void LinkLabel_MouseMove(object sender, MouseEventArgs e)
        {
            var linkLabel = sender as LinkLabel;
            if (linkLabel.Links.Count == 1)
            {
                if (PointInLinkCore(linkLabel, linkLabel.PointToClient(Control.MousePosition)) != null)
                {
                    if (linkLabel.LinkColor != linkLabel.ActiveLinkColor)
                    {
                        linkLabel.LinkColor = linkLabel.ActiveLinkColor;
                    }
                }
                else
                {
                    if (linkLabel.LinkColor != CommandNormal)
                    {
                        linkLabel.LinkColor = CommandNormal;
                    }
                }
            }
        }

        /// <summary>
        /// Holds LinkLabel's non-public PointInLink method, looked up on first use and reused
        /// afterwards.
        /// </summary>
        private static MethodInfo miPointInLinkCore = null;

        static LinkLabel.Link PointInLinkCore(LinkLabel linkLabel, Point location)
        {
            return PointInLinkCore(linkLabel, location.X, location.Y);
        }

        static LinkLabel.Link PointInLinkCore(LinkLabel linkLabel, int x, int y)
        {
            if (miPointInLinkCore == null)
            {
                // If the lookup finds nothing, the field stays null and the lookup is repeated on
                // later calls. The ?. then yields null, so the pointer is treated as never over a
                // link.
                miPointInLinkCore = typeof(LinkLabel).GetMethod("PointInLink", BindingFlags.Instance | BindingFlags.NonPublic);
            }
            // The coordinates are boxed into an argument array, and the result is cast with as, so
            // any return that is not a Link also yields null.
            return (miPointInLinkCore?.Invoke(linkLabel, new object[] { x, y })) as LinkLabel.Link;
        }
    }
}
