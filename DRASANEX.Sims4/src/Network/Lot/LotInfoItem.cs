using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Lot
{
    /// <summary>
    /// One lot offered for a club gathering or in the lot picker. Its fields are not mapped: they are kept in UninterpretedFields and written back unchanged.
    /// </summary>
    public class LotInfoItem : ProtoMessageBase<LotInfoItem>
    {
    }
}
