/*
 * Contract for platform handlers to supply the user's documents folder.
 */
namespace Sims4.GameInfo.Runtime.Handlers {
    public interface IGameInstallationHandler {
        string GetDocumentsFolder();
    }
}
