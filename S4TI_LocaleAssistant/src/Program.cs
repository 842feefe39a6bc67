namespace S4TI_LocaleAssistant
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Windows.Forms;
	using SeldaZa.IOShell;
	using Sims4TrayImporter.Localization;

	internal static class Program
	{
		/// <summary>
		/// Picks an installed locale, sets the author and writes the locale's file into the main
		/// program's locales folder, where its Options > Language finds it.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			var import = new ImportInstalledLocaleDialog { ShowOpenProjectFile = true };
			if (import.ShowDialog(null) != DialogResult.OK)
				return;
			var author = new ChangeAuthorDialog { Author = Environment.UserName };
			if (!author.ShowDialog(null))
				return;

			string filename = SaveLocale(new LocaleManager(), import.SelectedLocale, author.Author);
			if (import.OpenProjectFile)
				Browse.OpenUrl(filename, Browse.HandleError.ReturnBool);
		}

		// Header lines in GetProperty's index order, as LocaleManager.ExportNewLocale writes them.
		static readonly string[] HeaderKeys = { "Version ", "by ", "update:  ", "release: ", "name:    ", "native:  " };

		/// <summary>
		/// Writes the locale's file in the manager's locales folder: the user's file for that
		/// locale when there is one (its strings, version and release are kept), else a new
		/// locale_&lt;culture&gt;.txt. Returns the file's path.
		/// </summary>
		internal static string SaveLocale(LocaleManager manager, LocaleInfo locale, string author)
		{
			var desc = manager.GetLocales().FirstOrDefault(k => k.Location == LocaleManager.LocaleLocation.CommonData && locale.Name.Equals(k.Name, StringComparison.InvariantCultureIgnoreCase));
			string filename = Path.Combine(manager.CustomLocalePath, desc?.FileName ?? "locale_" + locale.Culture.Name.Replace('-', '_') + ".txt");
			LocaleFile existing = File.Exists(filename) ? LocaleFile.Load(filename) : null;

			var header = new Header
			{
				Version = existing?.Header.Version ?? typeof(Program).Assembly.GetName().Version.ToString(),
				Author = author,
				Update = DateTime.Now.ToString("yyyy-MM-dd"),
				ReleaseDate = existing?.Header.ReleaseDate,
				EnglishName = locale.EnglishName,
				NativeName = locale.NativeName,
			};

			var content = new StringBuilder();
			for (int i = 0; i < HeaderKeys.Length; i++)
				content.Append(HeaderKeys[i]).Append(string.IsNullOrWhiteSpace(header.GetProperty(i)) ? "--" : header.GetProperty(i)).Append("\r\n");
			content.Append("\r\n\r\nStrings\r\n---------------\r\n");
			foreach (KeyValuePair<string, string> entry in existing?.Entries ?? new Dictionary<string, string>())
			{
				string val = entry.Value;
				// Quoted like ExportNewLocale does, so LocaleFile reads the value back whole.
				if (val.Length > 0 && (val.IndexOf('\r') != -1 || val.IndexOf('\n') != -1 || char.IsWhiteSpace(val[0]) || char.IsWhiteSpace(val[val.Length - 1])))
					val = "\"" + val + "\"";
				content.Append('[').Append(entry.Key).Append(",\t").Append(val).Append("]\r\n");
			}

			Directory.CreateDirectory(manager.CustomLocalePath);
			File.WriteAllText(filename, content.ToString(), Encoding.UTF8);
			return filename;
		}
	}
}
