/*
 * Protobuf message pairing a required unsigned outfit index with an optional mannequin data
 * message that defaults to null.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Venue
{
    public class CareerOutfit : ProtoMessageBase<CareerOutfit>
    {
        /// <summary>
        /// Marked Required yet given a default of 0u; an index never set and an explicit index 0
        /// both read as 0 here.
        /// </summary>
        [DefaultValue(0u)]
        [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint OutfitIndex
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(2, ValueTypes.Class)]
        public MannequinSimData Mannequin
        {
            get;
            set;
        }
    }
}
