/*
 * Declares one method an environment handler implements, which returns the documents folder as a
 * string.
 */
namespace Sims4.Runtime.Handlers
{
	public interface IGameEnvironmentHandler
	{
		string GetDocumentsFolder();
	}
}
