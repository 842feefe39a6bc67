/*
 * Builds the search panel at the top of the window and turns what the user enters into a search
 * run. Three radios pick TGI, StringTable or Binary mode, and each mode shows its own input panel.
 * Hex fields are paired with check boxes or radios. Entering a field checks it and marks it
 * "autoSelect" in Tag, and leaving it starts a 150 ms delayed reset that unchecks it if no usable
 * value was typed; the Use Mask box follows the same pattern. ToggleSearchBtnState keeps Search
 * enabled only while the input is enough for the current mode. btnSearch_Click copies the fields
 * into AppMain.SearchData, runs the search synchronously and passes the result to
 * AppMain.UpdateUI, with shared state held in AppMain's SearchMode, State and Flags.
 */
using System;
using System.Windows.Forms;
using SeldaZa.Utils;
using System.Linq;
using System.Text;
using System.Globalization;
using FindPackage.Delayers;

namespace FindPackage
{
    /// <summary>
    /// This class provides functionality for the UserControl which is the top, search panel of the window.
    /// </summary>
    internal class SearchBar : UserControl, IAppUI
    {
        /// <summary>
        /// toggleButtons and toggleTextBoxes are parallel: the button at index i enables the text
        /// box at index i.
        /// </summary>
        private ButtonBase[] toggleButtons;
        /// <summary>
        /// The StringTable key and string sit at indexes 3 and 4, so they share the focus handlers
        /// but never get a delayer.
        /// </summary>
        private TextBox[] toggleTextBoxes;
        /// <summary>
        /// Slots 0 to 2 serve the Type, Group and Instance boxes, and slot 5 serves all mask boxes.
        /// One delayer per slot means a newer leave replaces the pending reset of that slot.
        /// </summary>
        EventDelayer[] eventDelayers = new EventDelayer[6];

        /// <summary>
        /// The arrays are built after InitializeComponent, because the control fields they hold are
        /// null before it runs. toggleButton_CheckedChanged returns early for any button that is
        /// not listed here.
        /// </summary>
        public SearchBar()
        {
            InitializeComponent();
            // Order matters: the first three entries must be the TGI check boxes, because indexes
            // below 3 select a delayer.
            toggleButtons = new ButtonBase[] { ckTGIType, ckTGIGroup, ckTGIInstance, ckStblKey, ckStblString };
            toggleTextBoxes = new TextBox[] { tbTGIType, tbTGIGroup, tbTGIInstance, tbStblKey, tbStblString };
            // Each TGI value and mask box, the StringTable key and its mask go through
            // RTBContextMenuGenerator.GenerateSystem. tbStblString and tbBinaryValue do not.
            RTBContextMenuGenerator.GenerateSystem(tbTGIType);
            RTBContextMenuGenerator.GenerateSystem(tbTGITypeMask);
            RTBContextMenuGenerator.GenerateSystem(tbTGIGroup);
            RTBContextMenuGenerator.GenerateSystem(tbTGIGroupMask);
            RTBContextMenuGenerator.GenerateSystem(tbTGIInstance);
            RTBContextMenuGenerator.GenerateSystem(tbTGIInstanceMask);

            RTBContextMenuGenerator.GenerateSystem(tbStblKey);
            RTBContextMenuGenerator.GenerateSystem(tbStblKeyMask);
        }
        /// <summary>
        /// Wired to CheckedChanged of all three mode radios, so it also runs for a radio that is
        /// being cleared. The branch is picked by sender alone, not by its Checked value.
        /// </summary>
        private void ckSetSearchMode_Click(object sender, EventArgs e)
        {
            if (sender == ckSearchTGI)
            {
                AppMain.SearchMode = SearchMode.TGI;
                pnSearchTGI.Visible = true;
                pnSearchFromStbl.Visible = false;
                pnBinary.Visible = false;
                ckUseMask.Enabled = true;
                lkResetMask.Enabled = true;
                lbSearchLocations.Enabled = true;
                ckFolderSave.Enabled = true;
                pnFolders.Enabled = true;
                // The Clear All, paste and copy links are shown only in TGI mode.
                flowLayoutPanel1.Visible = true;
            }
            else if (sender == ckSearchFromStbl)
            {
                AppMain.SearchMode = SearchMode.STBL;
                pnSearchFromStbl.Visible = true;
                pnSearchTGI.Visible = false;
                pnBinary.Visible = false;
                ckUseMask.Enabled = true;
                lkResetMask.Enabled = true;
                lbSearchLocations.Enabled = true;
                // Disabling ckFolderSave keeps its Checked value, and ReadUI still writes that
                // value to global.SaveFolders.
                ckFolderSave.Enabled = false;
                pnFolders.Enabled = true;
                flowLayoutPanel1.Visible = false;
            }
            else if (sender == ckSearchBinary)
            {
                AppMain.SearchMode = SearchMode.BINARY;
                pnBinary.Visible = true;
                pnSearchTGI.Visible = false;
                pnSearchFromStbl.Visible = false;
                ckUseMask.Enabled = false;
                lkResetMask.Enabled = false;
                lbSearchLocations.Enabled = false;
                ckFolderSave.Enabled = false;
                // In Binary mode the whole folder row is disabled, but the folder check boxes keep
                // their values for ReadUI.
                pnFolders.Enabled = false;
                flowLayoutPanel1.Visible = false;
            }
            // The window shows the output panel of the new mode (and fills the binary sources).
            AppMain.UpdateUI(null);
            // Recomputes the button for the new mode, since each mode has a different rule.
            ToggleSearchBtnState();
        }
        /// <summary>
        /// Rejects blank text and the bare "0x" prefix that Clear All leaves behind. Hex digits are
        /// not checked here.
        /// </summary>
        private bool isValidNumber(string v)
        {
            // For example, "  0x " trims and upper-cases to "0X" and is rejected, while "0x1" and
            // "0x00000000" both pass.
            return !string.IsNullOrWhiteSpace(v) && v.Trim().ToUpperInvariant() != "0X";
        }
        /// <summary>
        /// Any text that contains at least one non-white-space character counts, and it is not
        /// trimmed.
        /// </summary>
        private bool isValidText(string v)
        {
            return !string.IsNullOrWhiteSpace(v);
        }
        /// <summary>
        /// Case-insensitive, with or without the "0x" prefix, but untrimmed. An empty value or bare
        /// "0x" is never a default mask.
        /// </summary>
        private bool isDefaultMask(string v, int length = 8)
        {
            if (string.IsNullOrWhiteSpace(v))
            {
                return false;
            }
            // Upper-casing lets "0xFFFFFFFF", "0Xffffffff" and "0xffffffff" all match the same
            // literals.
            var tt = v.ToUpperInvariant();
            if (tt == "0X")
            {
                return false;
            }
            // Only a length of exactly 16 selects the 64-bit form. Any other length, such as 8,
            // uses the 32-bit form.
            if (length == 16)
            {
                return tt == "0XFFFFFFFFFFFFFFFF" || tt == "FFFFFFFFFFFFFFFF";
            }
            return tt == "0XFFFFFFFF" || tt == "FFFFFFFF";
        }
        /// <summary>
        /// This is the same test as isValidNumber, so an all-zero mask such as "0x00000000" counts
        /// as valid and not as default.
        /// </summary>
        private bool isValidMask(string v)
        {
            return !string.IsNullOrWhiteSpace(v) && v.Trim().ToUpperInvariant() != "0X";
        }
        /// <summary>
        /// This is the only place outside the designer that sets btnSearch.Enabled. Nearly every
        /// handler calls it after changing a check, a value or a folder.
        /// </summary>
        private void ToggleSearchBtnState()
        {
            // While a search runs, handlers that fire as controls change must not re-enable the
            // button, so they return here.
            if (AppMain.State == "Searching")
            {
                return;
            }
            bool enabled;
            switch (AppMain.SearchMode)
            {
                case SearchMode.TGI: {
                        // TGI needs at least one checked field with a value and at least one of
                        // Game, Save or Mods. The More folder does not count.
                        enabled = (ckTGIType.Checked && isValidNumber(tbTGIType.Text)) || 
                                (ckTGIGroup.Checked && isValidNumber(tbTGIGroup.Text)) || 
                                (ckTGIInstance.Checked && isValidNumber(tbTGIInstance.Text));
                        // For example, Type checked with "0x1c" but Game, Save and Mods all
                        // unchecked leaves the button disabled.
                        if (enabled && !ckFolderGame.Checked && !ckFolderSave.Checked && !ckFolderMods.Checked)
                        {
                            enabled = false;
                        }
                        break;
                }
                case SearchMode.STBL: {
                         // StringTable ignores the Save folder, which ckSetSearchMode_Click
                         // disables in this mode.
                         enabled = (ckStblKey.Checked && isValidNumber(tbStblKey.Text)) || (ckStblString.Checked && isValidText(tbStblString.Text));
                        // Only the Game and Mods folders count here.
                        if (enabled && !ckFolderGame.Checked && !ckFolderMods.Checked)
                        {
                            enabled = false;
                        }
                        break;
                }
                case SearchMode.BINARY: {
                        // Binary needs only non-blank text; folder choices are not checked.
                        enabled = isValidText(tbBinaryValue.Text);
                        break;
                }
                // Any mode outside the three known ones keeps Search disabled.
                default:
                    enabled = false;
                    break;
            }
            btnSearch.Enabled = enabled;
        }
        /// <summary>
        /// Wired to the three TGI check boxes and the two StringTable radios. Because those radios
        /// share a panel, checking one raises this handler for both.
        /// </summary>
        private void toggleButton_CheckedChanged(object sender, EventArgs e)
        {
            var toggleButton = sender as ButtonBase;
            // A sender that is not in toggleButtons gives -1, and the handler returns without
            // touching any box.
            var idx = Array.IndexOf(toggleButtons, toggleButton);
            if (idx == -1)
            {
                return;
            }
            var toggleTextBox = toggleTextBoxes[idx];
            var isChecked = ToggleButtonGetIsChecked(toggleButton);
            // The box is made ReadOnly rather than disabled, so it can still take focus. Its Enter
            // handler then checks the field.
            toggleTextBox.ReadOnly = !isChecked;
            ToggleSearchBtnState();
            if (isChecked)
            {
                // Moving focus raises the box's Enter handler. That handler sees the button
                // already checked and adds no mark.
                toggleTextBox.Focus();
                toggleTextBox.Select();
            }
            // Any change of the check, by the user or by code, drops the "autoSelect" mark, so the
            // box then counts as chosen by the user.
            toggleButton.Tag = null;
        }
        /// <summary>
        /// Any other ButtonBase counts as unchecked.
        /// </summary>
        private bool ToggleButtonGetIsChecked(ButtonBase toggleButton)
        {
            if (toggleButton is CheckBox)
            {
                return (toggleButton as CheckBox).Checked;
            }
            else if (toggleButton is RadioButton)
            {
                return (toggleButton as RadioButton).Checked;
            }
            return false;
        }
        /// <summary>
        /// WinForms raises CheckedChanged only when the value actually changes, so setting the
        /// current value does nothing.
        /// </summary>
        private void ToggleButtonSetIsChecked(ButtonBase toggleButton, bool value)
        {
            if (toggleButton is CheckBox)
            {
                (toggleButton as CheckBox).Checked = value;
            }
            else if (toggleButton is RadioButton)
            {
                (toggleButton as RadioButton).Checked = value;
            }
        }

