/*
 * Builds a fixed-border modal dialog from two auto-sized flow panels docked at the top. The upper
 * panel is a white column that stacks the instruction, the message, command-link buttons and any
 * other added controls. The lower panel is a grey footer whose buttons flow right to left. Callers
 * add controls after construction and before showing; OnLoad then sizes the client area once from
 * both panels' preferred sizes. ShowCentered picks the owner and start position and runs the
 * dialog modally.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>
    /// The window of <see cref="ChoiceDialog"/> and <see cref="CustomMessageBox"/>: a white
    /// content area with a main instruction and a message, and a grey footer with the buttons.
    /// </summary>
    internal class TaskDialogForm : Form
    {
        private const int ContentWidth = 420;

        private readonly FlowLayoutPanel content;
        private readonly FlowLayoutPanel footer;
        /// <summary>
        /// Holds the controls shown at the left end of the footer; it joins the footer only on the
        /// first AddFooterControl call.
        /// </summary>
        private readonly FlowLayoutPanel footerLeft;

        public TaskDialogForm(string caption, string instruction, string message)
        {
            Text = caption ?? string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            Font = SystemFonts.MessageBoxFont;
            BackColor = SystemColors.Window;

            content = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoSize = true,
                Dock = DockStyle.Top,
                Padding = new Padding(12, 12, 12, 8),
                BackColor = SystemColors.Window,
            };
            footer = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.RightToLeft,
                WrapContents = false,
                AutoSize = true,
                Dock = DockStyle.Top,
                Padding = new Padding(8),
                BackColor = SystemColors.Control,
            };
            footerLeft = new FlowLayoutPanel { AutoSize = true, Margin = new Padding(0), BackColor = SystemColors.Control };

            if (!string.IsNullOrEmpty(instruction))
            {
                // The instruction is drawn at 1.35 times the dialog font size, so a 9-point font
                // gives about 12.2 points.
                content.Controls.Add(CreateLabel(instruction, new Font(Font.FontFamily, Font.Size * 1.35f), Color.FromArgb(0, 51, 153)));
            }
            if (!string.IsNullOrEmpty(message))
            {
                content.Controls.Add(CreateLabel(message, Font, SystemColors.WindowText));
            }
            // Dock layout places children from the last added backwards, so content takes the top
            // edge first and the footer docks beneath it; swapping these two lines would put the
            // buttons above the text.
            Controls.Add(footer);
            Controls.Add(content);
        }

        /// <summary>
        /// A zero maximum height lets the label grow downward while its text wraps at ContentWidth;
        /// mnemonics are off so an ampersand in the text shows as typed.
        /// </summary>
        private static Label CreateLabel(string text, Font font, Color color)
        {
            return new Label
            {
                Text = text,
                Font = font,
                ForeColor = color,
                AutoSize = true,
                MaximumSize = new Size(ContentWidth, 0),
                Margin = new Padding(0, 0, 0, 8),
                UseMnemonic = false,
            };
        }

        /// <summary>Adds a control below the message.</summary>
        public void AddContent(Control control)
        {
            content.Controls.Add(control);
        }

        /// <summary>Adds a large button showing a text and a smaller description under it.</summary>
        public Button AddCommandLink(string text, string description)
        {
            // Equal minimum and maximum widths pin the button to ContentWidth while its height
            // follows the lines of text; a description goes on the line below the text.
            var button = new Button
            {
                Text = string.IsNullOrEmpty(description) ? text : text + Environment.NewLine + description,
                TextAlign = ContentAlignment.MiddleLeft,
                FlatStyle = FlatStyle.Flat,
                ForeColor = Color.FromArgb(0, 51, 153),
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                MinimumSize = new Size(ContentWidth, 0),
                MaximumSize = new Size(ContentWidth, 0),
                Padding = new Padding(8, 6, 8, 6),
                Margin = new Padding(0, 0, 0, 4),
                UseMnemonic = false,
            };
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseOverBackColor = Color.FromArgb(229, 243, 255);
            content.Controls.Add(button);
            return button;
        }

        /// <summary>Adds a footer button; the first one added is the right-most.</summary>
        public Button AddButton(string text, DialogResult result)
        {
            // Setting DialogResult lets a click close the modal dialog with that result without
            // any handler.
            var button = new Button { Text = text, DialogResult = result, MinimumSize = new Size(80, 0), AutoSize = true, UseVisualStyleBackColor = true };
            footer.Controls.Add(button);
            // Without this move, a button added after a footer control would land to the left of
            // that control.
            if (footerLeft.Parent == footer)
            {
                // Kept last, which is the left end of a right-to-left flow.
                footer.Controls.SetChildIndex(footerLeft, footer.Controls.Count - 1);
            }
            return button;
        }

        /// <summary>Adds a control at the left end of the footer.</summary>
        public void AddFooterControl(Control control)
        {
            if (footerLeft.Parent == null)
            {
                footer.Controls.Add(footerLeft);
            }
            footerLeft.Controls.Add(control);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Both panels are measured with no size limit; the width is the larger of the two and
            // the heights add, so 444 by 120 and 200 by 41 give a client area of 444 by 161. This
            // runs before base.OnLoad, so Load handlers see the final size.
            Size contentSize = content.GetPreferredSize(Size.Empty);
            Size footerSize = footer.GetPreferredSize(Size.Empty);
            ClientSize = new Size(Math.Max(contentSize.Width, footerSize.Width), contentSize.Height + footerSize.Height);
            base.OnLoad(e);
        }

        /// <summary>Shows the form centred on the owner's form, or on screen without one.</summary>
        public DialogResult ShowCentered(IWin32Window owner)
        {
            // An owner that is neither a Form nor a Control inside one is dropped, and the dialog
            // is centred on screen with no owner.
            var owningForm = owner as Form ?? (owner as Control)?.FindForm();
            StartPosition = owningForm != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            return owningForm != null ? ShowDialog(owningForm) : ShowDialog();
        }
    }
}
