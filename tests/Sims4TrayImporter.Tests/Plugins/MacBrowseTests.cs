/*
 * Calls MacExtra.IOShell's Browse.OpenFolderAndSelectFiles and inspects LastFileViewerUrls on
 * NSWorkspace.SharedWorkspace to see which URLs the file viewer was handed, including when there
 * are no files at all.
 */
using System;
using System.IO;
using System.Linq;
using MacExtra.IOShell;
using MonoMac.AppKit;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// MacExtra.IOShell's Browse, run against the MonoMac stand-in, which keeps what the file viewer was last handed.
    /// </summary>
    public class MacBrowseTests
    {
        [Fact]
        public void OpenFolderAndSelectFiles_HandsAllFilesAsUrlsInOneCall_AndNothingForEmptyList()
        {
            // The folder and file names contain spaces, so the URLs must come out percent-encoded;
            // the files never need to exist.
            var dir = Path.Combine(Path.GetTempPath(), "mac browse");
            var files = new[] { Path.Combine(dir, "a.trayitem"), Path.Combine(dir, "b c.hhi") };

            // Cleared before each call, so a null afterwards shows that no call was made.
            NSWorkspace.SharedWorkspace.LastFileViewerUrls = null;
            Browse.OpenFolderAndSelectFiles(dir, files);
            var urls = NSWorkspace.SharedWorkspace.LastFileViewerUrls;
            // Each file is expected as its own file URL, in the same order, equal to
            // Uri.AbsoluteUri, which encodes a space as %20.
            Assert.Equal(files.Select(f => new Uri(f).AbsoluteUri), urls.Select(u => u.AbsoluteString));
            Assert.All(urls, u => Assert.StartsWith("file:///", u.AbsoluteString));

            NSWorkspace.SharedWorkspace.LastFileViewerUrls = null;
            Browse.OpenFolderAndSelectFiles(dir);
            // Both an empty parameter list and an explicit null must leave the viewer untouched.
            Browse.OpenFolderAndSelectFiles(dir, null);
            Assert.Null(NSWorkspace.SharedWorkspace.LastFileViewerUrls);
        }
    }
}
