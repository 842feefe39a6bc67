/*
 * Declares a four-valued internal enum, where None is the default value.
 */
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs.Controls
{
    internal enum PriorityState
    {
        None,
        In,
        Mixed,
        Out
    }
}
