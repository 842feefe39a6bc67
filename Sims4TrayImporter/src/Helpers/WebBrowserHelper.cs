/*
 * Writes per-user Internet Explorer feature-control values into the registry under
 * HKEY_CURRENT_USER, keyed by the running executable's file name, so that browser controls hosted
 * by that process use those features. Enable and Disable walk a Flags mask. For each set bit they
 * open the subkey named after the enum member, then store or delete a DWORD named after the
 * application. The emulation value is derived from the installed Internet Explorer version read
 * from HKEY_LOCAL_MACHINE, and every other feature is written as 1. When the executable is a
 * Visual Studio designer host, its name resolves to null and the public methods write nothing.
 */
using Microsoft.Win32;
using System;
using System.CodeDom;
using System.IO;
using System.Security.AccessControl;

namespace Sims4TrayImporter.Helpers
{
    /// <summary>
    /// <see href="https://learn.microsoft.com/en-us/previous-versions/windows/internet-explorer/ie-developer/general-info/ee330730(v%3Dvs.85)" />
    /// </summary>
    internal static class WebBrowserHelper
    {
        /// <summary>
        /// This path is relative to HKEY_CURRENT_USER. The trailing backslash lets the first
        /// overload append a feature name directly, giving a path such as
        /// ...FeatureControl\FEATURE_GPU_RENDERING.
        /// </summary>
        const string featureControlKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\";

        /// <summary>
        /// Each member is a distinct power of two, so several features can be combined in one
        /// argument. Each member's name, through ToString, is used verbatim as the registry subkey
        /// name, so renaming a member changes which key is written.
        /// </summary>
        [Flags]
        public enum FeatureControls
        {
            /// <summary>
            /// Passing None makes every bit test false, so Enable and Disable open the
            /// FeatureControl root and write nothing else.
            /// </summary>
            None = 0,
            /// <summary>
            /// Introduced in Internet Explorer 8
            /// </summary>
            FEATURE_BROWSER_EMULATION = 1,

            FEATURE_AJAX_CONNECTIONEVENTS = 2,
            FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION = 4,
            FEATURE_MANAGE_SCRIPT_CIRCULAR_REFS = 8,
            FEATURE_DOMSTORAGE = 16,

            /// <summary>
            /// Renders Microsoft Internet Explorer graphics by using the GPU when possible.
            /// </summary>
            FEATURE_GPU_RENDERING = 32,
            FEATURE_IVIEWOBJECTDRAW_DMLT9_WITH_GDI = 64,
            FEATURE_DISABLE_LEGACY_COMPRESSION = 128,
            FEATURE_LOCALMACHINE_LOCKDOWN = 256,
            FEATURE_BLOCK_LMZ_OBJECT = 512,
            FEATURE_BLOCK_LMZ_SCRIPT = 1024,

            /// <summary>
            /// Disables the sound that is heard when the user follows a link, submits a form, or closes Web Browser.
            /// </summary>
            FEATURE_DISABLE_NAVIGATION_SOUNDS = 2048,

            FEATURE_SCRIPTURL_MITIGATION = 4096,
            FEATURE_SPELLCHECKING = 8192,
            FEATURE_STATUS_BAR_THROTTLING = 16384,
            FEATURE_TABBED_BROWSING = 32768,
            FEATURE_VALIDATE_NAVIGATE_URL = 65536,
            FEATURE_WEBOC_DOCUMENT_ZOOM = 131072,
            FEATURE_WEBOC_POPUPMANAGEMENT = 262144,
            FEATURE_WEBOC_MOVESIZECHILD = 524288,
            FEATURE_ADDON_MANAGEMENT = 1048576,
            FEATURE_WEBSOCKET = 2097152,
            FEATURE_WINDOW_RESTRICTIONS = 4194304,
            FEATURE_XMLHTTP = 8388608,
        }

