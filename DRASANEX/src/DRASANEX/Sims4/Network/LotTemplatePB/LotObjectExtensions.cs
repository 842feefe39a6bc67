/*
 * Returns a LotObject's stored PersistenceMaster attributes, or, when none are stored, a new
 * PersistenceMaster on which Deserialize has been called.
 */
using DRASANEX.Sims4.Persistence.SimObjectAttributes;

namespace DRASANEX.Sims4.Network.LotTemplatePB
{
    public static class LotObjectExtensions
    {
        public static PersistenceMaster GetAttributes(this LotObject lotObject)
        {
            PersistenceMaster result = lotObject.Attributes;
            if (result == null)
            {
                result = new PersistenceMaster();
                result.Deserialize(((object)lotObject.Attributes as byte[]));
            }
            return result;
        }
    }
}
