/*
 * Protobuf message stating whether one object, given by a required fixed64 id, can be interacted
 * with, together with an optional flags bitmask.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class Interactable : ProtoMessageBase<Interactable>
    {
        /// <summary>
        /// Bit values for Flags; because Flags is a plain ulong, a value of 3 sets both
        /// Interactable and Forsale, and bits not named here pass through unchanged.
        /// </summary>
        public enum InteractableFlags
        {
            Interactable = 0x1,
            Forsale = 0x2
        }

        [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
        public bool IsInteractable { get; set; }

        [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong ObjectId { get; set; }
        
        [DefaultValue(0L), ProtoMember(3, ValueTypes.UInt64)]
        public ulong Flags { get; set; }
    }
}
