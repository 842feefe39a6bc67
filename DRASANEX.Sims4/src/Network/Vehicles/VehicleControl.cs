using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Vehicles
{
    /// <summary>
    /// One vehicle control of VehicleData. Its fields are not mapped: they are kept in UninterpretedFields and written back unchanged.
    /// </summary>
    public class VehicleControl : ProtoMessageBase<VehicleControl>
    {
    }
}
