/*
 * Provides a button built on TabStripButtonBase whose default colours come from ControlColors
 * rather than from its owner. The base getters use these defaults after any explicitly set colour
 * and before the owner's colour. The button therefore keeps these colours inside any strip unless
 * a colour is set on it directly.
 */
using Sims4TrayImporter.Themes;
using System;
using System.Drawing;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// tab strip primary button
    /// </summary>
    public class TabStripPrimaryButton:TabStripButtonBase
    {
        /// <inheritdoc/>
        public TabStripPrimaryButton()
        { }
        /// <inheritdoc/>
        public TabStripPrimaryButton(string text)
            : base(text, null, null)
        { }
        /// <inheritdoc/>
        public TabStripPrimaryButton(Image image)
            : base(null, image, null)
        { }
        /// <inheritdoc/>
        public TabStripPrimaryButton(string text, Image image)
            : base(text, image, null)
        { }
        /// <inheritdoc/>
        public TabStripPrimaryButton(string text, Image image, EventHandler onClick)
            : base(text, image, onClick)
        { }
        /// <inheritdoc/>
        public TabStripPrimaryButton(string text, Image image, EventHandler onClick, string name)
            : base(text, image, onClick, name)
        { }

        /// <summary>
        /// default back color
        /// </summary>
        protected override Color DefaultBackColor
        {
            get
            {
                // Used only while no BackColor is set explicitly; ResetBackColor returns the
                // button to this colour.
                return ControlColors.CommandNormal;
            }
        }

        /// <summary>
        /// default fore color
        /// </summary>
        protected override Color DefaultForeColor
        {
            get
            {
                return ControlColors.CommandText;
            }
        }
    }
}
