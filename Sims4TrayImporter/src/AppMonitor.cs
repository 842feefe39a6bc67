/*
 * Keeps a list of this app's process ids in a state file under the common app data folder, so a
 * later start can tell whether earlier runs ended without unregistering. Register adds the current
 * id and keeps the list short. Unregister removes this run's id and the ids of recorded runs that
 * are no longer alive. Check reports recorded ids that match no running process. The file holds a
 * header and the ids, joined by "::", and ids from a file written by another version are ignored.
 * File and process errors are swallowed throughout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter {
	internal static class AppMonitor {
		/// <summary>
		/// Returns ids only when there are at least four "::" parts and the first part parses to
		/// the current app version; otherwise it returns an empty list. For "&lt;current
		/// version&gt;::S4TI.exe::0::100,200,,x,100" the result is [100, 200]. Empty entries are
		/// dropped, unparsable entries become 0 and are filtered out, and duplicates collapse in
		/// first-seen order.
		/// </summary>
		static List<int> ParseProcessIds(string value) {
			var parts = value.Split(new[] { "::" }, StringSplitOptions.None);

			if (parts.Length > 3 && Version.TryParse(parts[0], out var version) && version.Equals(AppInfo.Version)) {
				return new List<string>(parts[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).Select(k => {
					return !string.IsNullOrWhiteSpace(k) && int.TryParse(k, out var v) ? v : 0;
				}).Where(k => k != 0).Distinct().ToList();
			}

			return new List<int>();
		}
		public static bool Check() {
			return Check(out _);
		}
		/// <summary>
		/// Returns true when no recorded run is missing. The out array holds ids from the newest
		/// ten that match no running process of this app and are not the current process. It is
		/// empty when SafeMode is set, when the file is empty or from another version, or when any
		/// error occurs.
		/// </summary>
		public static bool Check(out int[] unregisteredProcessIds) {
			var list = new List<int>();
			var foundUnregistered = false;

			try {
				if (!StateExists()) {
					var value = ReadValue();

					if (!string.IsNullOrWhiteSpace(value)) {
						var processIds = ParseProcessIds(value);

						if (processIds.Count > 0) {
							var runningProcessIds = null as List<int>;
							var unregisteredIds = new List<int>();

							using (var appProcess = Process.GetCurrentProcess()) {
								GetRunningProcessIds(appProcess, processIds, runningProcessIds, unregisteredIds);

								if (unregisteredIds.Count > 0) {
									foundUnregistered = true;
									list.AddRange(unregisteredIds);
								}
							}
						}
					}
				}
			} catch { }

			unregisteredProcessIds = list.ToArray();
			return !foundUnregistered;
		}
		public static void Register() {
			try {
				using (var appProcess = Process.GetCurrentProcess()) {
					if (appProcess != null)
						Register(appProcess.Id);
				}
			} catch { }
		}
		/// <summary>
		/// Zero is ignored. With a readable list from this version, the oldest entries are dropped
		/// down to ten; an id already present leaves the file unchanged, and otherwise the id is
		/// appended, so at most eleven ids are saved. An empty, unreadable or other-version file,
		/// or any failure, is replaced by a file holding only the new id.
		/// </summary>
		public static void Register(int newProcessId) {
			if (newProcessId == 0)
				return;

			try {
				var value = ReadValue();

				if (!string.IsNullOrWhiteSpace(value)) {
					var processIds = ParseProcessIds(value);

					if (processIds.Count > 0) {
						while (processIds.Count > 10) {
							processIds.RemoveAt(0);
						}
						if (processIds.Contains(newProcessId))
							return;
						processIds.Add(newProcessId);
						SaveState(processIds.ToArray());
						return;
					}
				}
			} catch { }

			SaveState(newProcessId);
		}
		/// <summary>
		/// Removes from the file the current process id and every id in the newest ten that no
		/// longer matches a running process of this app.
		/// </summary>
		public static void Unregister() {
			var processIds = ParseProcessIds(ReadValue());
			var runningProcessIds = null as List<int>;
			var unregisteredProcessIds = new List<int>();

			try {
				using (var appProcess = Process.GetCurrentProcess()) {
					if (processIds.Count > 0)
						GetRunningProcessIds(appProcess, processIds, runningProcessIds, unregisteredProcessIds);
					// GetRunningProcessIds drops the current id from its result, so it is added
					// back here to unregister this run as well.
					if (!unregisteredProcessIds.Contains(appProcess.Id))
						unregisteredProcessIds.Add(appProcess.Id);
				}

			} catch { }

			UnregisterInternal(processIds, unregisteredProcessIds.ToArray());
		}
		public static void Unregister(int[] oldProcessIds) {
			if ((oldProcessIds == null) || (oldProcessIds.Length == 0))
				return;

			UnregisterInternal(ParseProcessIds(ReadValue()), oldProcessIds);
		}
		/// <summary>
		/// Saves only when an id was removed or the list had to be trimmed to its newest ten; an
		/// emptied list saves a null state.
		/// </summary>
		static void UnregisterInternal(List<int> processIds, params int[] oldProcessIds) {
			if ((oldProcessIds == null) || (oldProcessIds.Length == 0))
				return;
			bool changed = false;
			foreach (var i in oldProcessIds) {
				if (processIds.Contains(i)) {
					processIds.Remove(i);
					changed = true;
				}
			}
			if (processIds.Count > 10) {
				while (processIds.Count > 10) {
					processIds.RemoveAt(0);
				}
				changed = true;
			}
			if (changed) {
				SaveState(processIds?.ToArray());
			}
		}

		/// <summary>
		/// Only the newest ten ids are considered: with 13 recorded ids the window starts at index
		/// 3 and spans 10. Candidates are processes named like the current one with "_X64"/"_X86"
		/// removed, plus that base name with "_X64". The unregistered list starts as the whole
		/// window minus the current id and loses each id found running. Every candidate Process is
		/// disposed.
		/// </summary>
		static void GetRunningProcessIds(Process currentProcess, List<int> processIds, List<int> runningProcessIds,
			List<int> unregisteredProcessIds) {
			if (processIds?.Count > 0) {
				if (runningProcessIds != null || unregisteredProcessIds != null) {
					var processIdsBegin = Math.Max(processIds.Count - 10, 0);
					var processIdsRequired = processIds.Count - processIdsBegin;
					var currentProcessName = currentProcess.ProcessName;
					currentProcessName = currentProcessName.Replace("_X64", "").Replace("_X86", "");
					var processesToCheck = new List<Process>();
					processesToCheck.AddRange(Process.GetProcessesByName(currentProcessName));
					processesToCheck.AddRange(Process.GetProcessesByName(currentProcessName + "_X64"));

					if (unregisteredProcessIds != null) {
						unregisteredProcessIds.AddRange(processIds.Skip(processIdsBegin).Take(processIdsRequired));
						unregisteredProcessIds.Remove(currentProcess.Id);
					}
					foreach (var process in processesToCheck) {
						try {
							var index = processIds.IndexOf(process.Id, processIdsBegin, processIdsRequired);
							if (index != -1) {
								if (runningProcessIds != null) {
									runningProcessIds.Add(process.Id);
								}
								if (unregisteredProcessIds != null) {
									unregisteredProcessIds.Remove(process.Id);
								}
							}
							// When the match is the window's first id, the window start moves past
							// it and the search range shrinks by one.
							if (index == processIdsBegin) {
								processIdsBegin++;
								processIdsRequired--;
							}
						} finally {
							process?.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// Any read failure yields an empty string, which callers treat as having no recorded runs.
		/// </summary>
		static string ReadValue() {
			try {
				return ReadState();
			} catch {
				return "";
			}
		}
		static string GetHeader() {
			// The trailing "::" places the ids in the fourth part, which ParseProcessIds reads.
			return AppInfo.Version.ToString() + "::" + (Environment.Is64BitProcess ? "S4TI_x64.exe" : "S4TI.exe") + "::0::";
		}
		/// <summary>
		/// 32-bit and 64-bit processes keep separate files.
		/// </summary>
		static string GetStateFile() {
			return Path.Combine(ApplicationHelper.CommonAppDataPath,
				Environment.Is64BitProcess ? "startinfo_x64.log" : "startinfo.log");
		}
		/// <summary>
		/// Reads the SafeMode flag; Check examines the file only when this is false.
		/// </summary>
		static bool StateExists() {
			return AppSettings.Default.Properties["SafeMode"];
		}

		static string ReadState() {
			var stateFile = GetStateFile();
			if (!File.Exists(stateFile)) {
				return "";
			}
			return File.ReadAllText(stateFile, Encoding.UTF8);
		}
		/// <summary>
		/// Tries the write up to five times, swallowing each failure, and returns whether it
		/// succeeded.
		/// </summary>
		static bool SaveState(params int[] processIds) {
			var state = (processIds == null || processIds.Length == 0) ? null :
				GetHeader() + string.Join(",", processIds);

			var stateFile = GetStateFile();
			var isSaved = false;
			int error = 0;
			while (!isSaved && error < 5) {
				try {
					File.WriteAllText(stateFile, state, Encoding.UTF8);
					isSaved = true;
				} catch {
					error++;
				}
			}
			return isSaved;
		}
	}
}
