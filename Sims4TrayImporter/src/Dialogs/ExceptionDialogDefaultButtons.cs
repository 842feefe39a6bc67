namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// Set the default dialog button on open.
    /// </summary>
    public enum ExceptionDialogDefaultButtons       // DialogResult
    {
        /// <summary>
        /// Default keeps the dialog's own choice; the other values pick which button has focus.
        /// </summary>
        Default = 0,
        ContinueQuit = 1,       // YesNo | No
        Continue,               // Ok | OK
    }
}
