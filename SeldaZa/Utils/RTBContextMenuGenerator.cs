using System;
using System.Linq;
using System.Windows.Forms;

namespace SeldaZa.Utils
{
    /// <summary>Extra commands of the edit menu that <see cref="RTBContextMenuGenerator"/> builds.</summary>
    [Flags]
    public enum RTBContextMenuCommands
    {
        /// <summary>Only Undo, Cut, Copy, Paste and Delete.</summary>
        None = 0,
        /// <summary>Adds "Select All".</summary>
        SelectAll = 1,
        /// <summary>Adds "Copy as single line": copies all the text with line breaks as spaces.</summary>
        SelectAllAndCopySingleLines = 2,
        Default = SelectAll,
    }

    [Flags]
    public enum RTBContextMenuOptions
    {
        None = 0,
    }

    /// <summary>
    /// Gives a text box or rich text box the system's edit context menu (Undo, Cut, Copy, Paste,
    /// Delete, Select All), with items enabled for the box's current state and texts that can
    /// be localized.
    /// </summary>
    public static class RTBContextMenuGenerator
    {
        private enum Command
        {
            Undo, Cut, Copy, Paste, Delete, SelectAll, CopySingleLines,
        }

        /// <summary>The English texts, in the order of the labels arrays.</summary>
        private static readonly string[] DefaultLabels =
        {
            "&Undo", "Cu&t", "&Copy", "&Paste", "&Delete", "Select &All", "Copy as single &line",
        };

        public static void GenerateSystem(TextBoxBase box)
        {
            GenerateSystem(box, RTBContextMenuCommands.Default, RTBContextMenuOptions.None, null);
        }

        /// <summary>
        /// Sets the box's context menu. <paramref name="labels"/> replaces the item texts in the
        /// order Undo, Cut, Copy, Paste, Delete, Select All, Copy as single line; it is used only
        /// when it names at least the six standard items, and empty or missing entries keep the
        /// English text.
        /// </summary>
        public static void GenerateSystem(TextBoxBase box, RTBContextMenuCommands commands, RTBContextMenuOptions options, string[] labels = null)
        {
            var menu = new ContextMenu();
            AddItem(menu, box, Command.Undo);
            menu.MenuItems.Add("-");
            AddItem(menu, box, Command.Cut);
            AddItem(menu, box, Command.Copy);
            AddItem(menu, box, Command.Paste);
            AddItem(menu, box, Command.Delete);
            if ((commands & (RTBContextMenuCommands.SelectAll | RTBContextMenuCommands.SelectAllAndCopySingleLines)) != 0)
            {
                menu.MenuItems.Add("-");
            }
            if ((commands & RTBContextMenuCommands.SelectAll) != 0)
            {
                AddItem(menu, box, Command.SelectAll);
            }
            if ((commands & RTBContextMenuCommands.SelectAllAndCopySingleLines) != 0)
            {
                AddItem(menu, box, Command.CopySingleLines);
            }
            menu.Popup += (s, e) => UpdateItemStates(menu, box);
            var previous = box.ContextMenu;
            box.ContextMenu = menu;
            previous?.Dispose();
            UpdateLocale(box, labels);
        }

        /// <summary>Replaces the item texts of a menu built by GenerateSystem.</summary>
        public static void UpdateLocale(TextBoxBase box, string[] labels)
        {
            if (box.ContextMenu == null)
            {
                return;
            }
            if (labels != null && labels.Length < (int)Command.CopySingleLines)
            {
                // Not a full set (for example an untranslated resource key): keep English.
                labels = null;
            }
            foreach (MenuItem item in box.ContextMenu.MenuItems)
            {
                if (item.Tag is Command command)
                {
                    int index = (int)command;
                    item.Text = labels != null && index < labels.Length && !string.IsNullOrEmpty(labels[index])
                        ? labels[index]
                        : DefaultLabels[index];
                }
            }
        }

        private static void AddItem(ContextMenu menu, TextBoxBase box, Command command)
        {
            var item = new MenuItem(DefaultLabels[(int)command]) { Tag = command };
            item.Click += (s, e) => Execute(box, command);
            menu.MenuItems.Add(item);
        }

        private static void UpdateItemStates(ContextMenu menu, TextBoxBase box)
        {
            bool hasSelection = box.SelectionLength > 0;
            bool editable = !box.ReadOnly && box.Enabled;
            foreach (MenuItem item in menu.MenuItems)
            {
                if (!(item.Tag is Command command))
                {
                    continue;
                }
                switch (command)
                {
                    case Command.Undo: item.Enabled = editable && box.CanUndo; break;
                    case Command.Cut: item.Enabled = editable && hasSelection; break;
                    case Command.Copy: item.Enabled = hasSelection; break;
                    case Command.Paste: item.Enabled = editable && Clipboard.ContainsText(); break;
                    case Command.Delete: item.Enabled = editable && hasSelection; break;
                    case Command.SelectAll:
                    case Command.CopySingleLines: item.Enabled = box.TextLength > 0; break;
                }
            }
        }

        private static void Execute(TextBoxBase box, Command command)
        {
            switch (command)
            {
                case Command.Undo: box.Undo(); break;
                case Command.Cut: box.Cut(); break;
                case Command.Copy: box.Copy(); break;
                case Command.Paste:
                    // Plain text only, also in rich text boxes.
                    if (box is RichTextBox rtb) rtb.Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                    else box.Paste();
                    break;
                case Command.Delete: box.SelectedText = string.Empty; break;
                case Command.SelectAll: box.Focus(); box.SelectAll(); break;
                case Command.CopySingleLines:
                    box.Focus();
                    box.SelectAll();
                    string text = string.Join(" ", box.Lines.Select(k => k.Trim()).Where(k => k.Length > 0));
                    if (text.Length > 0)
                    {
                        Clipboard.SetText(text);
                    }
                    break;
            }
        }
    }
}
