/*
 * Checks that GameInstallation, set up from explicit game and documents paths, counts the game as
 * installed only once Data/Client/ClientDeltaBuild0.package exists, and that it then derives the
 * user folders from the documents path. Reset and Update in finally restore the shared static
 * state for the other tests in the GameInstallation collection.
 */
using System.IO;
using Sims4.GameInfo;
using Xunit;
using static Sims4.GameInfo.GameInstallation;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, which the shared static
    /// GameInstallation state needs.
    /// </summary>
    [Collection("GameInstallation")]
    public class GameInstallationTests
    {
        [Fact]
        public void GameIsFoundFromSettings()
        {
            string root = Path.Combine(Path.GetTempPath(), "s4ti-gi-" + Path.GetRandomFileName());
            string game = Path.Combine(root, "game"), docs = Path.Combine(root, "docs");
            Directory.CreateDirectory(Path.Combine(game, "Data", "Client"));
            Directory.CreateDirectory(docs);
            try
            {
                GameInstallation.Setup(new SetupParams
                {
                    ValidOptions = SetupParamsOptions.GamePath | SetupParamsOptions.DocumentsPath | SetupParamsOptions.Language | SetupParamsOptions.GameEdition,
                    GamePath = game, DocumentsPath = docs, Language = "en_US", GameEdition = "Base"
                });
                GameInstallation.Update();
                Assert.False(GameInstallation.IsInstalled);

                // An empty file is enough here, so the check depends on the file being present and
                // not on its content.
                File.WriteAllBytes(Path.Combine(game, "Data", "Client", "ClientDeltaBuild0.package"), new byte[0]);
                GameInstallation.Update();
                Assert.True(GameInstallation.IsInstalled);
                // GetFullPath and trimming '/' make the comparison ignore a trailing separator.
                Assert.Equal(Path.GetFullPath(game).TrimEnd('/'), Path.GetFullPath(GameInstallation.InstallDir).TrimEnd('/'));
                string userData = Path.Combine(docs, "Electronic Arts", "The Sims 4");
                Assert.Equal(userData, GameInstallation.UserDataDir);
                Assert.Equal(Path.Combine(userData, "Tray"), GameInstallation.UserDataTrayDir);
                Assert.Equal(Path.Combine(userData, "Mods"), GameInstallation.UserDataModsDir);
            }
            finally
            {
                GameInstallation.Reset();
                GameInstallation.Update();
                Directory.Delete(root, true);
            }
        }
    }
}
