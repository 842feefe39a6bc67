using Sims4.GameData.PackageHelper;

namespace Sims4TrayImporter.Dialogs.Controls
{
    /// <summary>
    /// A resource type with its check state, as listed in the conflict filters. A read-only item
    /// keeps its check state in the list.
    /// </summary>
    internal class CheckedItem
    {
        public CheckedItem(uint value, bool isChecked, bool isReadOnly)
        {
            Value = value;
            IsChecked = isChecked;
            IsReadOnly = isReadOnly;
        }

        public uint Value { get; }
        public bool IsChecked { get; set; }
        public bool IsReadOnly { get; }

        public override string ToString()
        {
            return $"{FileTypes.GetName(Value)} (0x{Value:X8})";
        }
    }
}
