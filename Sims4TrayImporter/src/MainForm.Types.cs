/*
 * Declares nested types for the main form: a delegate that takes file names to open, and numbered
 * view sections.
 */
namespace Sims4TrayImporter {
	/// <summary>
	/// Main form
	/// </summary>
	internal partial class MainForm : FormEx, Sims4TrayImporter.Controls.IUpdateLocale {

		private delegate void DelegateOpenFiles(params string[] filenames);

		private enum ViewSection : int {
			None = 0,
			General = 1,
			Files = 2,
			CCFiles = 3,
			Debug = 4,
		}
	}
}
