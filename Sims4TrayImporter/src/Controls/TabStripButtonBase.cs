/*
 * Provides a base ToolStripButton that resolves its colours in a fixed order: a colour set on the
 * button itself, then the subclass default, then the owning strip, then the parent strip. The
 * setters store only the explicit colour and raise a change event only when the resolved colour
 * actually changes. The designer persists only explicit colours. Automatic tooltips are off, only
 * text is shown, and at run time the button stretches to the full constraining width.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Sims4TrayImporter.Themes;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// tab strip button base
    /// </summary>
    public abstract class TabStripButtonBase:ToolStripButton
    {
        /// <summary>
        /// Holds the back colour set on the button itself. Color.Empty means none was set, so the
        /// getter falls through to inherited values.
        /// </summary>
        private Color rawBackColor;
        private Color rawForeColor;
        /// <inheritdoc/>
        protected TabStripButtonBase() { }
        /// <inheritdoc/>
        protected TabStripButtonBase(string text)
            : base(text, null, null)
        { }
        /// <inheritdoc/>
        protected TabStripButtonBase(Image image)
            : base(null, image, null)
        { }
        /// <inheritdoc/>
        protected TabStripButtonBase(string text, Image image)
            : base(text, image, null)
        { }
        /// <inheritdoc/>
        protected TabStripButtonBase(string text, Image image, EventHandler onClick)
            : base(text, image, onClick)
        { }
        /// <inheritdoc/>
        protected TabStripButtonBase(string text, Image image, EventHandler onClick, string name)
            : base(text, image, onClick, name)
        { }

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
                return new Padding(0, 5, 0, 5);
            }
        }

        /// <summary>
        /// default pading
        /// </summary>
        protected override Padding DefaultPadding
        {
            get
            {
                return new Padding(8, 6, 8, 6);
            }
        }

        /// <summary>
        /// default back color
        /// </summary>
        protected virtual Color DefaultBackColor
        {
            get
            {
                // Empty means there is no subclass default, so BackColor goes on to the owner or
                // the parent. Subclasses override this to fix a colour that beats the owner's.
                return Color.Empty;
            }
        }

        /// <summary>
        /// default fore color
        /// </summary>
        protected virtual Color DefaultForeColor
        {
            get
            {
                return Color.Empty;
            }
        }

        /// <summary>
        /// auto tool tip
        /// </summary>
        [DefaultValue(false)]
        public new bool AutoToolTip
        {
            // The [DefaultValue(false)] here matches DefaultAutoToolTip, so the designer writes
            // this property out only when it is turned on. The accessors just forward to the base.
            get
            {
                return base.AutoToolTip;
            }
            set
            {
                base.AutoToolTip = value;
            }
        }

        /// <summary>
        /// background color
        /// </summary>
        public override Color BackColor
        {
            get
            {
                // The colour is resolved in this order: explicit colour, subclass default, Owner's
                // colour, then the parent strip's colour. Example: with nothing set and an Owner
                // whose BackColor is White, the result is White.
                Color backColor = this.RawBackColor;
                if (!backColor.IsEmpty) return backColor;
                backColor = this.DefaultBackColor;
                if (!backColor.IsEmpty) return backColor;
                var owner = this.Owner;
                if (owner == null)
                {
                    if (this.Parent is Control control)
                    {
                        return control.BackColor;
                    }

                    return DefaultBackColor;
                }
                else
                {
                    return owner.BackColor;
                }
            }
            set
            {
                // The effective colour is read before and after the raw value is stored, so the
                // event fires only on a visible change. Example: the owner is White and White is
                // set explicitly; both reads give White, so OnBackColorChanged is not raised.
                Color backColor = this.BackColor;
                this.rawBackColor = value;
                if (!backColor.Equals(this.BackColor))
                {
                    this.OnBackColorChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// fore color
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                // Uses the same order as BackColor: explicit colour, subclass default, Owner, then
                // the parent strip.
                Color foreColor = this.RawForeColor;
                if (!foreColor.IsEmpty) return foreColor;
                foreColor = this.DefaultForeColor;
                if (!foreColor.IsEmpty) return foreColor;

                var owner = this.Owner;
                if (owner == null)
                {
                    if (this.Parent is Control control)
                    {
                        return control.ForeColor;
                    }

                    return this.DefaultForeColor;
                }
                else
                {
                    return owner.ForeColor;
                }
            }
            set
            {
                // As with BackColor, the change event is raised only when the resolved colour
                // differs. Setting Color.Empty returns the button to inherited colours.
                Color color = this.ForeColor;
                this.rawForeColor = value;
                if (!color.Equals(this.ForeColor))
                {
                    this.OnForeColorChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// raw background color
        /// </summary>
        internal Color RawBackColor
        {
            get
            {
                // Returns only the explicit colour, with no fallback, so callers can tell a set
                // colour from an inherited one.
                return this.rawBackColor;
            }
        }

        /// <summary>
        /// raw foret color
        /// </summary>
        internal Color RawForeColor
        {
            get
            {
                return this.rawForeColor;
            }
        }

        /// <summary>
        /// should serialize back color
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual bool ShouldSerializeBackColor()
        {
            // The designer writes the colour only when it was set explicitly. Inherited and
            // default colours are left out.
            return !this.rawBackColor.IsEmpty;
        }

        /// <summary>
        /// should serialize fore color
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual bool ShouldSerializeForeColor()
        {
            return !this.rawForeColor.IsEmpty;
        }

        /// <summary>
        /// reset back color
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ResetBackColor()
        {
            // Assigning Empty goes through the setter, so the change event fires if the inherited
            // colour differs from the one that was set.
            this.BackColor = Color.Empty;
        }

        /// <summary>
        /// reset fore color
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ResetForeColor()
        {
            this.ForeColor = Color.Empty;
        }

        /// <inheritdoc/>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // At run time with a real width bound, the preferred width is raised to that bound so
            // the button fills the strip's width. A huge width such as int.MaxValue has all the
            // 0x7F000000 bits set and counts as unbounded; in that case, as in design mode, the
            // natural size is used. Example: bound 200 and natural width 80 give 200; natural
            // width 250 stays 250.
            if (!this.DesignMode && (constrainingSize.Width & 0x7F000000) != 0x7F000000)
            {
                var size = base.GetPreferredSize(constrainingSize);
                if (size.Width < constrainingSize.Width)
                {
                    size.Width = constrainingSize.Width;
                }
                return size;
            }
            return base.GetPreferredSize(constrainingSize);
        }
    }
}
