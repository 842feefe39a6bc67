using System;
using System.Linq;

namespace DRASANEX.Sims4.Network.Consts 
{
    public enum PersistenceOpTypes
    {
        /// <summary>
        /// This gets and loads the SimPersistenceMessage (ObjectData)
        /// </summary>
        OpLoadSlots = 0,

        /// <summary>
        /// This actually sets the SimPersistenceMessage (ObjectData)
        /// </summary>
        OpSaveSlots = 1,

        /// <summary>
        /// This is the read-only op
        /// </summary>
        OpGetRoData = 10,

        /// <summary>
        /// Any use of this member raises a compiler warning. Values 13 and 14 replace it as a
        /// separate acquire step and release step.
        /// </summary>
        [Obsolete("See OpGetRwDataAcquire and OpGetRwDataRelease")]
        OpGetRwData = 11,

        /// <summary>
        /// This puts RW data into the db index table
        /// </summary>
        OpSaveData = 12,

        /// <summary>
        /// This gets RW data from the db, and locks it for writing
        /// </summary>
        OpGetRwDataAcquire = 13,

        /// <summary>
        /// This unlocks the writing lock on the RW data
        /// </summary>
        OpGetRwDataRelease = 14,

        /// <summary>
        /// Ops are grouped by hundreds: 0 to 14 for data, 100s for objects, 200s for slot file
        /// management, 300 for readiness.
        /// </summary>
        OpSaveObjects = 100,
        OpLoadObjects = 101,

        OpListSlots = 200,
        OpSaveSlot = 201,
        OpLoadSlot = 202,
        OpRenameSlot = 203,
        OpDeleteSlot = 204,
        OpNewSlot = 205,
        OpCopySlot = 206,

        // NOTE: Common/PersistenceMessages.h should include an enumeration
        // that corresponds to this enum. Do not forget to update it.
        ClientPersistenceReady = 300,
    }
}
