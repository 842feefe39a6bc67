using System.Linq;

namespace DRASANEX.Sims4.Network.Consts 
{
    // NOTE: Common/PersistenceMessages.h should include an enumeration
    // that corresponds to this enum. Do not forget to update it.
    public enum OpCodeTypes
    {
        /// <summary>
        /// Zero is default(OpCodeTypes), so an unset op code reads as Invalid.
        /// </summary>
        Invalid = 0,
        DeleteComplete = 1, //A family was deleted or a sim was removed from a family. 
    };
}
