/*
 * Recolors a control and its whole tree of descendants with fixed dark colors. Status strips get a
 * second background color, tool strips get only a background, and list views and text boxes get
 * both. IsDarkMode makes a repeated call with the same value do nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sims4TrayImporter {
	internal static class DarkModeService {
		static Color darkBgColor = darkBgColor = Color.FromArgb(-15132391);
		static Color darkBgColor2 = Color.FromArgb(-14671840);
		static Color darkTxColor = Color.White;

		public static bool IsDarkMode { get; private set; }

		public static void SetDarkMode(Control control, bool value = true) {
			if (DarkModeService.IsDarkMode == value) {
				return;
			}
			DarkModeService.IsDarkMode = value;
			if (control.BackColor != darkBgColor) {
				control.BackColor = darkBgColor;
				control.ForeColor = darkTxColor;
			}
			var subControls = EnumControls(control);
			foreach (var ctl in subControls) {
				if (ctl is StatusStrip) {
					if (ctl.BackColor != darkBgColor2)
						ctl.BackColor = darkBgColor2;
				} else if (ctl is ToolStrip) {
					if (ctl.BackColor != darkBgColor)
						ctl.BackColor = darkBgColor;
				} else if (ctl is ListView) {
					if (ctl.BackColor != darkBgColor) {
						ctl.BackColor = darkBgColor;
						ctl.ForeColor = darkTxColor;
					}
				} else if (ctl is TextBoxBase) {
					if (ctl.BackColor != darkBgColor) {
						ctl.BackColor = darkBgColor;
						// Only a black foreground is switched to the light text color, compared by
						// RGB so alpha is ignored; other custom text colors are kept.
						if (ctl.ForeColor.R == Color.Black.R && ctl.ForeColor.G == Color.Black.G && ctl.ForeColor.B == Color.Black.B)
							ctl.ForeColor = darkTxColor;
					}
				}
			}
		}

		/// <summary>
		/// Yields controls depth-first in pre-order: each control, then all its descendants, then
		/// its next sibling. The tree is walked lazily during the caller's loop.
		/// </summary>
		static IEnumerable<Control> EnumControls(Control parent) {
			foreach (Control control in parent.Controls) {
				yield return control;
				if (control.Controls.Count > 0)
					foreach (Control subControl in EnumControls(control)) {
						yield return subControl;
					}
			}
		}
	}
}
