namespace Sims4TrayImporter.Enums
{
    /// <summary>
    /// Library appearance (View > Appearance): the value is the mode number SwitchViewModeLite and
    /// Settings.ViewMode take (0 list, 1 tiles).
    /// </summary>
    internal enum ViewMode
    {
        Default = 0,
        Library = 1,
    }
}
