/*
 * Decodes a lot object's attribute bytes into a persistence message.
 */
using DRASANEX.Sims4.Network.Persistence;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.LotTemplatePB
{
    public static class LotObjectExtension
    {
        public static PersistenceMaster GetAttributes(this LotObject lotObject)
        {
            // A null Attributes array makes MemoryStream throw ArgumentNullException. The using
            // block disposes the stream once Deserialize has filled the new message.
            using (var ms = new System.IO.MemoryStream(lotObject.Attributes))
            {
                PersistenceMaster retval = new PersistenceMaster();
                retval.Deserialize(ms);
                return (retval);
            }
        }
    }
}
