/*
 * Supplies the folder name under which embedded images are looked up.
 */
namespace Sims4TrayImporter.UIResources
{
    partial class ManifestResourceManager
    {
        private const string _manifestBasePath = "Images";
    }
}
