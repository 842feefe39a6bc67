// Stand-in for the optional MC module (S4TI.MC.dll, not in the repository, not served anywhere):
// only the members Helpers/MCManagerInternal.cs calls, so the app compiles. The app looks for the
// real module by name (".MC.MCManager, S4TI.MC"); this copy is built into the app and is not
// found that way, so the module counts as not installed and none of these members is reached.
using Sims4.UserData;

namespace Sims4TrayImporter.MC
{
    internal static class MCManager
    {
        public static bool IsEnabled { get; set; }

        public static void ReloadLocale()
        {
        }

        public static void EditItem(TrayItem trayItem)
        {
            throw new System.NotSupportedException("The MC module is not installed.");
        }
    }
}
