using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The tool ships in the main program's Tools folder and shares its company and product, so
// ApplicationHelper.CommonAppDataPath (and with it LocaleManager.CustomLocalePath) is the main
// program's data folder, and the version written into new locale files is the main program's.
[assembly: AssemblyTitle("S4TI_LocaleAssistant")]
[assembly: AssemblyCompany("SeldaZa")]
[assembly: AssemblyProduct("Sims4TrayImporter")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Sims4TrayImporter.Tests")]
