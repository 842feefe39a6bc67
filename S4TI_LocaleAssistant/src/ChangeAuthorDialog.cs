/*
 * Passes itself to a form and returns true only when that form closes with OK.
 */
namespace S4TI_LocaleAssistant
{
	using System.Windows.Forms;

	internal class ChangeAuthorDialog
	{
		public string Author { get; set; }

		public bool ShowDialog(IWin32Window owner)
		{
			var dialog = new ChangeAuthorForm(this);
			if (dialog.ShowDialog(owner) == DialogResult.OK)
				return true;
			return false;
		}
	}
}
