using MonoMac.Foundation;
using MonoMac.AppKit;

namespace MacExtra.IOShell
{
	/// <summary>
	/// Provides the feature to open the file explorer
	/// </summary>
	public static class Browse
	{
		/// <summary>
		/// Opens the file viewer and selects the specified file(s).
		/// </summary>
		/// <param name="path">Folder containing the files (not used on this platform)</param>
		/// <param name="files">File(s) to be selected</param>
		public static void OpenFolderAndSelectFiles(string path, params string[] files)
		{
			// A null or empty list returns without opening anything.
			if(files != null && files.Length > 0)
			{
				NSUrl[] nsUrls = new NSUrl[files.Length];
				for(int i = 0;i < files.Length;i++)
				{
					// Each entry becomes a file URL marked as not a directory, so a folder path is
					// treated as a file to select.
					nsUrls[i] = new NSUrl(files[i], false);
				}
				// All URLs are passed together so they are selected at once.
				NSWorkspace.SharedWorkspace.ActivateFileViewer(nsUrls);
			}
		}
	}
}
