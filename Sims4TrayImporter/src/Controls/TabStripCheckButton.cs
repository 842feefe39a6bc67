/*
 * Provides a checkable ToolStripButton, derived directly from ToolStripButton, that toggles on
 * each click, left-aligns its text, shows text only and has tooltips off. Its preferred width is
 * capped at the measured text width plus the horizontal padding. The measured size is cached until
 * the text or the font changes.
 */
using Sims4TrayImporter.Themes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// tab strip check button
    /// </summary>
    public class TabStripCheckButton : ToolStripButton
    {
        private Size cachedTextSize;
        /// <inheritdoc/>
        public TabStripCheckButton()
        {
            // Every constructor sets these same two values. The [DefaultValue] attributes on
            // CheckOnClick and TextAlign match them, so the designer does not write them out.
            this.CheckOnClick = true;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }
        /// <inheritdoc/>
        public TabStripCheckButton(string text)
            : base(text, null, null)
        {
            this.CheckOnClick = true;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }
        /// <inheritdoc/>
        public TabStripCheckButton(Image image)
            : base(null, image, null)
        {
            this.CheckOnClick = true;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }
        /// <inheritdoc/>
        public TabStripCheckButton(string text, Image image)
            : base(text, image, null)
        {
            this.CheckOnClick = true;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }
        /// <inheritdoc/>
        public TabStripCheckButton(string text, Image image, EventHandler onClick)
            : base(text, image, onClick)
        {
            this.CheckOnClick = true;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }
        /// <inheritdoc/>
        public TabStripCheckButton(string text, Image image, EventHandler onClick, string name)
            : base(text, image, onClick,name)
        {
            this.CheckOnClick = true;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }


        /// <summary>
        /// default display style
        /// </summary>
        protected override ToolStripItemDisplayStyle DefaultDisplayStyle
        {
            get
            {
                return ToolStripItemDisplayStyle.Text;
            }
        }

        /// <summary>
        /// default margin
        /// </summary>
        protected override Padding DefaultMargin
        {
            get
            {
                return new Padding(0, 3, 0, 3);
            }
        }

        /// <summary>
        /// default padding
        /// </summary>
        protected override Padding DefaultPadding
        {
            get
            {
                // Twenty pixels of left padding leave space before the text, and GetPreferredSize
                // adds this padding to the text width.
                return new Padding(20, 0, 0, 0);
            }
        }

        /// <summary>
        /// default auto tool tip
        /// </summary>
        protected override bool DefaultAutoToolTip
        {
            get
            {
                return false;
            }
        }

        /// <inheritdoc/>
        [DefaultValue(false)]
        public new bool AutoToolTip
        {
            get
            {
                return base.AutoToolTip;
            }
            set
            {
                base.AutoToolTip = value;
            }
        }

        /// <inheritdoc/>
        [DefaultValue(true)]
        public new bool CheckOnClick
        {
            get
            {
                return base.CheckOnClick;
            }
            set
            {
                base.CheckOnClick = value;
            }
        }

        /// <inheritdoc/>
        [DefaultValue(ContentAlignment.MiddleLeft)]
        public override ContentAlignment TextAlign
        {
            get
            {
                return base.TextAlign;
            }
            set
            {
                base.TextAlign = value;
            }
        }

        /// <inheritdoc/>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // The base width can only be reduced here, never widened. Example: a base width of
            // 150, text 60 pixels wide and padding 20 on the left give Min(150, 80) = 80. With
            // empty text the cap is just the padding, 20.
            var size = base.GetPreferredSize(constrainingSize);
            size.Width = Math.Min(size.Width, this.GetTextSize().Width + this.Padding.Horizontal);
            return size;
        }

        internal Size GetTextSize()
        {
            // Null or empty text has no size and is not cached.
            if (String.IsNullOrEmpty(this.Text))
            {
                return Size.Empty;
            }
            // Size.Empty marks the cache as unset, so the text is measured with TextRenderer in
            // the current font the first time it is needed.
            if (this.cachedTextSize == Size.Empty)
            {
                this.cachedTextSize = TextRenderer.MeasureText(this.Text, this.Font);
            }
            return this.cachedTextSize;
        }

        /// <inheritdoc/>
        protected override void OnFontChanged(EventArgs e)
        {
            // The cache is cleared before the base handler runs, so any layout that the handler
            // triggers measures again with the new font.
            this.cachedTextSize = Size.Empty;
            base.OnFontChanged(e);
        }
        /// <inheritdoc/>
        protected override void OnTextChanged(EventArgs e)
        {
            // As with the font, new text must be measured again.
            this.cachedTextSize = Size.Empty;
            base.OnTextChanged(e);
        }
    }
}
