using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// A command button of <see cref="ExceptionDialog"/>. Result is what ShowDialog returns when
    /// this button closes the dialog; the button with the lowest ActivePriority has the focus.
    /// </summary>
    internal class ExceptionDialogButton
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public DialogResult DialogResult { get; set; } = DialogResult.OK;

        public bool Result { get; set; }

        public int ActivePriority { get; set; }
    }
}
