/*
 * Lists installed locales and writes the pick and both check boxes back to the dialog only on OK.
 * FillLocales rebuilds the list from GetInstalledLocales whenever the external-files box toggles,
 * and keeps the current selection if it is still listed.
 */
namespace S4TI_LocaleAssistant
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using Sims4TrayImporter.Localization;

	/// <summary>
	/// Lists the locales the main program offers and lets the user pick one for an
	/// ImportInstalledLocaleDialog.
	/// </summary>
	internal class ImportInstalledLocaleForm : Form
	{
		readonly ImportInstalledLocaleDialog dialog;
		Label lbLocales;
		ListBox lstLocales;
		CheckBox ckImportExternal;
		CheckBox ckOpenProjectFile;
		Button btnOK;
		Button btnCancel;

		public ImportInstalledLocaleForm(ImportInstalledLocaleDialog dialog)
		{
			this.dialog = dialog;
			InitializeComponent();
			ckImportExternal.Checked = dialog.ImportExternal;
			ckOpenProjectFile.Visible = dialog.ShowOpenProjectFile;
			ckOpenProjectFile.Checked = dialog.OpenProjectFile;
			FillLocales(dialog.SelectedLocale);
			// Hooked after the first fill, so setting Checked above does not cause an extra
			// rebuild.
			ckImportExternal.CheckedChanged += (s, e) => FillLocales(lstLocales.SelectedItem);
		}

		/// <summary>
		/// The locales as LocaleManager lists them for the main program: built-in English, then
		/// the user's locale_*.txt files when <paramref name="importExternal"/> is set. LocaleManager
		/// looks for satellite folders next to the running exe, so the main program's, one folder
		/// above Tools, are added here.
		/// </summary>
		internal static LocaleInfo[] GetInstalledLocales(bool importExternal)
		{
			var locales = new LocaleManager().GetLocales()
				.Where(k => importExternal || k.Location != LocaleManager.LocaleLocation.CommonData)
				.Select(k => LocaleInfo.GetLocaleInfo(k.Name)).ToList();
			// The parent of the startup folder is the one whose subfolders are scanned.
			string appPath = Path.GetDirectoryName(Application.StartupPath);
			foreach (string subDir in Directory.EnumerateDirectories(appPath))
			{
				// Any exception while checking or adding a subfolder skips only that subfolder.
				try
				{
					if (File.Exists(Path.Combine(subDir, Application.ProductName + ".resources.dll")))
						locales.Add(LocaleInfo.GetLocaleInfo(Path.GetFileName(subDir)));
				}
				catch
				{
				}
			}
			// Removes repeats by LocaleInfo equality, for a locale found both by LocaleManager and
			// as a folder.
			return locales.Distinct().ToArray();
		}

		void FillLocales(object selected)
		{
			lstLocales.Items.Clear();
			lstLocales.Items.AddRange(GetInstalledLocales(ckImportExternal.Checked));
			int index = selected != null ? lstLocales.Items.IndexOf(selected) : -1;
			// Without a listed selection, the first item is chosen, or -1 when the list is empty.
			// For example, an external locale hidden by unchecking the box gives index -1, so item
			// 0 is selected.
			lstLocales.SelectedIndex = index != -1 ? index : lstLocales.Items.Count > 0 ? 0 : -1;
		}

		void btnOK_Click(object sender, EventArgs e)
		{
			// With nothing selected, OK and double-click do nothing and the form stays open.
			if (lstLocales.SelectedItem == null)
				return;
			dialog.SelectedLocale = (LocaleInfo)lstLocales.SelectedItem;
			dialog.ImportExternal = ckImportExternal.Checked;
			dialog.OpenProjectFile = ckOpenProjectFile.Checked;
			DialogResult = DialogResult.OK;
		}

		void InitializeComponent()
		{
			lbLocales = new Label();
			lstLocales = new ListBox();
			ckImportExternal = new CheckBox();
			ckOpenProjectFile = new CheckBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			lbLocales.AutoSize = true;
			lbLocales.Location = new Point(12, 9);
			lbLocales.Name = "lbLocales";
			lbLocales.Text = "Installed locales:";

			lstLocales.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lstLocales.IntegralHeight = false;
			lstLocales.Location = new Point(12, 28);
			lstLocales.Name = "lstLocales";
			lstLocales.Size = new Size(336, 220);
			lstLocales.TabIndex = 0;
			lstLocales.DoubleClick += btnOK_Click;

			ckImportExternal.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			ckImportExternal.AutoSize = true;
			ckImportExternal.Location = new Point(12, 256);
			ckImportExternal.Name = "ckImportExternal";
			ckImportExternal.TabIndex = 1;
			ckImportExternal.Text = "Import external translation files (locale_*.txt)";

			ckOpenProjectFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			ckOpenProjectFile.AutoSize = true;
			ckOpenProjectFile.Location = new Point(12, 279);
			ckOpenProjectFile.Name = "ckOpenProjectFile";
			ckOpenProjectFile.TabIndex = 2;
			ckOpenProjectFile.Text = "Open project file";

			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Location = new Point(192, 310);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 3;
			btnOK.Text = "OK";
			btnOK.Click += btnOK_Click;

			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(273, 310);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 4;
			btnCancel.Text = "Cancel";

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(360, 345);
			Controls.AddRange(new Control[] { lbLocales, lstLocales, ckImportExternal, ckOpenProjectFile, btnOK, btnCancel });
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(300, 250);
			Name = "ImportInstalledLocaleForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Import installed locale";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
