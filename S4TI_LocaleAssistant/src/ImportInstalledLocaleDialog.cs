/*
 * Carries import options and the chosen locale to a form built around this object; ShowDialog
 * reports OK, or Cancel for any other result.
 */
namespace S4TI_LocaleAssistant
{
	using System.ComponentModel;
	using System.Windows.Forms;

	internal class ImportInstalledLocaleDialog
	{
		/// <summary>
		/// DefaultValue only informs designers and serializers; the initializer is what makes it
		/// true.
		/// </summary>
		[DefaultValue(true)]
		public bool ImportExternal { get; set; } = true;

		public LocaleInfo SelectedLocale { get; set; }
		public bool ShowOpenProjectFile { get; set; }
		public bool OpenProjectFile { get; set; }

		public DialogResult ShowDialog(IWin32Window owner)
		{
			var dialog = new ImportInstalledLocaleForm(this);
			if (dialog.ShowDialog(owner) == DialogResult.OK)
				return DialogResult.OK;
			return DialogResult.Cancel;
		}
	}
}
