using System.Reflection;
using System.Runtime.InteropServices;

// AppInfo reads the file version (Version: title, AppMonitor's header, update and translation checks)
// and the informational version "x.y.z-yyMMdd" (ReleaseDate, which the update schedule needs).
// The company names the LocalAppData\SeldaZa folder that CleanUpTraces clears.
[assembly: AssemblyTitle("Sims4TrayImporter")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("SeldaZa")]
[assembly: AssemblyProduct("Sims4TrayImporter")]
[assembly: AssemblyCopyright("")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0-260801")]