        /// <summary>
        /// Enables browser features for the current application.
        /// </summary>
        /// <param name="feature">The name of the browser feature key.</param>
        /// <param name="appName">The name of the application (or "*" for all applications in the current domain).</param>
        /// <param name="value">The value to set the feature control key.</param>
        private static void SetBrowserFeatureControlKey(string feature, string appName, uint value)
        {
            // CreateSubKey opens the per-feature subkey, or creates it together with any missing
            // parent keys. The value is then stored as a DWORD named after the application,
            // overwriting any existing value.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(
                String.Concat(featureControlKey, feature),
                RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // CreateSubKey can return null when the operation fails, and the write is then
                // skipped without an error.
                if (key != null)
                {
                    key.SetValue(appName, (object)value, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// This overload creates a missing feature subkey when a nonzero value is written, but only
        /// opens an existing one for a delete, so a disable of an absent subkey is skipped without error.
        /// </summary>
        private static void SetBrowserFeatureControlKey(RegistryKey mainKey,
            string feature,
            string appName,
            uint value)
        {
            // The caller owns mainKey; this using block disposes only the per-feature subkey
            // opened here.
            using (RegistryKey key = value == 0
                ? mainKey.OpenSubKey(feature, RegistryKeyPermissionCheck.ReadWriteSubTree)
                : mainKey.CreateSubKey(feature, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // On the delete path, a null key means the subkey was absent, so there is nothing
                // to remove.
                if (key != null && !string.IsNullOrWhiteSpace(feature))
                {
                    // DeleteValue with false as its second argument does not throw when the
                    // application's value is already missing, so repeated disables succeed.
                    if (value == 0)
                        key.DeleteValue(appName, false);
                    else
                        key.SetValue(appName, (object)value, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// Applies each set bit in a fixed order, starting with FEATURE_BROWSER_EMULATION. Example:
        /// FEATURE_GPU_RENDERING | FEATURE_DISABLE_NAVIGATION_SOUNDS (32 | 2048 = 2080) writes 1
        /// under those two subkeys and leaves all the others untouched.
        /// </summary>
        public static void EnableBrowserFeatureControls(FeatureControls features, string appName)
        {
            // A null or blank appName falls back to the running executable's file name.
            if (string.IsNullOrWhiteSpace(appName))
            {
                appName = GetAppName();
            }

            // That fallback is null inside a Visual Studio designer host, and the method then
            // returns without opening any registry key.
            if (string.IsNullOrWhiteSpace(appName))
            {
                return;
            }

            // CreateSubKey makes sure the FeatureControl root exists, and each per-feature subkey
            // is created if it is missing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(featureControlKey, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // Only this feature gets a computed value. GetBrowserEmulationMode reads
                // HKEY_LOCAL_MACHINE and can throw, and because this check runs first, an
                // exception here leaves every other requested feature unwritten.
                if ((features & FeatureControls.FEATURE_BROWSER_EMULATION) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_BROWSER_EMULATION.ToString(), appName, GetBrowserEmulationMode());

                // Every remaining feature is enabled with the value 1.
                if ((features & FeatureControls.FEATURE_AJAX_CONNECTIONEVENTS) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_AJAX_CONNECTIONEVENTS.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_MANAGE_SCRIPT_CIRCULAR_REFS) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_MANAGE_SCRIPT_CIRCULAR_REFS.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_DOMSTORAGE) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_DOMSTORAGE.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_GPU_RENDERING) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_GPU_RENDERING.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_IVIEWOBJECTDRAW_DMLT9_WITH_GDI) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_IVIEWOBJECTDRAW_DMLT9_WITH_GDI.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_DISABLE_LEGACY_COMPRESSION) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_DISABLE_LEGACY_COMPRESSION.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_LOCALMACHINE_LOCKDOWN) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_LOCALMACHINE_LOCKDOWN.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_BLOCK_LMZ_OBJECT) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_BLOCK_LMZ_OBJECT.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_BLOCK_LMZ_SCRIPT) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_BLOCK_LMZ_SCRIPT.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_DISABLE_NAVIGATION_SOUNDS) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_DISABLE_NAVIGATION_SOUNDS.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_SCRIPTURL_MITIGATION) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_SCRIPTURL_MITIGATION.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_SPELLCHECKING) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_SPELLCHECKING.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_STATUS_BAR_THROTTLING) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_STATUS_BAR_THROTTLING.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_TABBED_BROWSING) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_TABBED_BROWSING.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_VALIDATE_NAVIGATE_URL) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_VALIDATE_NAVIGATE_URL.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_WEBOC_DOCUMENT_ZOOM) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WEBOC_DOCUMENT_ZOOM.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_WEBOC_POPUPMANAGEMENT) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WEBOC_POPUPMANAGEMENT.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_WEBOC_MOVESIZECHILD) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WEBOC_MOVESIZECHILD.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_ADDON_MANAGEMENT) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_ADDON_MANAGEMENT.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_WEBSOCKET) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WEBSOCKET.ToString(), appName, 1);

                if ((features & FeatureControls.FEATURE_WINDOW_RESTRICTIONS) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WINDOW_RESTRICTIONS.ToString(), appName, 1);

                // This is the last bit in the enum; any higher bits in the mask have no check and
                // so write nothing.
                if ((features & FeatureControls.FEATURE_XMLHTTP) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_XMLHTTP.ToString(), appName, 1);

            }
        }

        /// <summary>
        /// Mirrors EnableBrowserFeatureControls but passes 0 for every set bit. The subkey overload
        /// turns 0 into a delete of the application's value rather than a write of zero.
        /// </summary>
        public static void DisableBrowserFeatureControls(FeatureControls features, string appName)
        {
            if (string.IsNullOrWhiteSpace(appName))
            {
                appName = GetAppName();
            }

            // As in the enable path, a designer host or a blank name ends the call before any key
            // is opened.
            if (string.IsNullOrWhiteSpace(appName))
            {
                return;
            }

            // CreateSubKey still creates the FeatureControl root if it is missing, even though
            // this method only removes values beneath it.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(featureControlKey, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // No emulation mode is computed when disabling, so this path never reads
                // HKEY_LOCAL_MACHINE.
                if ((features & FeatureControls.FEATURE_BROWSER_EMULATION) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_BROWSER_EMULATION.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_AJAX_CONNECTIONEVENTS) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_AJAX_CONNECTIONEVENTS.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_MANAGE_SCRIPT_CIRCULAR_REFS) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_MANAGE_SCRIPT_CIRCULAR_REFS.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_DOMSTORAGE) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_DOMSTORAGE.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_GPU_RENDERING) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_GPU_RENDERING.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_IVIEWOBJECTDRAW_DMLT9_WITH_GDI) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_IVIEWOBJECTDRAW_DMLT9_WITH_GDI.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_DISABLE_LEGACY_COMPRESSION) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_DISABLE_LEGACY_COMPRESSION.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_LOCALMACHINE_LOCKDOWN) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_LOCALMACHINE_LOCKDOWN.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_BLOCK_LMZ_OBJECT) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_BLOCK_LMZ_OBJECT.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_BLOCK_LMZ_SCRIPT) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_BLOCK_LMZ_SCRIPT.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_DISABLE_NAVIGATION_SOUNDS) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_DISABLE_NAVIGATION_SOUNDS.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_SCRIPTURL_MITIGATION) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_SCRIPTURL_MITIGATION.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_SPELLCHECKING) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_SPELLCHECKING.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_STATUS_BAR_THROTTLING) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_STATUS_BAR_THROTTLING.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_TABBED_BROWSING) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_TABBED_BROWSING.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_VALIDATE_NAVIGATE_URL) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_VALIDATE_NAVIGATE_URL.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_WEBOC_DOCUMENT_ZOOM) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WEBOC_DOCUMENT_ZOOM.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_WEBOC_POPUPMANAGEMENT) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WEBOC_POPUPMANAGEMENT.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_WEBOC_MOVESIZECHILD) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WEBOC_MOVESIZECHILD.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_ADDON_MANAGEMENT) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_ADDON_MANAGEMENT.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_WEBSOCKET) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WEBSOCKET.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_WINDOW_RESTRICTIONS) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_WINDOW_RESTRICTIONS.ToString(), appName, 0);

                if ((features & FeatureControls.FEATURE_XMLHTTP) != 0)
                    SetBrowserFeatureControlKey(key, FeatureControls.FEATURE_XMLHTTP.ToString(), appName, 0);
            }
        }

        /// <summary>
        /// Reduces the main module's full path to its file name, so a path ending in Tool.exe gives
        /// Tool.exe, which is the value name the registry entries use.
        /// </summary>
        private static string GetAppName()
        {
            string appName = Path.GetFileName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            // The comparison ignores case, so DEVENV.EXE also returns null, and every public entry
            // point then skips its registry work.
            if (String.Compare(appName, "devenv.exe", true) == 0 || String.Compare(appName, "XDesProc.exe", true) == 0)
            {
                // Running in VS Designer
                return null;
            }
            return appName;
        }

        /// <summary>
        /// This uses the creating overload, so the three subkeys are made if they are missing.
        /// </summary>
        public static void SetCommonBrowserFeatureControls()
        {
            string appName = GetAppName();

            // Returns before the emulation mode is computed, so a designer host never reads
            // HKEY_LOCAL_MACHINE either.
            if (string.IsNullOrWhiteSpace(appName)) return;

            // The emulation value is evaluated as an argument before this first write, so if it
            // throws, none of the three features is written.
            SetBrowserFeatureControlKey(FeatureControls.FEATURE_BROWSER_EMULATION.ToString(), appName, GetBrowserEmulationMode());
            SetBrowserFeatureControlKey(FeatureControls.FEATURE_GPU_RENDERING.ToString(), appName, 1);
            SetBrowserFeatureControlKey(FeatureControls.FEATURE_DISABLE_NAVIGATION_SOUNDS.ToString(), appName, 1);
        }

        public static void DisableCommonBrowserFeatureControls()
        {
            string appName = GetAppName();
            if (string.IsNullOrWhiteSpace(appName)) return;

            // Forwards the resolved executable name to the overload below.
            DisableCommonBrowserFeatureControls(appName);
        }

        public static void DisableCommonBrowserFeatureControls(string appName)
        {
            // Checked again because this overload is public and can be called directly with a
            // blank name.
            if (string.IsNullOrWhiteSpace(appName)) return;

            // Deletes the application's value under the same three subkeys that
            // SetCommonBrowserFeatureControls writes. The subkeys themselves remain.
            DisableBrowserFeatureControls(FeatureControls.FEATURE_BROWSER_EMULATION | FeatureControls.FEATURE_GPU_RENDERING | FeatureControls.FEATURE_DISABLE_NAVIGATION_SOUNDS, appName);
            try
            {
                SetBrowserFeatureControlKey(FeatureControls.FEATURE_GPU_RENDERING + " ", appName, 0);
            }
            catch { }
        }

        /// <summary>
        /// Gets the Browser mode configuration for <see href="https://learn.microsoft.com/en-us/previous-versions/windows/internet-explorer/ie-developer/general-info/ee330730(v%3Dvs.85)" />
        /// </summary>
        /// <returns></returns>
        private static UInt32 GetBrowserEmulationMode()
        {
            // Turns the installed Internet Explorer major version into the
            // FEATURE_BROWSER_EMULATION value.
            int browserVersion = 7;
            // The key is opened read-only with QueryValues rights, since this method only reads
            // values from it.
            using (RegistryKey ieKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer",
                RegistryKeyPermissionCheck.ReadSubTree,
                RegistryRights.QueryValues))
            {
                // svcVersion is preferred and Version is the fallback. When neither is present,
                // the method throws ApplicationException instead of picking a mode.
                var version = ieKey.GetValue("svcVersion"); // IE11+
                if (null == version)
                {
                    version = ieKey.GetValue("Version");
                    if (null == version)
                        throw new ApplicationException("Microsoft Internet Explorer is required!");
                }

                // Takes the text before the first dot, so "10.0.x" gives 10. TryParse always
                // assigns browserVersion: a non-numeric major part leaves 0 rather than the
                // initial 7, and 0 falls through to the 11000 default.
                int.TryParse(version.ToString().Split('.')[0], out browserVersion);
            }

            var mode = 11000; // use IE11 edge mode by default


            // Majors 7 to 10 map to 7000 to 10000. Any other major, including 0 and 11 or above,
            // keeps 11000. Example: "11.1.x" gives 11, no case matches, and 11000 is returned.
            switch (browserVersion)
            {
                case 7:
                    mode = 7000; // Webpages containing standards-based !DOCTYPE directives are displayed in IE7 Standards mode.
                    break;
                case 8:
                    mode = 8000; // Webpages containing standards-based !DOCTYPE directives are displayed in IE8 mode. 
                    break;
                case 9:
                    mode = 9000; // Internet Explorer 9. Webpages containing standards-based !DOCTYPE directives are displayed in IE9 mode.                    
                    break;
                case 10:
                    mode = 10000; // Internet Explorer 10. Webpages containing standards-based !DOCTYPE directives are displayed in IE10 mode.                    
                    break;
            }
            return (UInt32)mode;
        }
    }
}
