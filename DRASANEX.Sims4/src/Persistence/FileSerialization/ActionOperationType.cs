
/*
 * Implicit codes: Read is 0, Write 1, Flush 2, so member order fixes the numbers.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public enum ActionOperationType
    {
        Read,
        Write,
        Flush
    }
}
