
/*
 * Action response states; 0, the default, means not yet initialized rather than failed.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public enum ActionResponseCodes
    {
        NotInitialized = 0,
        Success = 1,
        Failed = 2,
    }
    
}
