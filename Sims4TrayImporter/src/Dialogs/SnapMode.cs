/*
 * Sides a window can snap to, with None as 0.
 */
namespace Sims4TrayImporter.Dialogs
{
    internal enum SnapMode
    {
        None            = 0,

        Top             = 1,
        Bottom          = 2,

        Left            = 3,
        Right           = 4
    }
}
