/*
 * Builds an About dialog entirely in code, with two pages stacked in the same fill area above a
 * right-to-left button row. The constructor creates both pages through CreatePage, hides the
 * thanks page and wires the Credits button. Clicking Credits swaps the Visible flags of the two
 * pages and relabels the button, so only one page shows at a time. The support link opens its URL
 * through Browse.OpenUrl, and OK serves as both accept and cancel button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SeldaZa.IOShell;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// Help > About (and the About page of the settings): program name, version, author, support
    /// link; Credits switches to the thanks page and Back returns.
    /// </summary>
    internal class AboutBox : Form
    {
        /// <summary>
        /// Holds the title, version, description, author, support link and note; it is the page
        /// shown when the dialog opens.
        /// </summary>
        private readonly Panel pageMain;
        /// <summary>
        /// Starts hidden and takes the place of pageMain while the credits view is on.
        /// </summary>
        private readonly Panel pageThanks;
        private readonly Button btnCredits;
        private readonly Button btnOk;

        public AboutBox()
        {
            Text = StringsLocale.DlgAbout_Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(440, 300);
            Padding = new Padding(12);

            // A MaximumSize of width 410 and height 0 makes a long label wrap at 410 px and grow
            // downward, just inside the 416 px left between the 12 px paddings of the 440 px
            // client area.
            pageMain = CreatePage(
                new Label { Text = AppInfo.Title, AutoSize = true, Font = Themes.ControlFonts.GetInstructionFont(Font) },
                new Label { Text = AppInfo.FullVersion, AutoSize = true },
                new Label { Text = StringsLocale.DlgAbout_AppDesc, AutoSize = true, MaximumSize = new Size(410, 0) },
                new Label { Text = StringsLocale.DlgAbout_CreateBy, AutoSize = true, MaximumSize = new Size(410, 0) },
                CreateLink(StringsLocale.DlgAbout_Support, AppInfo.AppSupportUri),
                new Label { Text = StringsLocale.DlgAbout_Note, AutoSize = true, MaximumSize = new Size(410, 0) });
            pageThanks = CreatePage(
                new Label { Text = StringsLocale.DlgAbout_Thanks, AutoSize = true, Font = Themes.ControlFonts.GetInstructionFont(Font) },
                new Label { Text = StringsLocale.DlgAbout_ThanksNote, AutoSize = true, MaximumSize = new Size(410, 0) });
            // Both pages dock Fill in the same space, so hiding this one leaves only the main page
            // visible.
            pageThanks.Visible = false;

            // With RightToLeft flow the first button added sits at the right edge, so OK ends up
            // to the right of Credits.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            btnOk = new Button { Text = StringsLocale.DlgAbout_btnOk, DialogResult = DialogResult.OK, AutoSize = true, MinimumSize = new Size(88, 26) };
            btnCredits = new Button { Text = StringsLocale.DlgAbout_btnCredits, AutoSize = true, MinimumSize = new Size(88, 26) };
            btnCredits.Click += btnCredits_Click;
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCredits);

            Controls.Add(pageMain);
            Controls.Add(pageThanks);
            Controls.Add(buttons);
            // Enter and Escape both press OK, so either key closes the dialog with
            // DialogResult.OK.
            AcceptButton = btnOk;
            CancelButton = btnOk;
        }

        /// <summary>
        /// Puts the controls in a top-down panel that never wraps into a second column and scrolls
        /// instead, giving each control an 8 px bottom gap.
        /// </summary>
        private static Panel CreatePage(params Control[] controls)
        {
            var page = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            foreach (var c in controls)
            {
                c.Margin = new Padding(0, 0, 0, 8);
                page.Controls.Add(c);
            }
            return page;
        }

        private static LinkLabel CreateLink(string text, string url)
        {
            var link = new LinkLabel { Text = text, AutoSize = true };
            // Each link captures its own URL; a failed open is handled in the Warn mode of
            // Browse.HandleError.
            link.LinkClicked += (s, e) => Browse.OpenUrl(url, Browse.HandleError.Warn);
            return link;
        }

        private void btnCredits_Click(object sender, EventArgs e)
        {
            // The same button toggles between the credits and the main page.
            var showThanks = !pageThanks.Visible;
            // First click: thanks shown, main hidden, button reads Back; the next click reverses
            // all three.
            pageThanks.Visible = showThanks;
            pageMain.Visible = !showThanks;
            btnCredits.Text = showThanks ? StringsLocale.DlgAbout_btnBack : StringsLocale.DlgAbout_btnCredits;
        }
    }
}
