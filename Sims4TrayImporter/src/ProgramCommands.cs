/*
 * Returns the application to a clean state. Saved settings are upgraded and then reset to
 * defaults, browser feature controls are turned off, and cached files, the WebView2 user data
 * folder and matching shared folders are deleted. Each step runs in its own try block with
 * failures swallowed, so one failing step does not stop the later ones.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.Properties;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter {
	internal static class ProgramCommands {
		/// <summary>
		/// Sets each value to its default, as Reset does on Windows: Mono's Reset writes the loaded values back.
		/// </summary>
		static void ResetToDefaults(ApplicationSettingsBase settings) {
			foreach (SettingsProperty p in settings.Properties)
				settings[p.Name] = new SettingsPropertyValue(p).PropertyValue;
		}

		public static void CleanUpTraces() {
			try {
				Settings.Default.Upgrade();
				Settings.Default.Save();
			} catch {
			}
			try {
				ResetToDefaults(Settings.Default);
				// Set explicitly to false after the reset, whatever its default value is.
				Settings.Default.MigrationRequired = false;
				Settings.Default.Save();
			} catch {
			}
			try {
				ResetToDefaults(GameSettings.Default);
				GameSettings.Default.Save();
				ResetToDefaults(UpdateSettings.Default);
				UpdateSettings.Default.Save();
			} catch {
			}
			try {
				WebBrowserHelper.DisableCommonBrowserFeatureControls();
				WebBrowserHelper.DisableCommonBrowserFeatureControls("Sims4TrayImporter.exe");
			} catch {
			}
			try {
				// Only the listed names are deleted and other files in the folder are left alone;
				// a failure on one file does not stop the rest.
				var commonAppDataFolder = ApplicationHelper.GetCommonAppDataPath(false);
				if (Directory.Exists(commonAppDataFolder)) {
					var willRemove = new string[] {
						"Sims4.GameInfo.Settings.xml",
						"Sims4.GameInfos.Settings.xml",
						"ContentIndexPatch.xml",
						"common_packages_v2.cache",
						"other_packages_v2.cache",
						"installContent_log.txt",

						"web_cache/loading.gif",
						"web_cache/recentitems.cache",
					};
					foreach (var file in willRemove) {
						try {
							var path = Path.Combine(commonAppDataFolder, file);
							if (File.Exists(Path.Combine(path))) {
								File.Delete(path);
							}
						} catch {
						}
					}
				}
			} catch {
			}
			try {
				// This is the same folder that WebViewController returns as its storage path; it
				// is removed with all its contents.
				var path = Path.Combine(ApplicationExtensions.GetLocalUserAppDataPath(true, true), "WebView2");
				if (Directory.Exists(path)) {
					Directory.Delete(path, true);
				}
			} catch {
			}
			try {
				var seldazaSharedFolders = new[] {
					Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SeldaZa"),
				};
				var removable = new string[] {
					"Sims4Importer",
					"Sims4TrayImporter",
					"S4TI",
					"S4TI_x64",
				};
				foreach (var sharedFolder in seldazaSharedFolders) {
					try {
						if (!Directory.Exists(sharedFolder)) {
							continue;
						}
						foreach (var removableFolder in removable) {
							try {
								// Matches top-level folders such as
								// "S4TI.<anything>_Url_<anything>" for each listed prefix.
								foreach (var subFolder in Directory.EnumerateDirectories(sharedFolder, removableFolder + ".*_Url_*", SearchOption.TopDirectoryOnly)) {
									try {
										Directory.Delete(subFolder, true);
										continue;
									} catch {
									}
									// If the recursive delete fails, up to five more attempts are
									// made 50 ms apart, stopping once the folder is gone. These
									// non-recursive deletes succeed only when the folder is empty.
									int j = 0;
									while (j++ < 5 && Directory.Exists(subFolder)) {
										Thread.Sleep(50);
										try {
											Directory.Delete(subFolder);
										} catch {
										}
									}
								}
							} catch {
							}
						}
					} catch {
					}
				}
			} catch {
			}
		}
	}
}
