using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>One choice of a <see cref="ChoiceDialog"/>.</summary>
    public class ChoiceDialogItem
    {
        public ChoiceDialogItem(string text, string description)
        {
            Text = text;
            Description = description;
        }

        public string Text { get; set; }

        public string Description { get; set; }
    }

    public class ChoiceDialogItemCollection : Collection<ChoiceDialogItem>
    {
        public ChoiceDialogItem Add(string text, string description)
        {
            var item = new ChoiceDialogItem(text, description);
            Add(item);
            return item;
        }
    }

    /// <summary>
    /// Asks the user to pick one of several choices, each a large button with a description,
    /// with an optional check box ("more option") under them. Picking a choice closes the
    /// dialog with OK; Cancel closes it without a choice.
    /// </summary>
    public class ChoiceDialog : Component
    {
        public string Title { get; set; }

        public string Instruction { get; set; }

        public string Description { get; set; }

        public bool ShowMoreOption { get; set; }

        public string MoreOptionText { get; set; }

        public bool MoreOptionChecked { get; set; }

        public ChoiceDialogItemCollection Items { get; } = new ChoiceDialogItemCollection();

        /// <summary>The index of the chosen item, or -1.</summary>
        public int SelectedIndex { get; private set; } = -1;

        public DialogResult ShowDialog() => ShowDialog(null);

        public DialogResult ShowDialog(IWin32Window owner)
        {
            SelectedIndex = -1;
            using (var form = new TaskDialogForm(Title, Instruction, Description))
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    int index = i;
                    var button = form.AddCommandLink(Items[i].Text, Items[i].Description);
                    button.Click += (s, e) =>
                    {
                        SelectedIndex = index;
                        form.DialogResult = DialogResult.OK;
                    };
                }
                CheckBox more = null;
                if (ShowMoreOption)
                {
                    more = new CheckBox { Text = MoreOptionText ?? string.Empty, Checked = MoreOptionChecked, AutoSize = true };
                    form.AddFooterControl(more);
                }
                form.CancelButton = form.AddButton("Cancel", DialogResult.Cancel);
                DialogResult result = form.ShowCentered(owner);
                if (more != null)
                {
                    MoreOptionChecked = more.Checked;
                }
                return result;
            }
        }
    }
}