        private void textBoxTGI_Enter(object sender, EventArgs e)
        {
            var idx = Array.IndexOf(toggleTextBoxes, sender as TextBox);
            var toggleButton = toggleButtons[idx];
            // Make sure the correct toggleButton is checked is all cases
            var i = idx < 3 ? idx : -1;
            if (i != -1)
            {
                // Only the pending reset of this box is stopped. A pending reset of another TGI
                // box still runs.
                eventDelayers[i]?.Stop();
            }
            // For the StringTable key radio, setting it checked also unchecks the String radio in
            // the same panel.
            if (!ToggleButtonGetIsChecked(toggleButton))
            {
                // Setting Checked raises toggleButton_CheckedChanged, which clears Tag, so the
                // "autoSelect" mark has to be written after this line or it would be wiped at
                // once.
                ToggleButtonSetIsChecked(toggleButton, true);
                toggleButton.Tag = "autoSelect";
            }
        }
        private void textBoxTGI_Leave(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            var idx = Array.IndexOf(toggleTextBoxes, textBox);
            var toggleButton = toggleButtons[idx];
            // Make only for the first 3: TGI buttons remain checked if user manually select them
            var i = idx < 3 ? idx : -1;
            // The Tag holds either the "autoSelect" string or null. toggleButton_CheckedChanged
            // resets it to null on every change.
            var tag = toggleButton.Tag as string;
            // A box the user checked but left empty or at bare "0x" goes through the same delayed
            // reset, so it ends up unchecked.
            if (tag != "autoSelect" && !isValidNumber(textBox.Text))
            {
                toggleButton.Tag = "autoSelect";
                tag = "autoSelect";
            }
            if (tag == "autoSelect")
            {
                if (toggleButton is CheckBox)
                {
                    // The only check boxes in toggleButtons are the three TGI ones, so this branch
                    // always has a delayer slot.
                    if (i != -1)
                    {
                        if (eventDelayers[i] == null)
                        {
                            eventDelayers[i] = new EventDelayer();
                        }
                        // The reset waits 150 ms. If focus comes back to the same box first,
                        // textBoxTGI_Enter stops it. If the user clicks the check box meanwhile,
                        // the mark is cleared and a valid value keeps the user's choice.
                        eventDelayers[i].DelayEvent(150, () => ResetAutoSelect(toggleButton, textBox));
                    }
                }
                else if (toggleButton is RadioButton)
                {
                    (toggleButton as RadioButton).Tag = null;
                    ToggleSearchBtnState();
                }
            }
            else
            {
                // A field the user chose that holds a valid value only needs the button refreshed.
                ToggleSearchBtnState();
            }
        }
        /// <summary>
        /// Runs as the delayer's callback. For example, Type is auto-checked, "0x1c" is typed and
        /// the box is left: after the delay the value is valid and marked, so Checked stays true
        /// and the mark is cleared. With the box left empty, Checked becomes false.
        /// </summary>
        private void ResetAutoSelect(ButtonBase toggleButton, TextBox textBox)
        {
            try
            {
                var isValid = isValidNumber(textBox.Text);
                // A box that was auto-checked, or holds no usable value, ends up checked only if
                // its text is valid. A box the user checked and filled is left alone.
                if (!isValid || (toggleButton.Tag as string) == "autoSelect")
                {
                    // Setting Checked to false raises toggleButton_CheckedChanged, which makes the
                    // box read-only again.
                    var newValue = isValid;
                    if (toggleButton is CheckBox)
                    {
                        (toggleButton as CheckBox).Checked = newValue;
                    }
                    // Tag is cleared here as well, because no CheckedChanged is raised when the
                    // value stays the same.
                    toggleButton.Tag = null;
                }
                ToggleSearchBtnState();
            }
            catch
            {
            }
        }
        /// <summary>
        /// The single slot 5 is stopped, so entering any mask box cancels a pending Use Mask reset
        /// that another mask box started.
        /// </summary>
        private void textBoxTGIMask_Enter(object sender, EventArgs e)
        {
            eventDelayers[5]?.Stop();
            if (!ckUseMask.Checked)
            {
                // Setting Checked runs ckUseMask_CheckedChanged, which clears ckUseMask.Tag, so
                // the mark is written after it.
                ckUseMask.Checked = true;
                // The box itself is marked too, because ResetUseMaskAutoSelect reads the mark from
                // the box that was left.
                ckUseMask.Tag = "autoSelect";
                (sender as TextBox).Tag = "autoSelect";
            }
        }
        private void textBoxTGIMask_Leave(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            var tag = textBox.Tag as string;
            if (tag != "autoSelect")
            {
                // The box's MaxLength picks the default form: 16 compares against the 64-bit all-F
                // mask, any other value against the 32-bit one. An empty, bare "0x" or all-F mask
                // is treated like an auto entry, so Use Mask may be unchecked after the delay.
                if (!isValidMask(textBox.Text) || isDefaultMask(textBox.Text, textBox.MaxLength))
                {
                    textBox.Tag = "autoSelect";
                    tag = "autoSelect";
                }
            }
            if ((textBox.Tag as string) == "autoSelect")
            {
                // Slot 5 is shared, so leaving a second mask box before the delay ends replaces
                // the first callback, and only the last box left is checked.
                int i = 5;
                if (eventDelayers[i] == null)
                {
                    eventDelayers[i] = new EventDelayer();
                }
                eventDelayers[i].DelayEvent(150, () => ResetUseMaskAutoSelect(ckUseMask, textBox));
            }
        }
        /// <summary>
        /// The first click into an unfocused box selects its whole text. Later clicks place the
        /// caret normally.
        /// </summary>
        private void TextBoxes_MouseDown(object sender, MouseEventArgs e)
        {
            // Control.Select gives the box focus, which also raises its Enter handler and so may
            // auto-check the field.
            var tb = sender as TextBoxBase;
            if (tb != null && !tb.Focused)
            {
                tb.Select();
                tb.SelectAll();
            }
        }
        /// <summary>
        /// For example, the type mask box is entered (Use Mask gets checked), nothing is changed,
        /// and the box is left. The box is marked and all three TGI masks are all-F, so Use Mask is
        /// unchecked and ckUseMask_CheckedChanged makes the masks read-only again.
        /// </summary>
        private void ResetUseMaskAutoSelect(CheckBox toggleButton, TextBox textBox)
        {
            try
            {
                var newValue = false;
                switch (AppMain.SearchMode)
                {
                    case SearchMode.TGI: {
                            // Use Mask stays checked when the box was not auto-marked, or when any
                            // mask of the mode differs from all F. For example, a type mask of
                            // "0xffff0000" keeps it checked.
                            newValue = (textBox.Tag as string) != "autoSelect" || 
                                !(isValidMask(tbTGITypeMask.Text) && isDefaultMask(tbTGITypeMask.Text, 8) && 
                                 isValidMask(tbTGIGroupMask.Text) && isDefaultMask(tbTGIGroupMask.Text, 8) && 
                                 isValidMask(tbTGIInstanceMask.Text) && isDefaultMask(tbTGIInstanceMask.Text, 16));
                            toggleButton.Checked = newValue;
                            // The marks of all three TGI mask boxes are cleared, not only the mark
                            // of the box that was left.
                            tbTGITypeMask.Tag = null;
                            tbTGIGroupMask.Tag = null;
                            tbTGIInstanceMask.Tag = null;
                            break;
                    }
                    case SearchMode.STBL: {
                            newValue = (textBox.Tag as string) != "autoSelect" || 
                                !(isValidMask(tbStblKeyMask.Text) && isDefaultMask(tbStblKeyMask.Text, 8));
                            toggleButton.Checked = newValue;
                            // Only the single StringTable key mask exists, so only its mark is
                            // cleared.
                            tbStblKeyMask.Tag = null;
                            break;
                    }
                    // Binary mode has no masks, so nothing is reset and the button state is left
                    // as it was.
                    default: {
                            return;
                    }
                }
                // Reached only for TGI and StringTable, after Use Mask has been set.
                ToggleSearchBtnState();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Wired to the TGI value boxes and the StringTable key and string, but not to the mask
        /// boxes, which ToggleSearchBtnState does not read.
        /// </summary>
        private void TextBoxes_TextChanged(object sender, EventArgs e)
        {
            ToggleSearchBtnState();
        }
        /// <summary>
        /// tbBinaryValue has its own handler, but it has the same effect as TextBoxes_TextChanged.
        /// </summary>
        private void tbBinaryValue_TextChanged(object sender, EventArgs e)
        {
            ToggleSearchBtnState();
        }
        /// <summary>
        /// The flag and all mask boxes follow this one check box. Clearing Tag ends any auto-check,
        /// which is why the Enter handler marks it afterwards.
        /// </summary>
        private void ckUseMask_CheckedChanged(object sender, EventArgs e)
        {
            // global.UseMask is the only copy of this setting outside the check box.
            // btnSearch_Click sends only the mask text.
            var value = (sender as CheckBox).Checked;
            var readOnlyValue = !value;
            AppMain.Flags.SetFlag("global.UseMask", value);
            tbTGIInstanceMask.ReadOnly = readOnlyValue;
            tbTGIGroupMask.ReadOnly = readOnlyValue;
            tbTGITypeMask.ReadOnly = readOnlyValue;
            tbStblKeyMask.ReadOnly = readOnlyValue;
            ckUseMask.Tag = null;
        }
        /// <summary>
        /// Assigning Text in code raises no Leave event, so the delayed Use Mask path is not
        /// involved.
        /// </summary>
        private void lkResetMask_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            switch (AppMain.SearchMode)
            {
                case SearchMode.TGI:
                    {
                        tbTGITypeMask.Text = "0xffffffff";
                        tbTGIGroupMask.Text = "0xffffffff";
                        tbTGIInstanceMask.Text = "0xffffffffffffffff";
                        break;
                    }
                case SearchMode.STBL:
                    {
                        tbStblKeyMask.Text = "0xffffffff";
                        break;
                    }
            }
            // Resetting to all-F also unchecks Use Mask, since a full mask filters nothing.
            ckUseMask.Checked = false;
        }
        /// <summary>
        /// Only the StringTable panel holds this box. btnSearch_Click sets the same flag again when
        /// a search starts.
        /// </summary>
        private void ckWordWrap_CheckedChanged(object sender, EventArgs e)
        {
            AppMain.Flags.SetFlag("global.WordWrap", ckWordWrap.Checked);
            // Null data means only the flags changed and no new results are passed.
            AppMain.UpdateUI(null);
        }
        /// <summary>
        /// Wired to Game, Save and Mods. ckFolderMore has no handler, so it never changes the
        /// button state.
        /// </summary>
        private void ckFolders_CheckedChanged(object sender, EventArgs e)
        {
            ToggleSearchBtnState();
        }
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Disabling the whole control also disables every child while the search runs
            // synchronously on the UI thread.
            Enabled = false;
            // The previous state is kept so that a failed search can restore it.
            var prevState = AppMain.State;
            try
            {
                var mode = AppMain.SearchMode;
                switch (mode)
                {
                    case SearchMode.TGI:
                        {
                            // AppMain.SearchData must already hold the data object for the current
                            // mode, or d is null here.
                            var d = AppMain.SearchData as SearchDataTGI;
                            d.Type = tbTGIType.Text;
                            d.TypeMask = tbTGITypeMask.Text;
                            d.Group = tbTGIGroup.Text;
                            d.GroupMask = tbTGIGroupMask.Text;
                            d.Instance = tbTGIInstance.Text;
                            d.InstanceMask = tbTGIInstanceMask.Text;
                            // A field counts only when it is checked and valid, the same rule that
                            // ToggleSearchBtnState used. The raw text is copied either way.
                            d.Flags.SetFlag("tgi.AllowType", ckTGIType.Checked && isValidNumber(d.Type));
                            d.Flags.SetFlag("tgi.AllowGroup", ckTGIGroup.Checked && isValidNumber(d.Group));
                            d.Flags.SetFlag("tgi.AllowInstance", ckTGIInstance.Checked && isValidNumber(d.Instance));
                            // Don't wrap when searching TGI
                            AppMain.Flags.SetFlag("global.WordWrap", false);
                            break;
                        }
                    case SearchMode.STBL:
                        {
                            var d = AppMain.SearchData as SearchDataSTBL;
                            d.Instance = tbStblKey.Text;
                            d.InstanceMask = tbStblKeyMask.Text;
                            d.Text = tbStblString.Text;
                            d.Flags.SetFlag("stbl.AllowInstance", ckStblKey.Checked && isValidNumber(d.Instance));
                            // Only the radio is checked here; ToggleSearchBtnState already
                            // required non-blank text before the button could be pressed.
                            d.Flags.SetFlag("stbl.AllowString", ckStblString.Checked);
                            // StringTable results use the Word wrap box, unlike TGI, which forces
                            // the flag off above.
                            AppMain.Flags.SetFlag("global.WordWrap", ckWordWrap.Checked);
                            break;
                        }
                    case SearchMode.BINARY:
                        {
                            var d = AppMain.SearchData as SearchDataBINARY;
                            d.Text = tbBinaryValue.Text;
                            // Binary copies only the text and the 7-bit option. The folder flags
                            // are still written by ReadUI.
                            d.Flags.SetFlag("binary.EncodeInt", ckEncodeInt.Checked);
                            break;
                        }
                    default:
                        {
                            // The exception is caught below, so the user sees its message in a box
                            // instead of the search.
                            throw new NotSupportedException("Unknown search mode selected");
                        }
                }
                // ReadUI runs before the state changes. If it throws, State is still the previous
                // value and the catch has nothing to restore.
                AppMain.ReadUI();
                // State is set before Search so that ToggleSearchBtnState leaves btnSearch alone
                // during the search.
                AppMain.State = "Searching";
                // SearchStart and SearchEnd bracket only the Search call, so they time the search
                // itself and not the UI update.
                AppMain.SearchStart = DateTime.Now;
                var res = AppMain.SearchData.Search();
                AppMain.SearchEnd = DateTime.Now;
                AppMain.State = "SearchDone";
                // The result object is passed on as the data argument, unlike the null passed when
                // only flags change.
                AppMain.UpdateUI(res);
            }
            catch (Exception ex)
            {
                // If UpdateUI throws after the search, State is already "SearchDone" and is kept
                // as it is.
                if (AppMain.State == "Searching")
                {
                    AppMain.State = prevState;
                }
                // Called after State is restored, because ToggleSearchBtnState does nothing while
                // State is "Searching".
                ToggleSearchBtnState();
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after the catch, so the panel is enabled again even when the search throws.
            Enabled = true;
        }
        /// <summary>
        /// Writes all four folder flags from Checked, whether or not each box is enabled.
        /// </summary>
        public void ReadUI()
        {
            AppMain.Flags.SetFlag("global.GameFolders", ckFolderGame.Checked);
            AppMain.Flags.SetFlag("global.SaveFolders", ckFolderSave.Checked);
            AppMain.Flags.SetFlag("global.ModsFolders", ckFolderMods.Checked);
            AppMain.Flags.SetFlag("global.MoreFolders", ckFolderMore.Checked);
        }
        /// <summary>
        /// Each flag ending in ".disabled" turns off the matching mode or folder choice.
        /// </summary>
        public void UpdateUI(object data)
        {
            // The data argument is not read. Only Enabled changes, so a mode radio that gets
            // disabled keeps its current Checked value.
            ckSearchTGI.Enabled = !AppMain.Flags.HasFlag("ui.TGI.disabled");
            ckSearchFromStbl.Enabled = !AppMain.Flags.HasFlag("ui.Stbl.disabled");
            ckSearchBinary.Enabled = !AppMain.Flags.HasFlag("ui.Binary.disabled");
            ckFolderGame.Enabled = !AppMain.Flags.HasFlag("global.GameFolders.disabled");
            ckFolderSave.Enabled = !AppMain.Flags.HasFlag("global.SaveFolders.disabled");
            ckFolderMods.Enabled = !AppMain.Flags.HasFlag("global.ModsFolders.disabled");
            ckFolderMore.Enabled = !AppMain.Flags.HasFlag("global.MoreFolders.disabled");
        }
        private void lkPasteKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            /*
             *  Keys
             *      TGI: XXXXXXXX-XXXXXXXX-XXXXXXXXXXXXXXXX
             *      GIT: 0xXXXXXXXX!0xXXXXXXXXXXXXXXXX.0xXXXXXXXX
             */
            var s = Clipboard.GetText().Trim();
            // IndexOf > 0 skips a break at position 0, but the Trim above already removed any
            // leading line break.
            if (s.IndexOf('\r') > 0)
            { // First line only
                // An empty char array makes TrimEnd trim white space. Only the text before the
                // first line break is kept.
                s = s.Substring(0, s.IndexOf('\r')).TrimEnd(new char[] { });
            }
            if (s.IndexOf('\n') > 0)
            { // First line only
                s = s.Substring(0, s.IndexOf('\n')).TrimEnd(new char[] { });
            }
            // An empty clipboard, or one without text, gives an empty string, and then nothing
            // changes.
            if (s.Length > 0)
            {
                var parts = ReadKey(s, out var format);
                uint? typePart = null;
                uint? groupPart = null;
                ulong? instancePart = null;
                // In GIT form the order is group, instance, type, so parts[0] is the group.
                // ReadKey always fills parts[0].
                if (format == "GIT")
                {
                    // The prefix test is case-sensitive, so a part written with "0X" is skipped. A
                    // part that fails to parse leaves its value null, and that field is left
                    // untouched.
                    if (parts[0].StartsWith("0x") && uint.TryParse(parts[0].Substring(2), NumberStyles.HexNumber, null, out var iPart))
                    {
                        groupPart = iPart;
                    }
                    // ret[1] and ret[2] are null when the GIT text has no '.' part, so they are
                    // checked for null.
                    if (parts[1] != null && parts[1].StartsWith("0x") && ulong.TryParse(parts[1].Substring(2), NumberStyles.HexNumber, null, out var lPart))
                    {
                        instancePart = lPart;
                    }
                    if (parts[2] != null && parts[2].StartsWith("0x") && uint.TryParse(parts[2].Substring(2), NumberStyles.HexNumber, null, out iPart))
                    {
                        typePart = iPart;
                    }
                }
                else // TGI
                {
                    // Bits: 1 = type taken, 2 = group taken, 4 = instance seen. For example,
                    // "0x00000003-0x00000001-0x0000000000000002" gives type 3, group 1 and
                    // instance 2.
                    var flags = 0;
                    // Parts after the third are ignored, so "a-b-c-d" reads at most three values.
                    var len = Math.Min(3, parts.Length);
                    for (var i = 0; i < len; i++)
                    {
                        // Parsing stops at the first part without a lowercase "0x" prefix, and
                        // later parts are ignored.
                        if (!parts[i].StartsWith("0x"))
                        {
                            break;
                        }
                        var n = parts[i].Substring(2);
                        // More than 8 hex digits means an instance wherever the part stands. The
                        // first short part is the type and the second is the group. More than 16
                        // digits fails to parse.
                        if (n.Length > 8)
                        {
                            // A later long part replaces the instance. For example,
                            // "0x0000000000000002-0x00000003" gives instance 2 first and then type
                            // 3.
                            if (ulong.TryParse(n, NumberStyles.HexNumber, null, out var lPart))
                            {
                                instancePart = lPart;
                            };
                            flags |= 4;
                        }
                        else if ((flags & 1) == 0)
                        {
                            if (uint.TryParse(n, NumberStyles.HexNumber, null, out var iPart))
                            {
                                typePart = iPart;
                            }
                            // The flag is set even when parsing fails. A bad first short part
                            // still uses up the type slot, and the next short part goes to the
                            // group.
                            flags |= 1;
                        }
                        else if ((flags & 2) == 0)
                        {
                            if (uint.TryParse(n, NumberStyles.HexNumber, null, out var iPart))
                            {
                                groupPart = iPart;
                            }
                            flags |= 2;
                        }
                    }
                }
                // Binary mode applies nothing, although the clipboard was still read and parsed.
                switch (AppMain.SearchMode)
                {
                    case SearchMode.TGI:
                        {
                            if (typePart.HasValue)
                            {
                                // The "x8" format pads with zeros, so type 3 is written as
                                // "0x00000003".
                                tbTGIType.Value = "0x" + typePart.Value.ToString("x8");
                                // A zero value fills the box but does not check its field.
                                if (typePart.Value != 0)
                                {
                                    // Setting Checked raises toggleButton_CheckedChanged, which
                                    // clears the Tag, so a pasted field counts as chosen by the
                                    // user and survives a later Leave.
                                    ckTGIType.Checked = true;
                                }
                            }
                            if (groupPart.HasValue)
                            {
                                tbTGIGroup.Value = "0x" + groupPart.Value.ToString("x8");
                                if (groupPart.Value != 0)
                                {
                                    ckTGIGroup.Checked = true;
                                }
                            }
                            if (instancePart.HasValue)
                            {
                                // The instance uses 16 digits, so 2 is written as
                                // "0x0000000000000002".
                                tbTGIInstance.Value = "0x" + instancePart.Value.ToString("x16");
                                if (instancePart.Value != 0)
                                {
                                    ckTGIInstance.Checked = true;
                                }
                            }
                            break;
                        }
                    case SearchMode.STBL:
                        {
                            // The StringTable key comes from the type slot, so a single short
                            // value such as "0x0000abcd" lands here. Checking ckStblKey unchecks
                            // the String radio in the same panel.
                            if (typePart.HasValue)
                            {
                                tbStblKey.Value =  "0x" + typePart.Value.ToString("x8");
                                if (typePart.Value != 0)
                                {
                                    ckStblKey.Checked = true;
                                }
                            }
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Any text whose first '-' segment does not hold exactly one '!' is treated as TGI. For
        /// example, "0x1!0x2!0x3" gives three '!'-separated pieces, so it falls to TGI.
        /// </summary>
        private string[] ReadKey(string s, out string format)
        {
            var p = s.Split(new char[] { '-' });
            string[] ret;
            // GIT is chosen when the first '-' segment holds exactly one '!'. For example,
            // "0x00000001!0x0000000000000002.0x00000003" gives ["0x00000001",
            // "0x0000000000000002", "0x00000003"], that is group, instance and type.
            if (p[0].Split(new char[] { '!' }).Length == 2) // Yes, it's GIT-format
            {
                // The whole text is split on '!', not only the first segment. Only the first two
                // pieces are used, and a '-' after the '!' stays inside them.
                p = s.Split(new char[] { '!' });
                ret = new string[3];
                ret[0] = p[0];
                p = p[1].Split(new char[] { '.' });
                // At most two parts follow the '!', so ret always has three slots and missing ones
                // stay null.
                Array.Copy(p, 0, ret, 1, Math.Min(2, p.Length));
                format = "GIT";
            }
            else // It's probably TGI-format
            {
                // The '-' split can give any number of parts. lkPasteKey reads at most three.
                ret = p;
                format = "TGI";
            }
            return ret;
        }
        /// <summary>
        /// The hex boxes lower-case typed text through CharacterCasing, so a typed "0x" prefix
        /// stays lowercase, which is what Paste Key requires.
        /// </summary>
        private void lkCopyKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var s = new StringBuilder();
            switch (AppMain.SearchMode)
            {
                case SearchMode.TGI:
                    {
                        // An empty box or bare "0x" is written as zero, padded to 8 digits. Any
                        // other value is copied as typed, without padding. The output reads
                        // "type-group-instance", which Paste Key reads back.
                        if (tbTGIType.TextLength == 0 || (tbTGIType.TextLength == 2 && tbTGIType.Value == "0x"))
                        {
                            s.Append("0x").Append((0).ToString("x8"));
                        }
                        else
                        {
                            s.Append(tbTGIType.Value);
                        }
                        s.Append('-');
                        if (tbTGIGroup.TextLength == 0 || (tbTGIGroup.TextLength == 2 && tbTGIGroup.Value == "0x"))
                        {
                            s.Append("0x").Append((0).ToString("x8"));
                        }
                        else
                        {
                            s.Append(tbTGIGroup.Value);
                        }
                        s.Append('-');
                        if (tbTGIInstance.TextLength == 0 || (tbTGIInstance.TextLength == 2 && tbTGIInstance.Value == "0x"))
                        {
                            s.Append("0x").Append((0).ToString("x16"));
                        }
                        else
                        {
                            s.Append(tbTGIInstance.Value);
                        }
                        break;
                    }
                // Only the key is copied. The key mask and the string are not included.
                case SearchMode.STBL:
                    {
                        if (tbStblKey.TextLength == 0 || (tbStblKey.TextLength == 2 && tbStblKey.Value == "0x"))
                        {
                            s.Append("0x").Append((0).ToString("x8"));
                        }
                        else
                        {
                            s.Append(tbStblKey.Value);
                        }
                        break;
                    }
            }
            // Clipboard.SetText rejects an empty string, and no case appends anything in Binary
            // mode.
            Clipboard.SetText(s.ToString());
        }
        /// <summary>
        /// The result uses the same empty and bare "0x" rule as Copy Key. For example, empty boxes
        /// give "0x00000000!0x0000000000000000.0x00000000".
        /// </summary>
        private void lkCopyKey2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var s = new StringBuilder();
            switch (AppMain.SearchMode)
            {
                case SearchMode.TGI:
                    {
                        // Writes "group!instance.type", the GIT order that ReadKey recognises.
                        if (tbTGIGroup.TextLength == 0 || (tbTGIGroup.TextLength == 2 && tbTGIGroup.Value == "0x"))
                        {
                            s.Append("0x").Append((0).ToString("x8"));
                        }
                        else
                        {
                            s.Append(tbTGIGroup.Value);
                        }
                        s.Append('!');
                        if (tbTGIInstance.TextLength == 0 || (tbTGIInstance.TextLength == 2 && tbTGIInstance.Value == "0x"))
                        {
                            s.Append("0x").Append((0).ToString("x16"));
                        }
                        else
                        {
                            s.Append(tbTGIInstance.Value);
                        }
                        s.Append('.');
                        if (tbTGIType.TextLength == 0 || (tbTGIType.TextLength == 2 && tbTGIType.Value == "0x"))
                        {
                            s.Append("0x").Append((0).ToString("x8"));
                        }
                        else
                        {
                            s.Append(tbTGIType.Value);
                        }
                        break;
                    }
                case SearchMode.STBL:
                    {
                        if (tbStblKey.TextLength == 0 || (tbStblKey.TextLength == 2 && tbStblKey.Value == "0x"))
                        {
                            s.Append("0x").Append((0).ToString("x8"));
                        }
                        else
                        {
                            s.Append(tbStblKey.Value);
                        }
                        break;
                    }
            }
            // As with Copy Key, Binary mode leaves the builder empty.
            Clipboard.SetText(s.ToString());
        }
        /// <summary>
        /// Unchecking raises toggleButton_CheckedChanged for each field, which makes the boxes
        /// read-only again and refreshes the button. The mask boxes are not changed.
        /// </summary>
        private void lkClearAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // "0x" is the cleared state that isValidNumber treats as empty. Only the TGI fields
            // are cleared.
            tbTGIType.Value = "0x";
            tbTGIGroup.Value = "0x";
            tbTGIInstance.Value = "0x";
            ckTGIType.Checked = false;
            ckTGIGroup.Checked = false;
            ckTGIInstance.Checked = false;
        }

        /// <summary>
        /// Releases the designer container when it is present, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ckSearchTGI, ckStblString, ckWordWrap and the folder boxes are set Checked before their
        /// handlers are attached, so no handler runs while the control is built. AppMain.SearchMode
        /// is therefore not set here. The value boxes start read-only, the masks start at all-F,
        /// Search starts disabled and More starts disabled with no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckSearchBinary = new System.Windows.Forms.RadioButton();
            this.lbSearchMode = new System.Windows.Forms.Label();
            this.pnSeparator = new System.Windows.Forms.Panel();
            this.ckSearchFromStbl = new System.Windows.Forms.RadioButton();
            this.ckSearchTGI = new System.Windows.Forms.RadioButton();
            this.lkResetMask = new System.Windows.Forms.LinkLabel();
            this.ckUseMask = new System.Windows.Forms.CheckBox();
            this.pnBinary = new System.Windows.Forms.Panel();
            this.ckEncodeInt = new System.Windows.Forms.CheckBox();
            this.tbBinaryValue = new System.Windows.Forms.TextBox();
            this.pnSearchFromStbl = new System.Windows.Forms.Panel();
            this.ckWordWrap = new System.Windows.Forms.CheckBox();
            this.tbStblString = new System.Windows.Forms.TextBox();
            this.ckStblString = new System.Windows.Forms.RadioButton();
            this.tbStblKeyMask = new FindPackage.HexTextBox();
            this.ckStblKey = new System.Windows.Forms.RadioButton();
            this.tbStblKey = new FindPackage.HexTextBox();
            this.pnSearchTGI = new System.Windows.Forms.Panel();
            this.tbTGIType = new FindPackage.HexTextBox();
            this.tbTGIGroup = new FindPackage.HexTextBox();
            this.tbTGIInstance = new FindPackage.HexTextBox();
            this.ckTGIType = new System.Windows.Forms.CheckBox();
            this.ckTGIGroup = new System.Windows.Forms.CheckBox();
            this.tbTGIInstanceMask = new FindPackage.HexTextBox();
            this.ckTGIInstance = new System.Windows.Forms.CheckBox();
            this.tbTGIGroupMask = new FindPackage.HexTextBox();
            this.tbTGITypeMask = new FindPackage.HexTextBox();
            this.rootLayout = new System.Windows.Forms.TableLayoutPanel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.pnHost = new System.Windows.Forms.Panel();
            this.lbSearchLocations = new System.Windows.Forms.Label();
            this.pnFolders = new System.Windows.Forms.FlowLayoutPanel();
            this.ckFolderGame = new System.Windows.Forms.CheckBox();
            this.ckFolderSave = new System.Windows.Forms.CheckBox();
            this.ckFolderMods = new System.Windows.Forms.CheckBox();
            this.ckFolderMore = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lkClearAll = new System.Windows.Forms.LinkLabel();
            this.lkPasteKey = new System.Windows.Forms.LinkLabel();
            this.lkCopyKey = new System.Windows.Forms.LinkLabel();
            this.lkCopyKey2 = new System.Windows.Forms.LinkLabel();
            this.pnBinary.SuspendLayout();
            this.pnSearchFromStbl.SuspendLayout();
            this.pnSearchTGI.SuspendLayout();
            this.rootLayout.SuspendLayout();
            this.pnHost.SuspendLayout();
            this.pnFolders.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckSearchBinary
            // 
            this.ckSearchBinary.AutoSize = true;
            this.ckSearchBinary.Location = new System.Drawing.Point(3, 67);
            this.ckSearchBinary.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.ckSearchBinary.Name = "ckSearchBinary";
            this.ckSearchBinary.Size = new System.Drawing.Size(54, 17);
            this.ckSearchBinary.TabIndex = 3;
            this.ckSearchBinary.Text = "Binary";
            this.ckSearchBinary.UseVisualStyleBackColor = true;
            this.ckSearchBinary.CheckedChanged += new System.EventHandler(this.ckSetSearchMode_Click);
            // 
            // lbSearchMode
            // 
            this.lbSearchMode.AutoSize = true;
            this.lbSearchMode.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lbSearchMode.Location = new System.Drawing.Point(0, 3);
            this.lbSearchMode.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lbSearchMode.Name = "lbSearchMode";
            this.lbSearchMode.Size = new System.Drawing.Size(71, 13);
            this.lbSearchMode.TabIndex = 0;
            this.lbSearchMode.Text = "Search Mode";
            // 
            // pnSeparator
            // 
            this.pnSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnSeparator.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnSeparator.Location = new System.Drawing.Point(88, 3);
            this.pnSeparator.Name = "pnSeparator";
            this.rootLayout.SetRowSpan(this.pnSeparator, 4);
            this.pnSeparator.Size = new System.Drawing.Size(1, 86);
            this.pnSeparator.TabIndex = 4;
            // 
            // ckSearchFromStbl
            // 
            this.ckSearchFromStbl.AutoSize = true;
            this.ckSearchFromStbl.Location = new System.Drawing.Point(3, 45);
            this.ckSearchFromStbl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.ckSearchFromStbl.Name = "ckSearchFromStbl";
            this.ckSearchFromStbl.Size = new System.Drawing.Size(79, 17);
            this.ckSearchFromStbl.TabIndex = 2;
            this.ckSearchFromStbl.Text = "StringTable";
            this.ckSearchFromStbl.UseVisualStyleBackColor = true;
            this.ckSearchFromStbl.CheckedChanged += new System.EventHandler(this.ckSetSearchMode_Click);
            // 
            // ckSearchTGI
            // 
            this.ckSearchTGI.AutoSize = true;
            this.ckSearchTGI.Checked = true;
            this.ckSearchTGI.Location = new System.Drawing.Point(3, 22);
            this.ckSearchTGI.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.ckSearchTGI.Name = "ckSearchTGI";
            this.ckSearchTGI.Size = new System.Drawing.Size(43, 17);
            this.ckSearchTGI.TabIndex = 1;
            this.ckSearchTGI.TabStop = true;
            this.ckSearchTGI.Text = "TGI";
            this.ckSearchTGI.UseVisualStyleBackColor = true;
            this.ckSearchTGI.CheckedChanged += new System.EventHandler(this.ckSetSearchMode_Click);
            // 
            // lkResetMask
            // 
            this.lkResetMask.AutoSize = true;
            this.lkResetMask.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lkResetMask.Location = new System.Drawing.Point(431, 69);
            this.lkResetMask.Margin = new System.Windows.Forms.Padding(19, 5, 6, 2);
            this.lkResetMask.Name = "lkResetMask";
            this.lkResetMask.Size = new System.Drawing.Size(64, 13);
            this.lkResetMask.TabIndex = 9;
            this.lkResetMask.TabStop = true;
            this.lkResetMask.Text = "Reset Mask";
            this.lkResetMask.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkResetMask_LinkClicked);
            // 
            // ckUseMask
            // 
            this.ckUseMask.AutoSize = true;
            this.ckUseMask.Location = new System.Drawing.Point(415, 45);
            this.ckUseMask.Margin = new System.Windows.Forms.Padding(3, 3, 6, 2);
            this.ckUseMask.Name = "ckUseMask";
            this.ckUseMask.Size = new System.Drawing.Size(74, 17);
            this.ckUseMask.TabIndex = 8;
            this.ckUseMask.Text = "Use Mask";
            this.ckUseMask.UseVisualStyleBackColor = true;
            this.ckUseMask.CheckedChanged += new System.EventHandler(this.ckUseMask_CheckedChanged);
            // 
            // pnBinary
            // 
            this.pnBinary.Controls.Add(this.ckEncodeInt);
            this.pnBinary.Controls.Add(this.tbBinaryValue);
            this.pnBinary.Location = new System.Drawing.Point(0, 0);
            this.pnBinary.Margin = new System.Windows.Forms.Padding(0);
            this.pnBinary.Name = "pnBinary";
            this.pnBinary.Size = new System.Drawing.Size(311, 63);
            this.pnBinary.TabIndex = 0;
            this.pnBinary.Visible = false;
            // 
            // ckEncodeInt
            // 
            this.ckEncodeInt.AutoSize = true;
            this.ckEncodeInt.Location = new System.Drawing.Point(0, 45);
            this.ckEncodeInt.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.ckEncodeInt.Name = "ckEncodeInt";
            this.ckEncodeInt.Size = new System.Drawing.Size(130, 17);
            this.ckEncodeInt.TabIndex = 1;
            this.ckEncodeInt.Text = "Encode integer to 7bit";
            this.ckEncodeInt.UseVisualStyleBackColor = true;
            // 
            // tbBinaryValue
            // 
            this.tbBinaryValue.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbBinaryValue.Location = new System.Drawing.Point(0, 19);
            this.tbBinaryValue.Name = "tbBinaryValue";
            this.tbBinaryValue.Size = new System.Drawing.Size(311, 21);
            this.tbBinaryValue.TabIndex = 0;
            this.tbBinaryValue.TextChanged += new System.EventHandler(this.tbBinaryValue_TextChanged);
            // 
            // pnSearchFromStbl
            // 
            this.pnSearchFromStbl.Controls.Add(this.ckWordWrap);
            this.pnSearchFromStbl.Controls.Add(this.tbStblString);
            this.pnSearchFromStbl.Controls.Add(this.ckStblString);
            this.pnSearchFromStbl.Controls.Add(this.tbStblKeyMask);
            this.pnSearchFromStbl.Controls.Add(this.ckStblKey);
            this.pnSearchFromStbl.Controls.Add(this.tbStblKey);
            this.pnSearchFromStbl.Location = new System.Drawing.Point(0, 0);
            this.pnSearchFromStbl.Margin = new System.Windows.Forms.Padding(0);
            this.pnSearchFromStbl.Name = "pnSearchFromStbl";
            this.pnSearchFromStbl.Size = new System.Drawing.Size(311, 63);
            this.pnSearchFromStbl.TabIndex = 0;
            this.pnSearchFromStbl.Visible = false;
            // 
            // ckWordWrap
            // 
            this.ckWordWrap.AutoSize = true;
            this.ckWordWrap.Checked = true;
            this.ckWordWrap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckWordWrap.Location = new System.Drawing.Point(86, 45);
            this.ckWordWrap.Name = "ckWordWrap";
            this.ckWordWrap.Size = new System.Drawing.Size(78, 17);
            this.ckWordWrap.TabIndex = 18;
            this.ckWordWrap.Text = "Word wrap";
            this.ckWordWrap.UseVisualStyleBackColor = true;
            this.ckWordWrap.CheckedChanged += new System.EventHandler(this.ckWordWrap_CheckedChanged);
            // 
            // tbStblString
            // 
            this.tbStblString.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbStblString.Location = new System.Drawing.Point(86, 19);
            this.tbStblString.Name = "tbStblString";
            this.tbStblString.Size = new System.Drawing.Size(225, 21);
            this.tbStblString.TabIndex = 4;
            this.tbStblString.TextChanged += new System.EventHandler(this.TextBoxes_TextChanged);
            this.tbStblString.Enter += new System.EventHandler(this.textBoxTGI_Enter);
            this.tbStblString.Leave += new System.EventHandler(this.textBoxTGI_Leave);
            // 
            // ckStblString
            // 
            this.ckStblString.AutoSize = true;
            this.ckStblString.Checked = true;
            this.ckStblString.Location = new System.Drawing.Point(86, 0);
            this.ckStblString.Name = "ckStblString";
            this.ckStblString.Size = new System.Drawing.Size(52, 17);
            this.ckStblString.TabIndex = 3;
            this.ckStblString.TabStop = true;
            this.ckStblString.Text = "String";
            this.ckStblString.UseVisualStyleBackColor = true;
            this.ckStblString.CheckedChanged += new System.EventHandler(this.toggleButton_CheckedChanged);
            // 
            // tbStblKeyMask
            // 
            this.tbStblKeyMask.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.tbStblKeyMask.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbStblKeyMask.Location = new System.Drawing.Point(0, 42);
            this.tbStblKeyMask.MaxLength = 8;
            this.tbStblKeyMask.Name = "tbStblKeyMask";
            this.tbStblKeyMask.ReadOnly = true;
            this.tbStblKeyMask.Size = new System.Drawing.Size(80, 21);
            this.tbStblKeyMask.TabIndex = 2;
            this.tbStblKeyMask.Value = "0xffffffff";
            this.tbStblKeyMask.Enter += new System.EventHandler(this.textBoxTGIMask_Enter);
            this.tbStblKeyMask.Leave += new System.EventHandler(this.textBoxTGIMask_Leave);
            // 
            // ckStblKey
            // 
            this.ckStblKey.AutoSize = true;
            this.ckStblKey.Location = new System.Drawing.Point(0, 0);
            this.ckStblKey.Name = "ckStblKey";
            this.ckStblKey.Size = new System.Drawing.Size(66, 17);
            this.ckStblKey.TabIndex = 0;
            this.ckStblKey.Text = "Instance";
            this.ckStblKey.UseVisualStyleBackColor = true;
            this.ckStblKey.CheckedChanged += new System.EventHandler(this.toggleButton_CheckedChanged);
            // 
            // tbStblKey
            // 
            this.tbStblKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.tbStblKey.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbStblKey.Location = new System.Drawing.Point(0, 19);
            this.tbStblKey.MaxLength = 8;
            this.tbStblKey.Name = "tbStblKey";
            this.tbStblKey.ReadOnly = true;
            this.tbStblKey.Size = new System.Drawing.Size(80, 21);
            this.tbStblKey.TabIndex = 1;
            this.tbStblKey.TextChanged += new System.EventHandler(this.TextBoxes_TextChanged);
            this.tbStblKey.Enter += new System.EventHandler(this.textBoxTGI_Enter);
            this.tbStblKey.Leave += new System.EventHandler(this.textBoxTGI_Leave);
            // 
            // pnSearchTGI
            // 
            this.pnSearchTGI.Controls.Add(this.tbTGIType);
            this.pnSearchTGI.Controls.Add(this.tbTGIGroup);
            this.pnSearchTGI.Controls.Add(this.tbTGIInstance);
            this.pnSearchTGI.Controls.Add(this.ckTGIType);
            this.pnSearchTGI.Controls.Add(this.ckTGIGroup);
            this.pnSearchTGI.Controls.Add(this.tbTGIInstanceMask);
            this.pnSearchTGI.Controls.Add(this.ckTGIInstance);
            this.pnSearchTGI.Controls.Add(this.tbTGIGroupMask);
            this.pnSearchTGI.Controls.Add(this.tbTGITypeMask);
            this.pnSearchTGI.Location = new System.Drawing.Point(0, 0);
            this.pnSearchTGI.Margin = new System.Windows.Forms.Padding(0);
            this.pnSearchTGI.Name = "pnSearchTGI";
            this.pnSearchTGI.Size = new System.Drawing.Size(311, 63);
            this.pnSearchTGI.TabIndex = 0;
            // 
            // tbTGIType
            // 
            this.tbTGIType.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.tbTGIType.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTGIType.Location = new System.Drawing.Point(0, 19);
            this.tbTGIType.MaxLength = 8;
            this.tbTGIType.Name = "tbTGIType";
            this.tbTGIType.ReadOnly = true;
            this.tbTGIType.Size = new System.Drawing.Size(80, 21);
            this.tbTGIType.TabIndex = 7;
            this.tbTGIType.TextChanged += new System.EventHandler(this.TextBoxes_TextChanged);
            this.tbTGIType.Enter += new System.EventHandler(this.textBoxTGI_Enter);
            this.tbTGIType.Leave += new System.EventHandler(this.textBoxTGI_Leave);
            this.tbTGIType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxes_MouseDown);
            // 
            // tbTGIGroup
            // 
            this.tbTGIGroup.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.tbTGIGroup.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTGIGroup.Location = new System.Drawing.Point(86, 19);
            this.tbTGIGroup.MaxLength = 8;
            this.tbTGIGroup.Name = "tbTGIGroup";
            this.tbTGIGroup.ReadOnly = true;
            this.tbTGIGroup.Size = new System.Drawing.Size(80, 21);
            this.tbTGIGroup.TabIndex = 4;
            this.tbTGIGroup.TextChanged += new System.EventHandler(this.TextBoxes_TextChanged);
            this.tbTGIGroup.Enter += new System.EventHandler(this.textBoxTGI_Enter);
            this.tbTGIGroup.Leave += new System.EventHandler(this.textBoxTGI_Leave);
            this.tbTGIGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxes_MouseDown);
            // 
            // tbTGIInstance
            // 
            this.tbTGIInstance.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.tbTGIInstance.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTGIInstance.Location = new System.Drawing.Point(172, 19);
            this.tbTGIInstance.Name = "tbTGIInstance";
            this.tbTGIInstance.ReadOnly = true;
            this.tbTGIInstance.Size = new System.Drawing.Size(139, 21);
            this.tbTGIInstance.TabIndex = 1;
            this.tbTGIInstance.TextChanged += new System.EventHandler(this.TextBoxes_TextChanged);
            this.tbTGIInstance.Enter += new System.EventHandler(this.textBoxTGI_Enter);
            this.tbTGIInstance.Leave += new System.EventHandler(this.textBoxTGI_Leave);
            this.tbTGIInstance.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxes_MouseDown);
            // 
            // ckTGIType
            // 
            this.ckTGIType.AutoSize = true;
            this.ckTGIType.Location = new System.Drawing.Point(0, 1);
            this.ckTGIType.Name = "ckTGIType";
            this.ckTGIType.Size = new System.Drawing.Size(50, 17);
            this.ckTGIType.TabIndex = 6;
            this.ckTGIType.Text = "Type";
            this.ckTGIType.UseVisualStyleBackColor = true;
            this.ckTGIType.CheckedChanged += new System.EventHandler(this.toggleButton_CheckedChanged);
            // 
            // ckTGIGroup
            // 
            this.ckTGIGroup.AutoSize = true;
            this.ckTGIGroup.Location = new System.Drawing.Point(86, 1);
            this.ckTGIGroup.Name = "ckTGIGroup";
            this.ckTGIGroup.Size = new System.Drawing.Size(55, 17);
            this.ckTGIGroup.TabIndex = 3;
            this.ckTGIGroup.Text = "Group";
            this.ckTGIGroup.UseVisualStyleBackColor = true;
            this.ckTGIGroup.CheckedChanged += new System.EventHandler(this.toggleButton_CheckedChanged);
            // 
            // tbTGIInstanceMask
            // 
            this.tbTGIInstanceMask.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.tbTGIInstanceMask.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTGIInstanceMask.Location = new System.Drawing.Point(172, 42);
            this.tbTGIInstanceMask.Name = "tbTGIInstanceMask";
            this.tbTGIInstanceMask.ReadOnly = true;
            this.tbTGIInstanceMask.Size = new System.Drawing.Size(139, 21);
            this.tbTGIInstanceMask.TabIndex = 2;
            this.tbTGIInstanceMask.Value = "0xffffffffffffffff";
            this.tbTGIInstanceMask.Enter += new System.EventHandler(this.textBoxTGIMask_Enter);
            this.tbTGIInstanceMask.Leave += new System.EventHandler(this.textBoxTGIMask_Leave);
            this.tbTGIInstanceMask.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxes_MouseDown);
            // 
            // ckTGIInstance
            // 
            this.ckTGIInstance.AutoSize = true;
            this.ckTGIInstance.Location = new System.Drawing.Point(172, 1);
            this.ckTGIInstance.Name = "ckTGIInstance";
            this.ckTGIInstance.Size = new System.Drawing.Size(67, 17);
            this.ckTGIInstance.TabIndex = 0;
            this.ckTGIInstance.Text = "Instance";
            this.ckTGIInstance.UseVisualStyleBackColor = true;
            this.ckTGIInstance.CheckedChanged += new System.EventHandler(this.toggleButton_CheckedChanged);
            // 
            // tbTGIGroupMask
            // 
            this.tbTGIGroupMask.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.tbTGIGroupMask.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTGIGroupMask.Location = new System.Drawing.Point(86, 42);
            this.tbTGIGroupMask.MaxLength = 8;
            this.tbTGIGroupMask.Name = "tbTGIGroupMask";
            this.tbTGIGroupMask.ReadOnly = true;
            this.tbTGIGroupMask.Size = new System.Drawing.Size(80, 21);
            this.tbTGIGroupMask.TabIndex = 5;
            this.tbTGIGroupMask.Value = "0xffffffff";
            this.tbTGIGroupMask.Enter += new System.EventHandler(this.textBoxTGIMask_Enter);
            this.tbTGIGroupMask.Leave += new System.EventHandler(this.textBoxTGIMask_Leave);
            this.tbTGIGroupMask.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxes_MouseDown);
            // 
            // tbTGITypeMask
            // 
            this.tbTGITypeMask.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.tbTGITypeMask.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTGITypeMask.Location = new System.Drawing.Point(0, 42);
            this.tbTGITypeMask.MaxLength = 8;
            this.tbTGITypeMask.Name = "tbTGITypeMask";
            this.tbTGITypeMask.ReadOnly = true;
            this.tbTGITypeMask.Size = new System.Drawing.Size(80, 21);
            this.tbTGITypeMask.TabIndex = 8;
            this.tbTGITypeMask.Value = "0xffffffff";
            this.tbTGITypeMask.Enter += new System.EventHandler(this.textBoxTGIMask_Enter);
            this.tbTGITypeMask.Leave += new System.EventHandler(this.textBoxTGIMask_Leave);
            this.tbTGITypeMask.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxes_MouseDown);
            // 
            // rootLayout
            // 
            this.rootLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rootLayout.AutoSize = true;
            this.rootLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rootLayout.ColumnCount = 5;
            this.rootLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootLayout.Controls.Add(this.lbSearchMode, 0, 0);
            this.rootLayout.Controls.Add(this.btnSearch, 4, 2);
            this.rootLayout.Controls.Add(this.lkResetMask, 3, 3);
            this.rootLayout.Controls.Add(this.pnSeparator, 1, 0);
            this.rootLayout.Controls.Add(this.ckUseMask, 3, 2);
            this.rootLayout.Controls.Add(this.ckSearchBinary, 0, 3);
            this.rootLayout.Controls.Add(this.ckSearchTGI, 0, 1);
            this.rootLayout.Controls.Add(this.ckSearchFromStbl, 0, 2);
            this.rootLayout.Controls.Add(this.pnHost, 2, 1);
            this.rootLayout.Controls.Add(this.lbSearchLocations, 3, 0);
            this.rootLayout.Controls.Add(this.pnFolders, 3, 1);
            this.rootLayout.Controls.Add(this.flowLayoutPanel1, 2, 0);
            this.rootLayout.Location = new System.Drawing.Point(0, 0);
            this.rootLayout.Margin = new System.Windows.Forms.Padding(0);
            this.rootLayout.Name = "rootLayout";
            this.rootLayout.RowCount = 4;
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.rootLayout.Size = new System.Drawing.Size(643, 92);
            this.rootLayout.TabIndex = 0;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Enabled = false;
            this.btnSearch.Location = new System.Drawing.Point(504, 42);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.btnSearch.Name = "btnSearch";
            this.rootLayout.SetRowSpan(this.btnSearch, 2);
            this.btnSearch.Size = new System.Drawing.Size(136, 44);
            this.btnSearch.TabIndex = 10;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // pnHost
            // 
            this.pnHost.AutoSize = true;
            this.pnHost.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnHost.Controls.Add(this.pnSearchTGI);
            this.pnHost.Controls.Add(this.pnSearchFromStbl);
            this.pnHost.Controls.Add(this.pnBinary);
            this.pnHost.Location = new System.Drawing.Point(95, 22);
            this.pnHost.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
            this.pnHost.Name = "pnHost";
            this.rootLayout.SetRowSpan(this.pnHost, 3);
            this.pnHost.Size = new System.Drawing.Size(311, 63);
            this.pnHost.TabIndex = 5;
            // 
            // lbSearchLocations
            // 
            this.lbSearchLocations.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbSearchLocations.AutoSize = true;
            this.rootLayout.SetColumnSpan(this.lbSearchLocations, 2);
            this.lbSearchLocations.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lbSearchLocations.Location = new System.Drawing.Point(482, 3);
            this.lbSearchLocations.Margin = new System.Windows.Forms.Padding(3);
            this.lbSearchLocations.Name = "lbSearchLocations";
            this.lbSearchLocations.Size = new System.Drawing.Size(90, 13);
            this.lbSearchLocations.TabIndex = 6;
            this.lbSearchLocations.Text = "Search Locations";
            // 
            // pnFolders
            // 
            this.pnFolders.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnFolders.AutoSize = true;
            this.pnFolders.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rootLayout.SetColumnSpan(this.pnFolders, 2);
            this.pnFolders.Controls.Add(this.ckFolderGame);
            this.pnFolders.Controls.Add(this.ckFolderSave);
            this.pnFolders.Controls.Add(this.ckFolderMods);
            this.pnFolders.Controls.Add(this.ckFolderMore);
            this.pnFolders.Location = new System.Drawing.Point(412, 19);
            this.pnFolders.Margin = new System.Windows.Forms.Padding(0);
            this.pnFolders.Name = "pnFolders";
            this.pnFolders.Size = new System.Drawing.Size(231, 23);
            this.pnFolders.TabIndex = 7;
            this.pnFolders.WrapContents = false;
            // 
            // ckFolderGame
            // 
            this.ckFolderGame.AutoSize = true;
            this.ckFolderGame.Checked = true;
            this.ckFolderGame.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckFolderGame.Location = new System.Drawing.Point(3, 3);
            this.ckFolderGame.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.ckFolderGame.Name = "ckFolderGame";
            this.ckFolderGame.Size = new System.Drawing.Size(54, 17);
            this.ckFolderGame.TabIndex = 0;
            this.ckFolderGame.Text = "Game";
            this.ckFolderGame.UseVisualStyleBackColor = true;
            this.ckFolderGame.CheckedChanged += new System.EventHandler(this.ckFolders_CheckedChanged);
            // 
            // ckFolderSave
            // 
            this.ckFolderSave.AutoSize = true;
            this.ckFolderSave.Checked = true;
            this.ckFolderSave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckFolderSave.Location = new System.Drawing.Point(63, 3);
            this.ckFolderSave.Name = "ckFolderSave";
            this.ckFolderSave.Size = new System.Drawing.Size(51, 17);
            this.ckFolderSave.TabIndex = 1;
            this.ckFolderSave.Text = "Save";
            this.ckFolderSave.UseVisualStyleBackColor = true;
            this.ckFolderSave.CheckedChanged += new System.EventHandler(this.ckFolders_CheckedChanged);
            // 
            // ckFolderMods
            // 
            this.ckFolderMods.AutoSize = true;
            this.ckFolderMods.Checked = true;
            this.ckFolderMods.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckFolderMods.Location = new System.Drawing.Point(120, 3);
            this.ckFolderMods.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.ckFolderMods.Name = "ckFolderMods";
            this.ckFolderMods.Size = new System.Drawing.Size(52, 17);
            this.ckFolderMods.TabIndex = 2;
            this.ckFolderMods.Text = "Mods";
            this.ckFolderMods.UseVisualStyleBackColor = true;
            this.ckFolderMods.CheckedChanged += new System.EventHandler(this.ckFolders_CheckedChanged);
            // 
            // ckFolderMore
            // 
            this.ckFolderMore.AutoSize = true;
            this.ckFolderMore.Enabled = false;
            this.ckFolderMore.Location = new System.Drawing.Point(178, 3);
            this.ckFolderMore.Name = "ckFolderMore";
            this.ckFolderMore.Size = new System.Drawing.Size(50, 17);
            this.ckFolderMore.TabIndex = 3;
            this.ckFolderMore.Text = "More";
            this.ckFolderMore.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.lkClearAll);
            this.flowLayoutPanel1.Controls.Add(this.lkPasteKey);
            this.flowLayoutPanel1.Controls.Add(this.lkCopyKey);
            this.flowLayoutPanel1.Controls.Add(this.lkCopyKey2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(124, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(255, 13);
            this.flowLayoutPanel1.TabIndex = 5;
            // 
            // lkClearAll
            // 
            this.lkClearAll.AutoSize = true;
            this.lkClearAll.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lkClearAll.Location = new System.Drawing.Point(3, 0);
            this.lkClearAll.Name = "lkClearAll";
            this.lkClearAll.Size = new System.Drawing.Size(45, 13);
            this.lkClearAll.TabIndex = 0;
            this.lkClearAll.TabStop = true;
            this.lkClearAll.Text = "Clear All";
            this.lkClearAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkClearAll_LinkClicked);
            // 
            // lkPasteKey
            // 
            this.lkPasteKey.AutoSize = true;
            this.lkPasteKey.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lkPasteKey.Location = new System.Drawing.Point(54, 0);
            this.lkPasteKey.Name = "lkPasteKey";
            this.lkPasteKey.Size = new System.Drawing.Size(55, 13);
            this.lkPasteKey.TabIndex = 1;
            this.lkPasteKey.TabStop = true;
            this.lkPasteKey.Text = "Paste Key";
            this.lkPasteKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkPasteKey_LinkClicked);
            // 
            // lkCopyKey
            // 
            this.lkCopyKey.AutoSize = true;
            this.lkCopyKey.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lkCopyKey.Location = new System.Drawing.Point(115, 0);
            this.lkCopyKey.Name = "lkCopyKey";
            this.lkCopyKey.Size = new System.Drawing.Size(64, 13);
            this.lkCopyKey.TabIndex = 2;
            this.lkCopyKey.TabStop = true;
            this.lkCopyKey.Text = "Copy Key (-)";
            this.lkCopyKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkCopyKey_LinkClicked);
            // 
            // lkCopyKey2
            // 
            this.lkCopyKey2.AutoSize = true;
            this.lkCopyKey2.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lkCopyKey2.Location = new System.Drawing.Point(185, 0);
            this.lkCopyKey2.Name = "lkCopyKey2";
            this.lkCopyKey2.Size = new System.Drawing.Size(67, 13);
            this.lkCopyKey2.TabIndex = 3;
            this.lkCopyKey2.TabStop = true;
            this.lkCopyKey2.Text = "Copy Key (!.)";
            this.lkCopyKey2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkCopyKey2_LinkClicked);
            // 
            // SearchBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.rootLayout);
            this.Name = "SearchBar";
            this.Size = new System.Drawing.Size(643, 92);
            this.pnBinary.ResumeLayout(false);
            this.pnBinary.PerformLayout();
            this.pnSearchFromStbl.ResumeLayout(false);
            this.pnSearchFromStbl.PerformLayout();
            this.pnSearchTGI.ResumeLayout(false);
            this.pnSearchTGI.PerformLayout();
            this.rootLayout.ResumeLayout(false);
            this.rootLayout.PerformLayout();
            this.pnHost.ResumeLayout(false);
            this.pnFolders.ResumeLayout(false);
            this.pnFolders.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton ckSearchBinary;
        private System.Windows.Forms.Label lbSearchMode;
        private System.Windows.Forms.Panel pnSeparator;
        private System.Windows.Forms.RadioButton ckSearchFromStbl;
        private System.Windows.Forms.RadioButton ckSearchTGI;
        private System.Windows.Forms.LinkLabel lkResetMask;
        private System.Windows.Forms.CheckBox ckUseMask;
        /// <summary>
        /// Apart from the designer's initial false, only ToggleSearchBtnState sets Enabled on this
        /// button.
        /// </summary>
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Panel pnBinary;
        private System.Windows.Forms.CheckBox ckEncodeInt;
        private System.Windows.Forms.TextBox tbBinaryValue;
        private System.Windows.Forms.Panel pnSearchFromStbl;
        private System.Windows.Forms.CheckBox ckWordWrap;
        /// <summary>
        /// A plain TextBox rather than a HexTextBox, which is why isValidText checks it instead of
        /// isValidNumber.
        /// </summary>
        private System.Windows.Forms.TextBox tbStblString;
        private System.Windows.Forms.RadioButton ckStblString;
        private HexTextBox tbStblKeyMask;
        private System.Windows.Forms.RadioButton ckStblKey;
        private HexTextBox tbStblKey;
        private System.Windows.Forms.Panel pnSearchTGI;
        private HexTextBox tbTGIType;
        private HexTextBox tbTGIGroup;
        private HexTextBox tbTGIInstance;
        private System.Windows.Forms.CheckBox ckTGIType;
        private System.Windows.Forms.CheckBox ckTGIGroup;
        private HexTextBox tbTGIInstanceMask;
        private System.Windows.Forms.CheckBox ckTGIInstance;
        private HexTextBox tbTGIGroupMask;
        private HexTextBox tbTGITypeMask;
        private System.Windows.Forms.TableLayoutPanel rootLayout;
        private System.Windows.Forms.Panel pnHost;
        private System.Windows.Forms.Label lbSearchLocations;
        private System.Windows.Forms.FlowLayoutPanel pnFolders;
        private System.Windows.Forms.CheckBox ckFolderGame;
        private System.Windows.Forms.CheckBox ckFolderMods;
        private System.Windows.Forms.CheckBox ckFolderSave;
        /// <summary>
        /// It has no handler, so it never affects the Search button, but ReadUI still writes
        /// global.MoreFolders from it.
        /// </summary>
        private System.Windows.Forms.CheckBox ckFolderMore;
        /// <summary>
        /// Holds the Clear All, Paste Key and the two Copy Key links, and ckSetSearchMode_Click
        /// shows it or hides it per mode.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.LinkLabel lkCopyKey;
        private System.Windows.Forms.LinkLabel lkPasteKey;
        private System.Windows.Forms.LinkLabel lkCopyKey2;
        private System.Windows.Forms.LinkLabel lkClearAll;
    }
}
