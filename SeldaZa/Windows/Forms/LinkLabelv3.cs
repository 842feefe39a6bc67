using System.ComponentModel;
using System.Drawing;

// Callers write this control as System.Windows.Forms.LinkLabelv3, so it is declared there.
namespace System.Windows.Forms
{
    /// <summary>
    /// A link label whose links change to <see cref="HoverLinkColor"/> while the mouse is over
    /// the label.
    /// </summary>
    public class LinkLabelv3 : LinkLabel
    {
        private Color hoverLinkColor = SystemColors.HotTrack;
        private Color normalLinkColor;
        private bool hovering;

        public Color HoverLinkColor
        {
            get => hoverLinkColor;
            set
            {
                hoverLinkColor = value;
                if (hovering)
                {
                    base.LinkColor = value;
                }
            }
        }

        private bool ShouldSerializeHoverLinkColor() => hoverLinkColor != SystemColors.HotTrack;

        private void ResetHoverLinkColor() => HoverLinkColor = SystemColors.HotTrack;

        /// <summary>Makes the whole text one link.</summary>
        public void UpdateLink(string text)
        {
            Links.Clear();
            Text = text;
            LinkArea = new LinkArea(0, text?.Length ?? 0);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (!hovering && Enabled)
            {
                hovering = true;
                normalLinkColor = LinkColor;
                LinkColor = hoverLinkColor;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (hovering)
            {
                hovering = false;
                // A colour set while hovering replaces the one saved on entry.
                if (LinkColor == hoverLinkColor)
                {
                    LinkColor = normalLinkColor;
                }
            }
        }
    }
}
