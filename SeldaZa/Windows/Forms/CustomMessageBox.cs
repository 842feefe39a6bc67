/*
 * Shows a message box on a TaskDialogForm, turning each MessageBoxButtons value into a row of
 * footer buttons that each carry their DialogResult. Each call builds a new form from the current
 * property values, picks the default and cancel buttons, and returns what ShowCentered returns.
 * The form is disposed when the call ends, so nothing carries over between calls.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>
    /// A message box with a caption, a main instruction, a message and the buttons of
    /// <see cref="DialogButtons"/>. The result is the pressed button's DialogResult, as with
    /// MessageBox.
    /// </summary>
    public class CustomMessageBox : Component
    {
        public string Caption { get; set; }

        public string Instruction { get; set; }

        public string ContentMessage { get; set; }

        public MessageBoxButtons DialogButtons { get; set; } = MessageBoxButtons.OK;

        public DialogResult ShowMessage() => ShowMessage(null);

        public DialogResult ShowMessage(IWin32Window owner)
        {
            using (var form = new TaskDialogForm(Caption, Instruction, ContentMessage))
            {
                // Footer buttons are added right to left.
                Button cancel = null, first;
                // first is always the last button added, which is the default answer (OK, Abort,
                // Yes or Retry). cancel is set only when a Cancel button exists, so
                // AbortRetryIgnore and YesNo leave it null.
                switch (DialogButtons)
                {
                    case MessageBoxButtons.OKCancel:
                        cancel = form.AddButton("Cancel", DialogResult.Cancel);
                        first = form.AddButton("OK", DialogResult.OK);
                        break;
                    case MessageBoxButtons.AbortRetryIgnore:
                        form.AddButton("Ignore", DialogResult.Ignore);
                        form.AddButton("Retry", DialogResult.Retry);
                        first = form.AddButton("Abort", DialogResult.Abort);
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        cancel = form.AddButton("Cancel", DialogResult.Cancel);
                        form.AddButton("No", DialogResult.No);
                        first = form.AddButton("Yes", DialogResult.Yes);
                        break;
                    case MessageBoxButtons.YesNo:
                        form.AddButton("No", DialogResult.No);
                        first = form.AddButton("Yes", DialogResult.Yes);
                        break;
                    case MessageBoxButtons.RetryCancel:
                        cancel = form.AddButton("Cancel", DialogResult.Cancel);
                        first = form.AddButton("Retry", DialogResult.Retry);
                        break;
                    default:
                        // OK alone, and any value not listed above, gets one button that is both
                        // the accept and the cancel button, so Escape also returns OK.
                        cancel = first = form.AddButton("OK", DialogResult.OK);
                        break;
                }
                form.AcceptButton = first;
                form.CancelButton = cancel;
                if (cancel == null)
                {
                    // Without a Cancel button the window cannot be closed from its title bar.
                    form.ControlBox = false;
                }
                // Focus only takes hold once the form is visible, so it waits for Shown; every
                // case assigns first, so the lambda never sees null.
                form.Shown += (s, e) => first.Focus();
                return form.ShowCentered(owner);
            }
        }
    }
}
