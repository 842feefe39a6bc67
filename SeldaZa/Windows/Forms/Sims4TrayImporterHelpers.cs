using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SeldaZa.Windows.Forms;

// The program's files use these helpers without importing a SeldaZa namespace, so they live in
// the program's root namespace, which every Sims4TrayImporter.* namespace sees.
namespace Sims4TrayImporter
{
    /// <summary>
    /// Group collapsing of list views (Windows only; off Windows groups stay expanded).
    /// </summary>
    public static class ListViewExtensions
    {
        public enum ListViewGroupState
        {
            Normal = 0,
            Collapsed = 1,
        }

        /// <summary>Lets the user collapse every group of the list.</summary>
        public static void ListViewGroup_SetGroupCollapsible(this ListView listView)
        {
            foreach (ListViewGroup group in listView.Groups)
            {
                group.SetGroupState(ListViewGroupExtensions.ListViewGroupState.Collapsible, true);
            }
        }

        /// <summary>Collapses or expands a group.</summary>
        public static void ListView_SetGroupState(this ListViewGroup group, ListViewGroupState state)
        {
            group.SetGroupState(ListViewGroupExtensions.ListViewGroupState.Collapsed, state == ListViewGroupState.Collapsed);
        }
    }

    public static class StyleHelper
    {
        /// <summary>Sets control styles on a control from outside it (SetStyle is protected).</summary>
        public static void SetStyle(Control control, ControlStyles styles, bool value)
        {
            typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { styles, value });
        }
    }

    public static class FormBoundsExtensions
    {
        /// <summary>
        /// The form's bounds as the window manager has them now (GetWindowRect on Windows), not
        /// the value WinForms cached. Asking the window also delivers pending position messages.
        /// </summary>
        public static Rectangle GetNonCachedBounds(this Form form)
        {
            return UnsafeNativeMethods.FormUtility.GetWindowRect(form);
        }
    }

    /// <summary>
    /// Hides a popup panel when the mouse is pressed outside it. Register it with
    /// Application.AddMessageFilter while the panel is shown.
    /// </summary>
    public class MenuMessageFilter : IMessageFilter
    {
        private const int WM_LBUTTONDOWN = 0x0201, WM_RBUTTONDOWN = 0x0204, WM_MBUTTONDOWN = 0x0207;
        private const int WM_NCLBUTTONDOWN = 0x00A1, WM_NCRBUTTONDOWN = 0x00A4;

        private readonly Control menu;

        public MenuMessageFilter(Control menu)
        {
            this.menu = menu;
        }

        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_LBUTTONDOWN:
                case WM_RBUTTONDOWN:
                case WM_MBUTTONDOWN:
                case WM_NCLBUTTONDOWN:
                case WM_NCRBUTTONDOWN:
                    if (menu.Visible && !menu.IsDisposed && menu.Parent != null)
                    {
                        Rectangle screenBounds = menu.Parent.RectangleToScreen(menu.Bounds);
                        if (!screenBounds.Contains(Control.MousePosition))
                        {
                            menu.Visible = false;
                        }
                    }
                    break;
            }
            return false;
        }
    }

    /// <summary>
    /// A flat, full-width button of a settings menu. With <see cref="ShowCheckBox"/> it shows a
    /// check mark and a click toggles <see cref="IsChecked"/>.
    /// </summary>
    public class SettingButton : Button
    {
        private bool isChecked;
        private bool showCheckBox;

        public SettingButton()
        {
            FlatStyle = FlatStyle.Flat;
            TextAlign = ContentAlignment.MiddleLeft;
        }

        public event EventHandler IsCheckedChanged;

        [System.ComponentModel.DefaultValue(false)]
        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    Invalidate();
                    IsCheckedChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowCheckBox
        {
            get => showCheckBox;
            set
            {
                showCheckBox = value;
                if (value && Padding.Left < CheckBoxSpace)
                {
                    // Room for the check mark left of the text.
                    Padding = new Padding(CheckBoxSpace, Padding.Top, Padding.Right, Padding.Bottom);
                }
                Invalidate();
            }
        }

        private const int CheckBoxSpace = 24;

        protected override void OnClick(EventArgs e)
        {
            if (showCheckBox)
            {
                IsChecked = !IsChecked;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (showCheckBox)
            {
                var state = isChecked
                    ? (Enabled ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled)
                    : (Enabled ? System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
                Size glyph = CheckBoxRenderer.GetGlyphSize(e.Graphics, state);
                CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(4, (Height - glyph.Height) / 2), state);
            }
        }
    }
}
