/*
 * Kinds of tree node in a priority panel, and a node's in, out or mixed hint.
 */
namespace Sims4TrayImporter.Dialogs.Controls
{
    internal enum NodeType
    {
        Node = 0,
        Group = 1,
        File = 2,
        Item = 3
    }

    internal enum PriorityHint
    {
        None = 0,
        In,
        Mixed,  // all tree
        Out,
    }
}
