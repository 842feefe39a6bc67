
/*
 * Failure codes for file and save-slot actions, grouped by tens. 1 to 4 are system conditions, 10
 * to 17 single-file I/O, 20 to 23 moves, copies and version names, 30 to 34 slot names, guids and
 * keys, 40 a missing account, 50 an OS-handled error.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public enum ActionFailureCodes
    {
        None = 0,
        FilesystemMissing = 1,
        SystemShutdown = 2,
        SystemFailure = 3,
        SystemDiskFull = 4,
        //Any failure code after 10-15 is considered normal
        FileNotFound = 10,
        FileDenied = 11,
        FileOpenFailed = 12,
        FileReadFailed = 13,
        FileWriteFailed = 14,
        FileNotFullyRead = 15,
        FileSizeZero = 16,
        FileSizeMax = 17,

        FileRemoveFailed = 20,
        FileMoveFailed = 21,
        FileCopyFailed = 22,

        FileCreateVersionNameFailed = 23,

        SlotGetNameFailed = 30,
        SlotSetNameFailed = 31,

        SlotGetGuidFailed = 32,
        SlotSetGuidFailed = 33,
        SlotGetKeyFailed = 34,

        NoAccount = 40,

        SystemOsHandledError = 50,
    }

}
