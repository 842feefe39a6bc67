/*
 * Where a filter box puts its buttons, and whether it lists tray items or save items.
 */
namespace Sims4TrayImporter.Dialogs.Controls
{
    internal enum FilterBoxButtonsLocation 
    {
        Default = 0,
        Near    = 1,
        Far     = 2,
    }

    internal enum ItemContainerType 
    {
        TrayItem = 0,
        SaveItem = 1,
    }
}
