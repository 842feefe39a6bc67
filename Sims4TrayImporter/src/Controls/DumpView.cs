/*
 * A read-only, non-wrapping rich text box fills the control to show a tray item as plain text. On
 * load it switches to a larger monospace font and attaches a context menu whose captions come from
 * a localized string. The tab strip interface members return null, and the Visible member forwards
 * to the control itself. Assigning a new item passes it to ReadItemRaw.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sims4.UserData;
using SeldaZa.Drawing;
using SeldaZa.Utils;

namespace Sims4TrayImporter.Controls
{
    internal class DumpView : UserControl, ITrayItemView, IUpdateLocale, ITabStripControllerView
    {
        #region Overrides

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // In safe mode the generic monospace font is tried and any failure is swallowed, which
            // leaves the designer font in place. Otherwise the regular monospace font is applied
            // without a guard. Both are sized from the current font through FontHelper.Larger.
            if (AppSettings.Default.SafeMode)
            {
                try { richTextBox1.Font = FontCache.GenericMonospace(FontHelper.Larger(richTextBox1.Font.Size)); }
                catch { }
            }
            else
                richTextBox1.Font = FontCache.Monospace(FontHelper.Larger(richTextBox1.Font.Size));
            
            // The menu captions are one localized string split on '|'. UpdateLocale splits the
            // same string the same way, so the caption order must match between the two calls.
            RTBContextMenuGenerator.GenerateSystem(richTextBox1, 0, 0, StringsLocale.RTB_menu.Split('|'));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the current <see cref="TrayItem"/>.
        /// </summary>
        public TrayItem SelectedItem
        {
            get => _trayitem;
            set
            {
                // This compares by reference, so reassigning the same instance skips ReadItemRaw,
                // while an equal but distinct instance still triggers it. Setting null after an
                // item also goes through, passing null to ReadItemRaw.
                if (ReferenceEquals(value, _trayitem) == false)
                {
                    _trayitem = value;

                    // Retrieve info from the currently selected item.
                    ReadItemRaw(value);
                }
            }
        }

        #endregion

        private void ReadItemRaw(TrayItem trayItem)
        {
        }

        TrayItem _trayitem;
   
        

        public DumpView()
        {
            InitializeComponent();
        }

        public void UpdateLocale()
        {
            RTBContextMenuGenerator.UpdateLocale(richTextBox1, StringsLocale.RTB_menu.Split('|'));
        }

        public TabStripController Controller { get; set; }

        bool ITabStripControllerView.Visible
        {
            get => this.Visible;
            set => this.Visible = value;
        }

        public ContextPopup ContextPopup => null;

        public ToolStripItem[] CreateTabStripCommands()
        {
            return null;
        }

        public EventHandler RegisterOverflowDropDown(TabStripController controller)
        {
            return null;
        }

        public EventHandler UnregisterOverflowDropDown(TabStripController controller)
        {
            return null;
        }

        private IContainer components = null;

        private RichTextBox richTextBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.richTextBox1 = new RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.Color.White;
            this.richTextBox1.BorderStyle = BorderStyle.None;
            this.richTextBox1.Dock = DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(400, 400);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            this.richTextBox1.WordWrap = false;
            // 
            // DumpView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox1);
            this.Name = "DumpView";
            this.Size = new System.Drawing.Size(400, 400);
            this.ResumeLayout(false);
        }
    }
}
