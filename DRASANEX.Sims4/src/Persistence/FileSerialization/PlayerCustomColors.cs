/*
 * Wraps the part-to-color-shift mappings in a single array, which SaveGameData stores under field
 * 19.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class PlayerCustomColors : ProtoMessageBase<PlayerCustomColors> {
        [ProtoMember(1, ValueTypes.Object, Kind = LabelKinds.Array)]
        public PlayerCustomColorList[] ColorMapping {
            get;
            set;
        }
    }
}
