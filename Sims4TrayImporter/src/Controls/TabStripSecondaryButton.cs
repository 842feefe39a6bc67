using System;
using System.Drawing;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// tab strip secondary button
    /// </summary>
    public class TabStripSecondaryButton : TabStripButtonBase
    {
        /// <inheritdoc/>
        public TabStripSecondaryButton()
        { }
        /// <inheritdoc/>
        public TabStripSecondaryButton(string text)
            : base(text, null, null)
        { }
        /// <inheritdoc/>
        public TabStripSecondaryButton(Image image)
            : base(null, image, null)
        { }
        /// <inheritdoc/>
        public TabStripSecondaryButton(string text, Image image)
            : base(text, image, null)
        { }
        /// <inheritdoc/>
        public TabStripSecondaryButton(string text, Image image, EventHandler onClick)
            : base(text, image, onClick)
        { }
        /// <inheritdoc/>
        public TabStripSecondaryButton(string text, Image image, EventHandler onClick, string name)
            : base(text, image, onClick, name)
        { }
    }
}
