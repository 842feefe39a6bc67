/*
 * Opens the travel menu for a required Sim id, with an optional preselected lot given by id, world
 * id and name, and an optional friend account; unset strings default to null and numbers to 0.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class TravelMenuCreate : ProtoMessageBase<TravelMenuCreate>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong SimId { get; set; }

        [DefaultValue(0), ProtoMember(2, ValueTypes.UInt64)]
        public ulong SelectedLotId { get; set; }

        [DefaultValue(0), ProtoMember(3, ValueTypes.UInt32)]
        public uint SelectedWorldId { get; set; }

        [DefaultValue(null), ProtoMember(4, ValueTypes.String)]
        public string SelectedLotName { get; set; }

        [DefaultValue(null), ProtoMember(5, ValueTypes.String)]
        public string FriendAccount { get; set; }
    }       
}
