/*
 * Decodes a LOCALEINFO protobuf message from a stream, using the single-field schema from
 * ProtoCreateHelpers. Field 1 becomes CountryCode, other fields go to UninterpretedFields, and
 * PresentFieldList records each field number seen.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuffer.Serialization;

namespace Sims4.GameData.Resources
{
    public partial class MTXCatalog
    {
        public partial class LOCALEINFO
        {
            public LOCALEINFO Deserialize(Stream stream)
            {
                ProtoReader reader = new ProtoReader(stream, isPrecise: true);
                ProtoFieldResult[] resultArray = reader.ReadAllMessages(ProtoCreateHelpers());

                foreach (ProtoFieldResult result in resultArray)
                {
                    switch (result.number)
                    {
                        case 1:
                            // If field 1 appears more than once, the last value read wins.
                            CountryCode = (result.value as string);
                            break;
                        default:
                            // Both lists are created only when first needed, so they stay null for
                            // an empty message.
                            if (UninterpretedFields == null)
                                UninterpretedFields = new List<ProtoFieldResult>();
                            UninterpretedFields.Add(result);
                            break;
                    }

                    if (PresentFieldList == null)
                        PresentFieldList = new List<int>();
                    // A repeated field number is listed only once.
                    if (!PresentFieldList.Contains(result.number))
                        PresentFieldList.Add(result.number);
                }

                // The lists are not cleared, so a second call on the same instance adds to them.
                return this;
            }

            public ProtoFieldInfo[] ProtoCreateHelpers()
            {
                return new ProtoFieldInfo[]
                {
                    new ProtoFieldInfo(1, ValueTypes.String, LabelKinds.Required, false, "CountryCode")
                };
            }
        }
    }
}
