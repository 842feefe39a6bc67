/*
 * Wraps SimData messages as repeated field 1, each element encoded as its own entry in array
 * order.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public class SimList : ProtoMessageBase<SimList>
    {
        [ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SimData[] Sims
        {
            get;
            set;
        }
    }
}
