/*
 * Types for a tray item list view. They cover content image kinds, list or tile display modes, and
 * contracts for single and multiple selection of TrayItem objects.
 */
using Microsoft.Web.WebView2.WinForms;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// Values are numbered explicitly from 0 to 7, so they stay the same if members are reordered.
    /// </summary>
    public enum ContentImage
    {
        None        = 0,

        TypeHH      = 1,
        TypeBP      = 2,
        TypeRO      = 3,
        TypeALL     = 4,

        ModdedContent   = 5,   //  Custom/DLC
        ModdedImage     = 6,

        Featured    = 7,       // custom
    };

    internal enum ContentListViewMode
    {
        None = 0,
        List = 1,
        Tile = 2,
    }

    /// <summary>
    /// Adds multiselect to ILibraryUI. The selection members are hidden from the designer and not
    /// serialized, so they are only set at run time.
    /// </summary>
    internal interface ILbraryUIMultiselect : ILibraryUI
    {
        [DefaultValue(true)]
        bool IsMultiselectEnabled { get; set; }

        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        int[] SelectedIndices{ get; }

        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        Sims4.UserData.TrayItem[] SelectedItems { get; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        Sims4.UserData.TrayItem FocusedItem { get; set; }

        void SelectItems(int[] indices, bool ensureVisible = true, int focusedIndex = -1);
    }

    internal interface ITrayItemView
    {
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        Sims4.UserData.TrayItem SelectedItem { get; set; }
    }
}
