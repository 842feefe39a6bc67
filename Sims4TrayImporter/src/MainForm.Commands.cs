/*
 * Drives the main window's item commands: reading the current tray selection, enabling or
 * disabling menu and tab-strip commands to match it, building gallery web addresses, switching
 * between the list and tile views, and opening the tool dialogs. The selected index and item are
 * cached in shared fields, and every path that changes the selection must clear them through
 * InvalidateItemSelection before the next read. ToggleItemCommandsEnabled uses the gallery helpers
 * to decide which share commands apply. SwitchViewModeLite is reached from the status-bar buttons,
 * the close button and the Ctrl+Shift+1/2 shortcut, and it stores the chosen mode in the settings.
 */
using S4TI.FindPackage;
using Sims4.UserData;
using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Dialogs;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.Properties;
using Sims4TrayImporter.Themes;
using Sims4TrayImporter.UniPlugin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Image = System.Drawing.Image;

namespace Sims4TrayImporter;

internal partial class MainForm : FormEx, IUpdateLocale
{
    /// <summary>
    /// Returns null when HasGalleryUrl rejects the item. Otherwise it appends the item's remote id
    /// to the gallery base address, writing each byte as two uppercase hex digits; the bytes {0x0A,
    /// 0xFF} become "0AFF". The capacity of 63 is only a starting size for the builder.
    /// </summary>
    private string BuildGalleryUrl(TrayItem trayitem)
    {
        if (!HasGalleryUrl(trayitem))
        {
            return null;
        }
        StringBuilder stringBuilder = new StringBuilder("https://www.ea.com/games/the-sims/the-sims-4/pc/gallery/", 63);
        byte[] remoteId = trayitem.Metadata.RemoteId;
        foreach (byte b in remoteId)
        {
            stringBuilder.Append(b.ToString("X2"));
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// The creator, or the modifier when modifier is true, counts as usable only when its id is
    /// non-zero and its name passes IsValidPlayer. A null name is turned into an empty string
    /// before the check, so IsValidPlayer never receives null from here.
    /// </summary>
    private bool HasCreatorGalleryUrl(TrayItem trayitem, bool modifier = false)
    {
        ulong playerId;
        string playerName;
        if (modifier)
        {
            playerId = trayitem.Metadata.ModifierId;
            playerName = trayitem.Metadata.ModifierName ?? "";
        }
        else
        {
            playerId = trayitem.Metadata.CreatorId;
            playerName = trayitem.Metadata.CreatorName ?? "";
        }
        return playerId != 0L && TrayItemUtility.CreatorInfo.IsValidPlayer(playerName, 0uL);
    }

    /// <summary>
    /// Builds a gallery search that looks up the creator's or modifier's name, returns at most 50
    /// results, and sets the maxis flag to "true" or "false" from maxisCurated. It returns null
    /// whenever HasCreatorGalleryUrl fails, so the name being encoded has already passed that
    /// check.
    /// </summary>
    private string BuildCreatorGalleryUrl(TrayItem trayitem, bool modifier, bool maxisCurated = false)
    {
        if (!HasCreatorGalleryUrl(trayitem, modifier))
        {
            return null;
        }
        // WebUtility.UrlEncode makes the name safe inside the query string; a name such as "My
        // Name" is written as "My+Name".
        string name = WebUtility.UrlEncode(modifier ? trayitem.Metadata.ModifierName : trayitem.Metadata.CreatorName);
        StringBuilder stringBuilder = new StringBuilder("https://www.thesims.com/gallery/browse?category=all&searchtype=ea_origin_id&sortby=downloads&time=all&searchquery=", 150).Append(name).Append("&max=50");
        if (maxisCurated)
        {
            stringBuilder.Append("&maxis=true");
        }
        else
        {
            stringBuilder.Append("&maxis=false");
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns -1 while the view has no selection. Otherwise the first index read is cached in
    /// _selectedIndex, and later reads return that cached value even if the view's selection moves,
    /// until InvalidateItemSelection clears it.
    /// </summary>
    private int SelectedIndex
    {
        get
        {
            if (CurrentView.SelectedIndex == -1)
            {
                return -1;
            }
            if (_selectedIndex == -1)
            {
                _selectedIndex = CurrentView.SelectedIndex;
            }
            return _selectedIndex;
        }
    }

    /// <summary>
    /// Reads and caches the item at the cached index in DisplayedItemsCache, filling _selectedIndex
    /// first when it is empty, so the index and the item always refer to the same cache position
    /// until both are cleared.
    /// </summary>
    private TrayItem SelectedItem
    {
        get
        {
            if (CurrentView.SelectedIndex == -1)
            {
                return null;
            }
            if (_selectedItem == null)
            {
                if (_selectedIndex == -1)
                {
                    _selectedIndex = CurrentView.SelectedIndex;
                }
                _selectedItem = mCommonCache.DisplayedItemsCache[_selectedIndex];
            }
            return _selectedItem;
        }
    }

    /// <summary>
    /// Resets both selection caches so that the next read of SelectedIndex or SelectedItem reloads
    /// them from the current view.
    /// </summary>
    internal void InvalidateItemSelection()
    {
        if (-1 != _selectedIndex)
        {
            _selectedIndex = -1;
        }
        if (_selectedItem != null)
        {
            _selectedItem = null;
        }
    }

    /// <summary>
    /// With activate set, the selection cache is refreshed before anything else, so viewContainer
    /// is enabled only when an item is selected; at the end the item details are reloaded and the
    /// file views are synced. Without activate, only the command states are updated.
    /// </summary>
    internal void ToggleItemCommandsEnabled(bool activate = true)
    {
        if (activate)
        {
            // Reading the property fills _selectedIndex from the view when it is empty.
            _ = SelectedIndex;
            viewContainer.Enabled = SelectedIndex != -1;
        }
        // When no items are displayed, the else branch turns off the main export, share, edit and
        // tool commands.
        if (mCommonCache.DisplayedItemsCache != null && mCommonCache.DisplayedItemsCache.Count > 0)
        {
            TrayItem selectedItem = CurrentView.SelectedItem;
            bool hasSelection = selectedItem != null;
            miExport.Enabled = hasSelection;
            miExportWithCC.Enabled = hasSelection;
            tabStripExport.Enabled = hasSelection;
            tabStripExportNoCC.Enabled = hasSelection;
            // (CAS presets, for which another version offers neither, are no tray item type here.)
            tabStripExportWithCC.Enabled = hasSelection;
            tabStripExportImages.Enabled = hasSelection;
            miEdit.Enabled = hasSelection;
            // Refresh applies only in list mode and only with a selection.
            miRefreshView.Enabled = CurrentView.ViewMode == ContentListViewMode.List & hasSelection;
            // Checking whether the item can run needs at least one MTX id in the metadata; a null
            // or empty array disables the command.
            miCanIRunThis.Enabled = hasSelection && selectedItem != null && selectedItem.Metadata.MtxIds != null && selectedItem.Metadata.MtxIds.Length != 0;
            miCreatePackage.Enabled = hasSelection;
            if (hasSelection)
            {
                bool hasGallery = HasGalleryUrl(selectedItem);
                tabStripGalleryOpen.Enabled = hasGallery;
                tabStripGalleryCopy.Enabled = hasGallery;
                bool hasCreator = HasCreatorGalleryUrl(selectedItem);
                // The creator-page commands are enabled if either the creator or the modifier has
                // a usable id and name.
                bool hasCreatorOrModifier = HasCreatorGalleryUrl(selectedItem, modifier: true) || hasCreator;
                tabStripCreatorOpen.Enabled = hasCreatorOrModifier;
                tabStripCreatorCopyName.Enabled = hasCreatorOrModifier;
                // hasSelection is reused here, so the share drop-down is enabled only when the
                // selected item has a gallery address or a usable creator or modifier.
                hasSelection = hasGallery || hasCreatorOrModifier;
            }
            tabStripShare.Enabled = hasSelection;
        }
        else
        {
            miExport.Enabled = false;
            miExportWithCC.Enabled = false;
            tabStripExport.Enabled = false;
            tabStripShare.Enabled = false;
            miCanIRunThis.Enabled = false;
            miCreatePackage.Enabled = false;
            miEdit.Enabled = false;
            miRefreshView.Enabled = false;
        }
        if (activate)
        {
            ReadItem();
            SetSelectedItem(fileView);
            if (selectedViewSection == ViewSection.CCFiles)
            {
                SetSelectedItem(ccFileView);
            }
        }
    }

    /// <summary>
    /// The text is stored in the shared filter options that the view reloads, and the displayed
    /// items are then rebuilt from those options.
    /// </summary>
    internal void SetSearchText(string text)
    {
        mCommonCache.FilterOptions.SearchText = text;
        CurrentView.ReloadFilterOptions(false);
        UpdateDisplayedItems();
    }

    /// <summary>
    /// The content is reloaded only when the helper reports that the deletion succeeded, so a
    /// failed or cancelled delete leaves the current list unchanged. Null input does nothing.
    /// </summary>
    internal void DeleteItem(TrayItem trayItem)
    {
        if (trayItem != null && TrayFilesHelper.DeleteItem(trayItem, true))
        {
            LoadContent(reload: true);
        }
    }

    /// <summary>
    /// Same as DeleteItem for a batch; a null or empty array does nothing.
    /// </summary>
    internal void DeleteItems(params TrayItem[] trayItems)
    {
        if (trayItems != null && trayItems.Length != 0 && TrayFilesHelper.DeleteItems(trayItems, true))
        {
            LoadContent(reload: true);
        }
    }

    private void statusListBtn_Click(object sender, EventArgs e)
    {
        // Mode 0 selects the list view and mode 1 the tile view in SwitchViewModeLite.
        SwitchViewModeLite(0, preserveWebViewState: true);
    }

    private void statusTileBtn_Click(object sender, EventArgs e)
    {
        SwitchViewModeLite(1, preserveWebViewState: true);
    }

    private void statusNotifyLink_Click(object sender, EventArgs e)
    {
        TestForArchiveInGallery(false);
    }

    private void lnNewContentClickHere_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        TestForArchiveInGallery(false);
    }

    /// <summary>
    /// Paints the status strip orange with white text for a warning, or light gray with dim gray
    /// text otherwise. Each item that already has an image gets a new one in strip order: buttons
    /// take the mode icons one after another, and labels take the download icon. In warning mode
    /// the icons are grayed out with their highlights removed.
    /// </summary>
    private void SetStatusState(bool warning)
    {
        Image[] modeIcons = new Image[2]
        {
            Resources.TileModeIcons_Gray1,
            Resources.TileModeIcons_Gray2a
        };
        Image[] linkIcons = new Image[1] { Resources.download };
        int modeIconIndex = 0;
        int linkIconIndex = 0;
        if (warning)
        {
            statusStrip1.BackColor = Color.DarkOrange;
        }
        else
        {
            statusStrip1.BackColor = Color.WhiteSmoke;
        }
        for (int i = 0; i < statusStrip1.Items.Count; i++)
        {
            if (warning)
            {
                statusStrip1.Items[i].ForeColor = Color.White;
            }
            else
            {
                statusStrip1.Items[i].ForeColor = Color.DimGray;
            }
            ToolStripButton toolStripButton = statusStrip1.Items[i] as ToolStripButton;
            if (toolStripButton != null)
            {
                if (toolStripButton.Image != null)
                {
                    toolStripButton.Image = (warning ? SeldaZa.Drawing.ImageTools.CreateGrayedImage(modeIcons[modeIconIndex++], SeldaZa.Drawing.ColorMatrixPreset.RemoveHighlights, 1f) : modeIcons[modeIconIndex++]);
                }
                continue;
            }
            ToolStripLabel toolStripLabel = statusStrip1.Items[i] as ToolStripLabel;
            if (toolStripLabel != null)
            {
                if (toolStripLabel.Image != null)
                {
                    toolStripLabel.Image = (warning ? SeldaZa.Drawing.ImageTools.CreateGrayedImage(linkIcons[linkIconIndex++], SeldaZa.Drawing.ColorMatrixPreset.RemoveHighlights, 1f) : linkIcons[linkIconIndex++]);
                }
                if (toolStripLabel.IsLink)
                {
                    // Link labels use the same color for the normal, active and visited states, so
                    // clicking a link never changes how it looks.
                    Color color = (warning ? Color.Yellow : ControlColors.CommandHot);
                    toolStripLabel.LinkColor = color;
                    toolStripLabel.ActiveLinkColor = color;
                    toolStripLabel.VisitedLinkColor = color;
                }
            }
        }
    }

    private void btnCloseView_Click(object sender, EventArgs e)
    {
        // Closing the item view always returns to the tile view.
        SwitchViewModeLite(1, fromActiveItem: false);
    }

    /// <summary>
    /// A mode of 0 switches to the list view, and any other value switches to the tile view.
    /// Nothing happens if the view is already in the requested mode. During a switch the container
    /// is hidden, CurrentView is replaced, the filter options are reloaded, and the container's
    /// earlier visibility is restored. The selection is carried over from the other view, or taken
    /// from the shared cache when fromActiveItem is set. The mode is saved to the settings only
    /// when fromActiveItem is false.
    /// </summary>
    private void SwitchViewModeLite(int mode, bool fromActiveItem = false, bool preserveWebViewState = false)
    {
        ILbraryUIMultiselect view = CurrentView;
        if (mode == 0)
        {
            if (view.ViewMode != ContentListViewMode.List)
            {
                statusListBtn.Checked = true;
                statusTileBtn.Checked = false;
                miAppearanceDefault.Checked = true;
                miAppearanceLibrary.Checked = false;
                bool parentVisible = ((Control)view).Parent.Visible;
                ((Control)view).Parent.Visible = false;
                CurrentView = libUIClassic;
                ((ILibraryUI)(view = libUIClassic)).ReloadFilterOptions(false);
                ((Control)view).Parent.Visible = parentVisible;
                view.BeginUpdate();
                int index;
                if (fromActiveItem)
                {
                    index = mCommonCache.SelectedIndex;
                }
                else
                {
                    index = libUITile.SelectedIndex;
                }
                // The close button is shown only when the list was opened from an active item.
                tabStripClose.Available = fromActiveItem;
                if (index != -1)
                {
                    view.SelectedIndex = index;
                    view.EndUpdate();
                    view.EnsureItemVisible(index);
                    view.SetFocusedItem(index);
                    view.SetFocusedPart(ContentListFocusedPart.Items);
                    if (!fromActiveItem)
                    {
                        Settings.Default.ViewMode = mode;
                    }
                    // The early return skips the settings save at the end of the method, so the
                    // mode is stored here instead.
                    return;
                }
                view.EndUpdate();
                view.SetFocusedPart(ContentListFocusedPart.Items);
            }
        }
        else if (view.ViewMode != ContentListViewMode.Tile)
        {
            statusTileBtn.Checked = true;
            statusListBtn.Checked = false;
            miAppearanceLibrary.Checked = true;
            miAppearanceDefault.Checked = false;
            bool parentVisible = ((Control)view).Parent.Visible;
            ((Control)view).Parent.Visible = false;
            CurrentView = libUITile;
            ((ILibraryUI)(view = libUITile)).ReloadFilterOptions(false);
            ((Control)view).Parent.Visible = parentVisible;
            if (parentVisible)
            {
                ((Control)view).BringToFront();
            }
            // The tile view takes over the list view's selection when there is one.
            if (libUIClassic.SelectedIndex != -1)
            {
                ((ILibraryUI)view).SelectItem(libUIClassic.SelectedIndex, true, true);
            }
            view.SetFocusedPart(ContentListFocusedPart.Items);
        }
        if (!fromActiveItem)
        {
            Settings.Default.ViewMode = mode;
        }
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Handles only Ctrl+Shift+1 and Ctrl+Shift+2, and only while a view is visible and focus
        // is not in a text box, combo box or search box; there those keys keep their normal input
        // behavior.
        if ((keyData & (Keys.Shift | Keys.Control)) != Keys.None && (keyData == (Keys.D2 | Keys.Shift | Keys.Control) || keyData == (Keys.D1 | Keys.Shift | Keys.Control)) && CurrentView?.Visible == true && !(base.ActiveControl is TextBoxBase) && !(base.ActiveControl is ComboBox) && !(base.ActiveControl is SeldaZa.Windows.Forms.SearchTextBox))
        {
            // The modifier bits lie above the low two bits, so D1 (0x31) & 3 gives 1 and shifting
            // right by 1 gives mode 0 (list), while D2 (0x32) & 3 gives 2, which becomes mode 1
            // (tile).
            SwitchViewModeLite(((int)keyData & 3) >> 1, preserveWebViewState: true);
            return true;
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    private void miTools_Popup(object sender, EventArgs e)
    {
        // The plugin entry is only ever shown here, and only once its type resolves; it is never
        // hidden again.
        if (!miUniPlugin.Visible && CheckUniPlugin())
        {
            miUniPluginSeparator.Visible = true;
            miUniPlugin.Visible = true;
        }
        // The index manager appears when it is enabled, or when Shift is held as the Tools menu
        // opens.
        bool visible = MCManagerInternal.IsEnabled || Control.ModifierKeys == Keys.Shift;
        miIndexManager.Visible = visible;
        miIndexManager.Enabled = visible;
    }

    private void miUniPlugin_Click(object sender, EventArgs e)
    {
        if (SelectedItem != null && CheckUniPlugin())
        {
            LaunchUniPlugin(SelectedItem);
        }
    }

    private bool CheckUniPlugin()
    {
        // Type.GetType with an assembly-qualified name returns null when that assembly or type
        // cannot be loaded, so the result shows whether the plugin is available.
        return Type.GetType(typeof(MainForm).Namespace + ".UniPlugin.UniPlugin, S4TI.UniPlugin") != null;
    }

    private void LaunchUniPlugin(TrayItem trayItem)
    {
        new UniPluginDialog
        {
            TrayItem = SelectedItem
        }.ShowDialog(this);
    }

    private void tabStripShare_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        if (e.ClickedItem != null)
        {
            // The Tag string of the clicked entry chooses the share action that is applied to the
            // selected item.
            GalleryShareActions(SelectedItem, e.ClickedItem.Tag as string);
        }
    }

    private void miFindPackage_Click(object sender, EventArgs e)
    {
        // Each key names a control or message in the package-search dialog and maps it to a
        // localized string; the STBL key checkbox uses the same text as the TGI instance checkbox.
        GUIPlugin findPackagePlugin = new GUIPlugin();
        findPackagePlugin.Localizations = new Dictionary<string, string>
        {
            {
                "MainForm.text",
                StringsLocale.FP_Title
            },
            {
                "searchBar.lbSearchMode.text",
                StringsLocale.FP_SearchMode
            },
            {
                "searchBar.ckSearchTGI.text",
                StringsLocale.FP_TGI
            },
            {
                "searchBar.ckSearchFromStbl.text",
                StringsLocale.FP_STBL
            },
            {
                "searchBar.ckSearchBinary.text",
                StringsLocale.FP_BINARY
            },
            {
                "searchBar.ckTGIType.text",
                StringsLocale.FP_Type
            },
            {
                "searchBar.ckTGIGroup.text",
                StringsLocale.FP_Group
            },
            {
                "searchBar.ckTGIInstance.text",
                StringsLocale.FP_Instance
            },
            {
                "searchBar.ckStblKey.text",
                StringsLocale.FP_Instance
            },
            {
                "searchBar.ckStblString.text",
                StringsLocale.FP_String
            },
            {
                "searchBar.ckUseMask.text",
                StringsLocale.FP_UseMask
            },
            {
                "searchBar.lkResetMask.text",
                StringsLocale.FP_ResetMask
            },
            {
                "searchBar.ckWordWrap.text",
                StringsLocale.FP_WordWrap
            },
            {
                "searchBar.btnSearch.text",
                StringsLocale.FP_Search
            },
            {
                "searchBar.lbSearchLocations.text",
                StringsLocale.FP_SearchLocations
            },
            {
                "searchBar.ckFolderGame.text",
                StringsLocale.FP_FolderGame
            },
            {
                "searchBar.ckFolderSave.text",
                StringsLocale.FP_FolderSave
            },
            {
                "searchBar.ckFolderMods.text",
                StringsLocale.FP_FolderMods
            },
            {
                "searchBar.ckFolderMore.text",
                StringsLocale.FP_FolderMore
            },
            {
                "searchBar.lkClearAll.text",
                StringsLocale.FP_ClearAll
            },
            {
                "searchBar.lkPasteKey.text",
                StringsLocale.FP_PasteKey
            },
            {
                "searchBar.lkCopyKey.text",
                StringsLocale.FP_CopyKey1
            },
            {
                "searchBar.lkCopyKey2.text",
                StringsLocale.FP_CopyKey2
            },
            {
                "rtbOutput.contextmenu",
                StringsLocale.RTB_menu
            },
            {
                "LastSearch",
                StringsLocale.FP_LastSearch
            },
            {
                "Found",
                StringsLocale.FP_Found
            },
            {
                "Root",
                StringsLocale.FP_Root
            }
        };
        findPackagePlugin.ShowDialog(this, false, false);
    }

    private void miFindConflicts_Click(object sender, EventArgs e)
    {
        new FindConflictsDialog().ShowDialog(this, false, false);
    }

    private void miPPUsages_Click(object sender, EventArgs e)
    {
        // The getters are lambdas, so the dialog reads the selection whenever it calls them rather
        // than once when it opens. With multiselect off, the result is the single selected item,
        // or an empty array when nothing is selected.
        new PackageUsagesDialog
        {
            TrayItems = mCommonCache,
            SelectedItemsGetter = () => CurrentView.IsMultiselectEnabled ? CurrentView.SelectedItems : SelectedItem != null ? new[] { SelectedItem } : new TrayItem[] { },
            SelectedItemGetter = () => SelectedItem,
        }.ShowDialog(this);
    }

    private void tabStripCheckButton1_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
        // Designer components are disposed only on an explicit dispose, before the base form
        // releases its own resources.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
