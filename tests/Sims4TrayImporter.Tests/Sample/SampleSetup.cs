/*
 * Generates the sample into root and calls GameInstallation.Setup with game and documents folders
 * under root, en_US as the language and the Base edition.
 */
using System.IO;
using Sims4.GameInfo;
using static Sims4.GameInfo.GameInstallation;

namespace Sims4TrayImporter.Tests
{
    /// <summary>Writes the stubs/SampleGame sample into root and points the game settings at it.</summary>
    static class SampleSetup
    {
        public static void Use(string root)
        {
            SampleGame.Program.Generate(root);
            // ValidOptions lists the four fields given below. Both paths live under root, so
            // deleting root removes them.
            GameInstallation.Setup(new SetupParams
            {
                ValidOptions = SetupParamsOptions.GamePath | SetupParamsOptions.DocumentsPath | SetupParamsOptions.Language | SetupParamsOptions.GameEdition,
                GamePath = Path.Combine(root, "game"), DocumentsPath = Path.Combine(root, "docs"), Language = "en_US", GameEdition = "Base"
            });
        }
    }
}
