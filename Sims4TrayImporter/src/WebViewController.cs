/*
 * Locates the WebView2 storage folder under the local user app data path. It deletes the folder
 * when the stored wv_timestamp setting is unset, unreadable or older than a given age, one day by
 * default.
 */
using System;
using System.IO;
using Sims4TrayImporter.Properties;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter {
	internal class WebViewController {
		static readonly TimeSpan OneDay = new TimeSpan(24, 0, 0);

		string _storageFolder;

		public string GetStoragePath() {
			// Computed once and cached in _storageFolder.
			return (_storageFolder ?? (_storageFolder = Path.Combine(ApplicationExtensions.GetLocalUserAppDataPath(true, true), "WebView2")));
		}
		public bool TryCleanStorageFolder() {
			return TryCleanStorageFolder(OneDay);
		}
		public bool TryCleanStorageFolder(TimeSpan timeSpan) {
			try {
				CleanStorageFolder(timeSpan);
				return true;
			} catch {
			}
			return false;
		}
		public void CleanStorageFolder() {
			CleanStorageFolder(OneDay);
		}
		public void CleanStorageFolder(TimeSpan timeSpan) {
			// A zero span turns cleanup off.
			if (timeSpan == TimeSpan.Zero) {
				return;
			}
			DateTime timestamp;
			try {
				timestamp = Settings.Default.wv_timestamp;
			} catch {
				timestamp = default;
			}
			// Compared with the current UTC time. With a one-day span and a timestamp 30 hours
			// old, the timestamp plus a day lies six hours in the past, so the folder is deleted.
			// This method does not update the timestamp.
			if (timestamp == DateTime.MinValue || timestamp.Add(timeSpan).CompareTo(DateTime.UtcNow) < 0) {
				try {
					var folder = GetStoragePath();
					if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder)) {
						Directory.Delete(folder, true);
					}
				} catch {
				}
			}
		}

	}
}
