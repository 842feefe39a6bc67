namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// IMCControl
    /// </summary>
    internal interface IMCControl
    {
        /// <summary>
        /// Turns the control's MC state on or off.
        /// </summary>
        void SetMCState(bool enabled);
    }

    /// <summary>
    /// IUpdateLocale
    /// </summary>
    internal interface IUpdateLocale
    {
        /// <summary>
        /// Re-reads display strings after the UI language changes.
        /// </summary>
        void UpdateLocale();
    }
}
