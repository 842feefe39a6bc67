/*
 * Runs startup checks. TestConfigFile detects a broken user.config and offers to delete it and
 * restart. CheckLastBoot uses AppMonitor to detect earlier runs that did not unregister and asks
 * whether to continue, start in safe mode or quit. Both return false when the app is restarting,
 * exiting or the user chose to quit.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Sims4TrayImporter.Properties;

namespace Sims4TrayImporter {
	internal static class ProgramHelpers {
		public static bool TestConfigFile() {
			try {
				// Reading one value from each settings class forces its config file to load, so a
				// corrupt file raises ConfigurationException here.
				_ = Settings.Default.MigrationRequired;
				_ = Settings.Default.SettingsVersion;
				_ = GameSettings.Default.SettingsVersion;
				_ = UpdateSettings.Default.SettingsVersion;
			} catch (ConfigurationException exception) {
				var filename = exception.Filename;
				// The file name may be present only on the inner exception.
				if (string.IsNullOrWhiteSpace(filename)) {
					filename = (exception.InnerException as ConfigurationException)?.Filename;
				}
				// Only a broken user.config is handled. Yes deletes it and restarts, Cancel exits,
				// and No, any other file, or any other exception falls through to true.
				if (!string.IsNullOrWhiteSpace(filename) && filename.EndsWith("user.config", StringComparison.InvariantCultureIgnoreCase)) {
					var retry = MessageBox.Show(
						null, Strings.config_Broken, AppInfo.Title,
						MessageBoxButtons.YesNoCancel);
					if (retry == DialogResult.Yes) {
						try {
							if (File.Exists(filename)) {
								var file = new FileInfo(filename);
								// The watcher is created before the delete so that WaitForChanged
								// can wait up to 2000 ms for the deletion event if the file still
								// exists right after Delete.
								var watcher = new FileSystemWatcher(file.Directory.FullName, file.Name);
								File.Delete(filename);
								if (File.Exists(filename)) {
									var watcherResult = watcher.WaitForChanged(WatcherChangeTypes.Deleted, 2000);
								}
								Application.Restart();
								return false;
							}
						} catch {
						}
					}
					else if (retry == DialogResult.Cancel) {
						Application.Exit();
						return false;
					}
				}
			} catch { }
			return true;
		}

		public static void CleanUpRemovedProperties() {
		}

		/// <summary>
		/// Skips the check entirely in safe mode. Otherwise an unclean earlier run prompts the
		/// user: Safe Mode sets both safe-mode flags without registering this run, Continue
		/// registers it, and Quit returns false. A clean check registers this run.
		/// </summary>
		public static bool CheckLastBoot() {
			if (!AppSettings.Default.Properties["SafeMode"]) {
				if (!AppMonitor.Check()) {
					if (ShowBadStopMessage(out var safeMode)) {
						if (safeMode) {
							AppSettings.Default.Properties["SafeMode"] = true;
							AppSettings.Default.Properties["SafeMode_LastBootFailed"] = true;
						}
						else {
							AppMonitor.Register();
						}
					} else {
						return false;
					}
				}
				else {
					AppMonitor.Register();
				}
			}
			return true;
		}

		/// <summary>
		/// safeMode is true only when ShowDialog returns true and the chosen button is the one
		/// named "SafeMode"; in every other case both the result and safeMode are false.
		/// </summary>
		private static bool ShowBadStopMessage(out bool safeMode) {
			var dlg = new Dialogs.ExceptionDialog() {
				Instruction = Strings.DlgSafeMode_Instruction,
				Description = Strings.DlgSafeMode_Description,
				SupportUrl = new Uri(AppInfo.AppSupportUri),
				ShowDetails = false,
			};
			dlg.CustomButtons = new Dialogs.ExceptionDialogButton[] {
				new Dialogs.ExceptionDialogButton() {
					Name = "SafeMode", Text = Strings.DlgSafeMode_Button1,
					DialogResult = DialogResult.OK,
					Result = true, ActivePriority = 1,
				},
				new Dialogs.ExceptionDialogButton() {
					Name = "btnContinue", Text = "&Continue",
					DialogResult = DialogResult.OK,
					Result = true, ActivePriority = 2,
				},
				new Dialogs.ExceptionDialogButton() {
					Name = "btnQuit", Text = "&Quit",
					DialogResult = DialogResult.Abort,
					Result = false, ActivePriority = 3,
				},
			};
			if (dlg.ShowDialog()) {
				safeMode = dlg.SelectedCustomButton.Name == "SafeMode";
				return true;
			}
			safeMode = false;
			return false;
		}
	}
}
