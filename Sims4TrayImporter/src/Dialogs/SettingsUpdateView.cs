/*
 * Update settings page whose only content is a link label. Clicking the link, or calling
 * RunPlaceholder, opens a CheckUpdateForm modally. The constructor first builds the designer
 * controls, then rewrites the label text and links from a localized template through FormatLink,
 * where bracketed spans become clickable links. IsPlaceholder reports true, and RunPlaceholder
 * returns false once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SeldaZa.Windows.Forms;
using Sims4TrayImporter;
using Sims4TrayImporter.Dialogs;

namespace Sims4TrayImporter.Dialogs
{
    [SettingsPage(SettingsPageId.Update, 3)]
    internal class SettingsUpdateView : SettingsPageView
    {
        private IContainer components;
        private LinkLabelv3 lkPlaceholder;
        private TableLayoutPanel rootLayout;

        #region - Construction -
        public SettingsUpdateView()
        {
            InitializeComponent();

            this.FormatLink(lkPlaceholder, StringsLocale.Settings_Placeholder, StringsLocale.Settings_UpdateDlg);
        }

        public SettingsUpdateView(SettingsForm parentView) : this() => ParentView = parentView;
        #endregion

        #region - Internal Methods -
        /// <summary>
        /// Copies characters outside brackets unchanged and formats each bracketed span with args,
        /// recording the span's start and end in the output so its link covers exactly the
        /// formatted text. Example: "Click [here {0}]!" with arg "x" gives "Click here x!" with a
        /// link at 6, length 6.
        /// </summary>
        private void FormatLink(LinkLabel label, string markdown, params string[] args)
        {
            // A null, empty or whitespace template leaves the designer text and links untouched.
            if (!string.IsNullOrWhiteSpace(markdown))
            {
                var text = new StringBuilder(markdown.Length);
                int count = markdown.Length;

                var tags = new List<int[]>(1);
                for (int i = 0; i < count; i++)
                {
                    if (markdown[i] == '[')
                    {
                        int closeIndex = markdown.IndexOf(']', i + 1);
                        // A '[' with no later ']' is dropped, and scanning continues with the next
                        // character.
                        if (closeIndex != -1)
                        {
                            tags.Add(new[] { text.Length, text.Length });
                            text.AppendFormat(markdown.Substring(i + 1, closeIndex - (i + 1)), args);
                            tags[tags.Count - 1][1] = text.Length;
                            // Jumps to the closing bracket; the loop increment then steps past it.
                            i = closeIndex;
                        }
                    }
                    else
                    {
                        text.Append(markdown[i]);
                    }
                }
                label.Text = text.ToString();
                // Designer links are replaced only when the template has at least one tag;
                // otherwise they remain as set in InitializeComponent.
                if (tags.Count > 0)
                {
                    label.Links.Clear();
                    foreach (var tag in tags)
                    {
                        label.Links.Add(tag[0], tag[1] - tag[0]);
                    }
                }
            }
        }
        #endregion

        #region - Event Handlers -
        private void lkPlaceholder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => RunPlaceholder(true);
        #endregion

        public override bool IsPlaceholder => true;

        public override bool RunPlaceholder(bool shownByUser = false)
        {
            using (var dialog = new Dialogs.CheckUpdateForm { ShownByUser = shownByUser })
            using (new SnapController(dialog))
            {
                // Falls back to the main form as owner when the page is not hosted in a form.
                dialog.ShowDialog(this.ParentForm ?? ApplicationExtensions.GetMainForm());
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lkPlaceholder = new LinkLabelv3();
            rootLayout = new TableLayoutPanel();
            rootLayout.SuspendLayout();
            SuspendLayout();
            // lkPlaceholder
            lkPlaceholder.Anchor = AnchorStyles.Top;
            lkPlaceholder.AutoSize = true;
            lkPlaceholder.Links.Add(new LinkLabel.Link(39, 82));
            lkPlaceholder.Location = new Point(126, 20);
            lkPlaceholder.Name = "lkPlaceholder";
            lkPlaceholder.Size = new Size(243, 30);
            lkPlaceholder.TabIndex = 0;
            lkPlaceholder.TabStop = true;
            lkPlaceholder.Text = "Currently this is just a placeholder.\r\nClick here to open the 'search for update' dialog";
            lkPlaceholder.TextAlign = ContentAlignment.TopCenter;
            lkPlaceholder.UseCompatibleTextRendering = true;
            lkPlaceholder.LinkClicked += lkPlaceholder_LinkClicked;
            // rootLayout
            rootLayout.ColumnCount = 1;
            rootLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            rootLayout.Controls.Add(lkPlaceholder, 0, 0);
            rootLayout.Dock = DockStyle.Fill;
            rootLayout.Location = new Point(0, 0);
            rootLayout.Name = "rootLayout";
            rootLayout.Padding = new Padding(0, 20, 0, 20);
            rootLayout.RowCount = 1;
            rootLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            rootLayout.Size = new Size(495, 253);
            rootLayout.TabIndex = 1;
            // SettingsUpdateView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(rootLayout);
            Name = "SettingsUpdateView";
            Size = new Size(495, 253);
            rootLayout.ResumeLayout(false);
            rootLayout.PerformLayout();
            ResumeLayout(false);
        }
    }
}
