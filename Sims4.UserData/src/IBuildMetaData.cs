/*
 * Contract pairing a readable, writable lot object list with raw architecture bytes.
 */
using Sims4.UserData.Network.LotTemplatePB;

namespace Sims4.UserData
{
    public interface IBuildMetaData
    {
        LotObjectList LotObjectList
        {
            get;
            set;
        }

        byte[] Architecture
        {
            get;
            set;
        }
    }
}
