/*
 * Kinds of persistence action, numbered implicitly from BaseAction at 0 upward. Inserting or
 * moving a member renumbers every member after it.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public enum PersistenceActions
    {
        BaseAction,
        LogAction,
        CompositeAction,

        GenericActionBinaryStore,
        GenericActionBinaryLoad,

        GenericActionLocalBinaryLoad,
        GenericActionLocalTextLoad,
        GenericActionFileRename,
        GenericActionFileDelete,
        GenericActionFileEdit,

        GenericActionSlotNew,
        GenericActionSlotCopy,
        GenericActionSlotDelete,
        GenericActionSlotRename,
        GenericActionListSlots,
        GenericActionOpBegin,
        GenericActionOpEnd,

        // Tests
        Mockactionuint,
        /// <summary>
        /// The test kinds sit last: Mockactionuint is 17 and this member is 18.
        /// </summary>
        Mockactionfloat,
    }
}
