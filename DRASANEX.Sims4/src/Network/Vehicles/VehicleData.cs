/*
 * Protobuf message wrapping one repeated field, number 1, of vehicle control entries that stays
 * null until assigned.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Vehicles
{
    public class VehicleData : ProtoMessageBase<VehicleData>
    {
        [ProtoMember(1, ValueTypes.Class, Kind = LabelKinds.Repeated)]
        public VehicleControl[] Controls
        {
            get;
            set;
        }
    }
}
