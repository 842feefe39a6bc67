/*
 * Protobuf message holding a repeated list of career outfit messages, plus a nested two-member
 * outfit type enum.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Venue
{
    public class VetClinicConfiguration : ProtoMessageBase<VetClinicConfiguration>
    {
        /// <summary>
        /// Implicit values make MaleEmployee 0 and FemaleEmployee 1.
        /// </summary>
        public enum VetClinicOutfitType
        {
            MaleEmployee,
            FemaleEmployee
        }

        [ProtoMember(1, ValueTypes.Class, Kind = LabelKinds.Repeated)]
        public CareerOutfit[] Outfits
        {
            get;
            set;
        }
    }
}
