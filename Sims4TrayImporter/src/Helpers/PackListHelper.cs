
/*
 * Holds one static parameterless method whose body takes no action.
 */
namespace Sims4TrayImporter.Helpers
{
    static class PackListHelper
    {
        public static void CreatePortablePackage()
        {

        }
    }
}
