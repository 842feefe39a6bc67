
/*
 * Error type tags: None is 0, and the two slot tags are fixed 32-bit constants.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public enum ActionErrorType
    {
        None = 0,
        SlotCopy = 0x627E13FE,
        SlotLoad = 0x26C2D801,
    };
}
